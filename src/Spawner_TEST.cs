/*
 * Empty component with no fields or behaviour of its own.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Spawner_TEST : MonoBehaviour
{
	public Spawner_TEST()
	{
	}
}

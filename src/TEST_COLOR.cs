/*
 * Sets one colour channel at a time on this object's Image and can print the result. Each setter
 * copies the colour struct, changes one channel and assigns it back, because a channel of the
 * property cannot be set in place. Start must run first to cache the Image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TEST_COLOR : MonoBehaviour
{
	private Image panel;

	public TEST_COLOR()
	{
	}

	public virtual void Start()
	{
		panel = ((Image)(gameObject.GetComponent(typeof(Image))));
	}

	public virtual void ColorRed(float f)
	{
		Color current = panel.color;
		current.r = f;
		panel.color = current;
	}

	public virtual void ColorB(float f)
	{
		Color current = panel.color;
		current.b = f;
		panel.color = current;
	}

	public virtual void ColorG(float f)
	{
		Color current = panel.color;
		current.g = f;
		panel.color = current;
	}

	public virtual void PRINT()
	{
		MonoBehaviour.print(panel.color);
	}
}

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
		float value = f;
		Color current = panel.color;
		current.r = value;
		panel.color = current;
	}

	public virtual void ColorB(float f)
	{
		float value = f;
		Color current = panel.color;
		current.b = value;
		panel.color = current;
	}

	public virtual void ColorG(float f)
	{
		float value = f;
		Color current = panel.color;
		current.g = value;
		panel.color = current;
	}

	public virtual void PRINT()
	{
		MonoBehaviour.print(panel.color);
	}
}

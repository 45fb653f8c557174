/*
 * Tints a destruction particle burst to match an element, plays it, and destroys the effect object
 * once the particles stop. Element names and colours are paired by index in two arrays of fourteen
 * entries, so both arrays must be edited together.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Effect_Enemy_Destroyed : MonoBehaviour
{
	public string[] element_Type_Array;

	public Color[] colors_Array;

	public Effect_Enemy_Destroyed()
	{
		element_Type_Array = new string[14]
		{
			"Fire",
			"Water",
			"Plant",
			"Rock",
			"Air",
			"Arcane",
			"Pure Light",
			"Vile Darkness",
			"Ice",
			"Electricity",
			"Explosive",
			"Sticky",
			"Mechanical",
			"Poison"
		};
		colors_Array = new Color[14]
		{
			new Color(1f, 0f, 0f),
			new Color(0f, 0f, 1f),
			new Color(0f, 1f, 0f),
			new Color(0.5f, 0.2f, 0.1f),
			new Color(1f, 1f, 1f, 0.5f),
			new Color(1.0f, 0.8f, 1.0f),
			new Color(1f, 1f, 1f),
			new Color(0f, 0f, 0f),
			new Color(0.5f, 0.8f, 1f),
			new Color(1f, 1f, 0f),
			new Color(1f, 0.5f, 0f),
			new Color(1f, 1f, 0.8f),
			new Color(0.7f, 0.6f, 0.5f),
			new Color(0.5f, 0f, 1f)
		};
	}

	public IEnumerator ParticleSystemLoop(string particle_Color)
	{
		// Every element name found in the string is applied in array order, so the last match
		// wins. For example, "Fire Ice" ends with the Ice colour at index 8. A string with no
		// match keeps the system's current start colour.
		for (int index = 0; index < element_Type_Array.Length; index++)
			if (particle_Color.Contains(element_Type_Array[index]))
				GetComponent<ParticleSystem>().startColor = colors_Array[index];
		if (particle_Color == "Normal")
			GetComponent<ParticleSystem>().startColor = new Color(0.5f, 0.5f, 0.5f);
		GetComponent<ParticleSystem>().Play();
		// The loop checks once a second, so the object can outlive its particles by up to a
		// second.
		while (GetComponent<ParticleSystem>().isPlaying == true)
			yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(gameObject);
	}
}

/*
 * Pages a RawImage through images_Array, starting at the first texture and wrapping around at both
 * ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Menu_Title_ControlsHelp : MonoBehaviour
{
	RawImage raw_Image;

	public Texture[] images_Array;
	public int index_Image;
	public virtual void Awake()
	{
		raw_Image = GetComponentInChildren<RawImage>();

		raw_Image.texture = images_Array[0];
	}
	
	public virtual void NextImage()
	{
		// With three images, Next from index 2 wraps to 0, and Prev from index 0 wraps to 2.
		if(index_Image < images_Array.Length - 1)
		{
			index_Image += 1;
			raw_Image.texture = images_Array[index_Image];
		}
		
		else
		{
			index_Image = 0;
			raw_Image.texture = images_Array[index_Image];
		}
	}
	
	public virtual void PrevImage()
	{
		if(index_Image > 0)
		{
			index_Image -= 1;
			raw_Image.texture = images_Array[index_Image];
		}
		
		else
		{
			index_Image = images_Array.Length - 1;
			raw_Image.texture = images_Array[index_Image];
		}
	}
}

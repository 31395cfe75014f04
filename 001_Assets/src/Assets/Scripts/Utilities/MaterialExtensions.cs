/*
 * Changes only the alpha, or only the RGB channels to one gray level, of a material's main color,
 * keeping the other channels. An exception while reading or writing color is caught and logged as
 * a warning.
 */
using UnityEngine;

public static class MaterialExtensions {
	
	public static void SetAlpha(this Material material, float newAlpha)
	{
		try
		{
			Color col = material.color;
			col.a = newAlpha;
			
			material.color = col;
		}
		catch
		{
			Debug.LogWarning("Trying to set alpha on a material without a color property");
		}
	}
	
	public static void SetGray(this Material material, float grayScale)
	{
		try
		{
			Color col = material.color;
			col.r = grayScale;
			col.g = grayScale;
			col.b = grayScale;
			
			material.color = col;
		}
		catch
		{
			Debug.LogWarning("Trying to set color on a material without a color property");
		}
	}
}

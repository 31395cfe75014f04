/*
 * Reading renderer.material gives this renderer its own material copy, leaving the shared material
 * unchanged.
 */
using UnityEngine;

public static class RendererExtensions {
	
	public static void SetMaterialAlpha(this Renderer renderer, float newAlpha)
	{
		Color col = renderer.material.color;
		col.a = newAlpha;
		renderer.material.color = col;
	}
}

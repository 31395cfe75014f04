/*
 * Registers the loader, menu and four stadium scenes with Engine, pairing each name with the
 * layout builder that creates it.
 */
using UnityEngine;

public static class SceneList
{
	public static void Register()
	{
		Engine.RegisterScene("Loader", LoaderLayout.Build);
		Engine.RegisterScene("Menu", MenuLayout.Build);
		for (int i = 0; i < 4; i++)
		{
			// A per-iteration copy of i, so each lambda keeps its own value: Stadium01 builds 0
			// and Stadium04 builds 3.
			int stadiumNum = i;
			Engine.RegisterScene("Stadium0" + (i + 1), () => StadiumLayout.Build(stadiumNum));
		}
	}
}

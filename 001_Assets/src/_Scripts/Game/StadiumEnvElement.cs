/*
 * Swaps the goal's materials: no net in keeper view, net in shooter view.
 */
using UnityEngine;

public class StadiumEnvElement : VariableEnvElement
{
	public Renderer goalRenderer;

	public Material[] withNetMaterial;
	public Material[] withoutNetMaterial;

    protected override void EnvChange (bool forKeeper)
    {
        goalRenderer.materials = forKeeper ? withoutNetMaterial : withNetMaterial;
    }
}

/*
 * A Nationality with a single uniform, so hasAlternateUniforms is always false. GetUniformTexture
 * loads "Textures/OtherUniforms/<uniformTextureName>_diffuse" from Resources and falls back to
 * GetBackupTexture when that asset is missing or is not a Texture2D.
 */
using UnityEngine;

public class SingleUniformNationality : Nationality
{
	public SingleUniformNationality(int num, string name, string shortName, string flagTextureName, 
		string uniformTextureName, float displayRotation)
	{
		this.num = num;
		this.name = name;
		this.shortName = shortName;
		this.flagTextureName = flagTextureName;
		this.uniformTextureName = uniformTextureName;
		this.displayRotation = displayRotation;
	}
	
	
	public override bool hasAlternateUniforms
	{
		get{ return false; }
	}
	
	
	public override Texture2D GetUniformTexture ()
	{
		Texture2D uniformTexture = Resources.Load("Textures/OtherUniforms/" + uniformTextureName + "_diffuse") as Texture2D;
		
		return uniformTexture ?? GetBackupTexture();
	}
}

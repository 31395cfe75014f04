/*
 * Describes one nation: its number and names, plus lookups for its flag and its home or away
 * uniform textures under Resources. A missing uniform texture falls back to a shared keeper-gloves
 * texture and logs a warning.
 */
using UnityEngine;

public class Nationality {
	public enum Variant {
		Home,
		Away
	}
    public int num;
    public string name;
    public string shortName;
	public string flagTextureName;
	public string uniformTextureName;
	public float displayRotation;
	public Variant uniformVariant;

	/// <summary>
	/// Subclasses may override this; the base class always returns true.
	/// </summary>
	public virtual bool hasAlternateUniforms { get { return true; } }

	/// <summary>
	/// Leaves num at -1 and every name field null.
	/// </summary>
	public Nationality() {
		num = -1;
	}

	public Nationality(int num, string name, string shortName, string flagTextureName, string uniformTextureName, float displayRotation) {
		this.num = num;
		this.name = name;
		this.shortName = shortName;
		this.flagTextureName = flagTextureName;
		this.uniformTextureName = uniformTextureName;
		this.displayRotation = displayRotation;
	}

	public Texture2D GetFlagTexture() {
		return Resources.Load<Texture2D>("Textures/Flags/" + flagTextureName);
	}

	/// <summary>
	/// Chooses by uniformVariant, where Home is the enum's default value. Each branch falls back to
	/// the backup texture when Resources.Load finds nothing.
	/// </summary>
	public virtual Texture2D GetUniformTexture() {
		if (uniformVariant == Nationality.Variant.Home) {
			return GetUniformHomeTexture();
		}
		if (uniformVariant == Nationality.Variant.Away) {
			return GetUniformAwayTexture();
		}
		return GetBackupTexture();
	}

	public Texture2D GetUniformAwayTexture() {
		var texture = Resources.Load<Texture2D>("Textures/Uniforms/" + uniformTextureName + "_away");
		return texture != null ? texture : GetBackupTexture();
	}

	public Texture2D GetUniformHomeTexture() {
		var texture = Resources.Load<Texture2D>("Textures/Uniforms/" + uniformTextureName + "_home");
		return texture != null ? texture : GetBackupTexture();
	}

	protected Texture2D GetBackupTexture() {
		Debug.LogWarning("[Nationality] Texture not found:" + shortName);
		return Resources.Load<Texture2D>("Textures/OtherUniforms/keeper_gloves");
	}

	public string GetShareNationName() {
		// Line breaks in the name become spaces, so share text stays on one line.
		return name.Replace("\n", " ");
	}

	public override string ToString() {
		return num + " -> " + name + " [" + shortName + "] (" + flagTextureName + ")";
	}
}

using UnityEngine;

/// <summary>
/// One look of the scene's light: the sun, the ambient colours, the colour-correction ramp, the fog, the player's
/// own light, the sky (outdoors and as seen from inside) and the values the world's shaders read (blossom, snow,
/// saturation). A DayChunk holds one for daylight and one for artificial light; LightingSystem shows them.
/// </summary>
public class LightingSettings : ScriptableObject
{
	public Color lightColor = Color.white;
	public float lightIntensity = 1f;
	public Color ambientSkyColor = Color.white;
	public Color ambientEquatorColor = Color.white;
	public Color ambientGroundColor = Color.white;
	public Texture2D correctionRamp;
	public Color fogColor = Color.white;
	public FogMode fogMode = FogMode.Off;
	public float fogStartDistance;
	public float fogEndDistance = 100f;
	public float playerLightIntensity;
	public Color skyBoxTint = Color.white;
	public float skyBoxExposure = 1f;
	public Color skyboxTint_interior = Color.white;
	public float skyboxExposure_interior = 1f;
	public float blossom;
	public float snowyFactor;
	public float swatchSaturation = 1f;
}

/*
 * Defines a lighting schedule asset. Its tags name the weather and scene pairs it serves, which
 * DataLibrary.GetLightingPresetByTags searches. Its chunks split the time range into spans, and
 * each span has a normal lighting setting, optional interior artificial lighting, fade offsets and
 * particle data. Setting blends the two lightings by a lights-on factor into a settings object and
 * ramp texture that each chunk creates once and then reuses.
 */
using System;
using UnityEngine;

public class DaySchedule : ScriptableObject {

    public TagPair[] tags;
	public DayChunk[] chunks;
	public float lightingIntensityMultiplier = 1;
	/// <summary>
	/// Returns the index of the first chunk whose inclusive start to end range holds time, so on a
	/// shared boundary the earlier chunk wins. With chunks 0 to 10 and 10 to 20, time 10 gives 0,
	/// and a time in no chunk gives -1.
	/// </summary>
	public int GetCurrent (int time)
	{
		for (int i = 0; i < chunks.Length; i++) {
			if (time >= chunks [i].start && time <= chunks [i].end)
				return i;
		}
		return -1;
	}

	[Serializable]
    public class TagPair
    {
        public GameManager.DayTag weather;
        public LightingSceneTag sceneTag;
    }
	[Serializable]
	public class DayChunk
	{
		public int start;
		public int end;
		public int fadeInEnd;
		public int fadeOutBegin;
		public LightingSettings setting;
		public LightingSettings interior_artificialLighting;
		/// <summary>
		/// fadeInEnd is an offset from start. The fade counts as running until start plus
		/// fadeInEnd, and it also counts for times before start.
		/// </summary>
		public bool FadingIn (int time)
		{
			if (time < start + fadeInEnd)
				return true;
			return false;
		}
		/// <summary>
		/// fadeOutBegin is an offset added to end, so a negative value starts the fade before end.
		/// </summary>
		public bool FadingOut (int time)
		{
			if (time > end + fadeOutBegin)
				return true;
			return false;
		}
		/// <summary>
		/// Maps start to 0.5 and start plus fadeInEnd to 1. With start 100, fadeInEnd 20 and time
		/// 110, it gives (10 / 20) * 0.5 + 0.5 = 0.75. A zero fadeInEnd divides floats by zero
		/// rather than throwing.
		/// </summary>
		public float FadeInValue (int time)
		{
			return ((time - start) * 1f / (fadeInEnd * 1f)) * .5f + .5f;
		}
		/// <summary>
		/// Measured from end. With end 200, fadeOutBegin 20 and time 210, it gives 0.75.
		/// </summary>
		public float FadeOutValue (int time)
		{
			return ((time - end) * 1f / (fadeOutBegin * 1f)) * .5f + .5f;
		}
		/// <summary>
		/// Without a LightingSystem instance, without interior lighting, or at lightsOn of 0.1 or
		/// less, it returns setting; above 0.9 it returns the interior lighting. Between those
		/// values it blends into this chunk's single cached object, so every call overwrites what
		/// earlier callers received.
		/// </summary>
		public LightingSettings Setting (float lightsOn)
		{
			if (LightingSystem.instance == null)
				return setting;
			if (lightsOn <= .1f || interior_artificialLighting == null)
				return setting;
			else if (lightsOn > .9f)
				return interior_artificialLighting;

			if (lerped == null) {
				lerped = ScriptableObject.CreateInstance <LightingSettings> ();
			}
			if (runtimeRamp == null)
				runtimeRamp = UnityEngine.Object.Instantiate <Texture2D> (LightingSystem.instance.templateRamp);
			return LerpedLighting (lerped, setting, interior_artificialLighting, lightsOn, runtimeRamp);
		}
		public EnviroParticles_Val[] FullParticles ()
		{
			if (particles == null)
				return EmptyParticles ();
			else
				return particles.FullParticles ();
		}
		/// <summary>
		/// One cache shared by all chunks, built on first use with one zero-amount entry per
		/// EnviroParticles_Tag name. Entry i holds the tag whose value is i.
		/// </summary>
		[NonSerialized] static EnviroParticles_Val[] emptyParticles;

		public static EnviroParticles_Val[] EmptyParticles ()
		{
			if (DayChunk.emptyParticles != null)
				return DayChunk.emptyParticles;
			DayChunk.emptyParticles = new EnviroParticles_Val [System.Enum.GetNames (typeof (EnviroParticles_Tag)).Length];
			for (int i = 0; i < DayChunk.emptyParticles.Length; i++) {
				DayChunk.emptyParticles [i] = new EnviroParticles_Val ();
				DayChunk.emptyParticles [i].tag = (EnviroParticles_Tag) i;
				DayChunk.emptyParticles [i].amount = 0;
			}
			return DayChunk.emptyParticles;
		}
		public bool hide;
		public EnviroParticles particles;
		LightingSettings lerped;
		Texture2D runtimeRamp;
		/// <summary>
		/// Writes into applyTo and returns it. fogMode cannot be blended, so it switches from
		/// tweenA to tweenB at 0.5. Fog distances are written only when the chosen mode is not Off,
		/// so otherwise they keep whatever applyTo held before.
		/// </summary>
		public static LightingSettings LerpedLighting (LightingSettings applyTo, LightingSettings tweenA, LightingSettings tweenB, float lerpValue, Texture2D runtimeRamp)
		{
			applyTo.lightColor = Color.Lerp (tweenA.lightColor, tweenB.lightColor, lerpValue);
			applyTo.lightIntensity = Mathf.Lerp (tweenA.lightIntensity, tweenB.lightIntensity, lerpValue);
			applyTo.ambientSkyColor = Color.Lerp (tweenA.ambientSkyColor, tweenB.ambientSkyColor, lerpValue);
			applyTo.ambientEquatorColor = Color.Lerp (tweenA.ambientEquatorColor, tweenB.ambientEquatorColor, lerpValue);
			applyTo.ambientGroundColor = Color.Lerp (tweenA.ambientGroundColor, tweenB.ambientGroundColor, lerpValue);
			applyTo.correctionRamp = LightingSystem.LerpedRamp_S (tweenA.correctionRamp, tweenB.correctionRamp, lerpValue, runtimeRamp);
			applyTo.fogColor = Color.Lerp (tweenA.fogColor, tweenB.fogColor, lerpValue);
			applyTo.fogMode = (lerpValue < .5) ? tweenA.fogMode : tweenB.fogMode;
			if (applyTo.fogMode != FogMode.Off) {
				applyTo.fogStartDistance = Mathf.Lerp (tweenA.fogStartDistance, tweenB.fogStartDistance, lerpValue);
				applyTo.fogEndDistance = Mathf.Lerp (tweenA.fogEndDistance, tweenB.fogEndDistance, lerpValue);
			}
			applyTo.playerLightIntensity = Mathf.Lerp (tweenA.playerLightIntensity, tweenB.playerLightIntensity, lerpValue);
			applyTo.skyBoxTint = Color.Lerp (tweenA.skyBoxTint, tweenB.skyBoxTint, lerpValue);
			applyTo.skyBoxExposure = Mathf.Lerp (tweenA.skyBoxExposure, tweenB.skyBoxExposure, lerpValue);
			applyTo.skyboxTint_interior = Color.Lerp (tweenA.skyboxTint_interior, tweenB.skyboxTint_interior, lerpValue);
			applyTo.skyboxExposure_interior = Mathf.Lerp (tweenA.skyboxExposure_interior, tweenB.skyboxExposure_interior, lerpValue);
			applyTo.blossom = Mathf.Lerp (tweenA.blossom, tweenB.blossom, lerpValue);
			applyTo.snowyFactor = Mathf.Lerp (tweenA.snowyFactor, tweenB.snowyFactor, lerpValue);
			applyTo.swatchSaturation = Mathf.Lerp (tweenA.swatchSaturation, tweenB.swatchSaturation, lerpValue);

			return applyTo;
		}
	}
}

using System;
using UnityEngine;

/// <summary>
/// The scene's light through the day. It follows a DaySchedule (in the game, the preset for today's weather and the
/// scene's tag; elsewhere, one of its own days), blending between the schedule's chunks as the clock runs and from
/// daylight to artificial light at night, and shows the result on the sun, the player's light, the sky and the
/// particles in the air. A cutscene or the photo booth can force a schedule of its own until the lighting is fetched
/// again.
/// </summary>
public class LightingSystem : MonoBehaviour
{
	public static LightingSystem instance;

	public LightingSceneTag sceneTag = LightingSceneTag.defaultOutdoors;
	/// <summary>
	/// The schedules lit where the game is not running (the main menu): fetching picks one slot at random, and the
	/// slot is read afresh each time, so code can put other schedules in the slots.
	/// </summary>
	public DaySchedule[] days = new DaySchedule[0];
	/// <summary>
	/// The time that is lit, in ticks (minutes after midnight); it follows the game's clock while the game runs.
	/// </summary>
	public float newTime = GameManager.morningTick;
	/// <summary>
	/// The size and format of the colour-correction ramps made while blending.
	/// </summary>
	public Texture2D templateRamp;
	public Light sun;
	public Material skybox;
	/// <summary>
	/// The scene's particle systems, by EnviroParticles_Tag; each is on while its amount is above 0.
	/// </summary>
	public GameObject[] particleObjects = new GameObject[0];
	/// <summary>
	/// Seconds a fetch (not instant) takes to ease from the old lighting to the new.
	/// </summary>
	public float blendTime = 1f;
	/// <summary>
	/// How fast the artificial lights come on at night and go off in the morning (share per second).
	/// </summary>
	public float lightsOnSpeed = 0.5f;

	/// <summary>
	/// What is shown now.
	/// </summary>
	[NonSerialized]
	public LightingSettings shown;
	[NonSerialized]
	public float[] particleAmounts;
	/// <summary>
	/// 0 daylight, 1 the artificial light of the chunks that have one.
	/// </summary>
	public float lightsOn;

	DaySchedule fetched;
	DaySchedule forced;
	int daySlot;
	bool fogOverridden;
	float fogStart;
	float fogEnd;

	LightingSettings chunkBlend;
	LightingSettings blendFrom;
	LightingSettings blended;
	Texture2D chunkRamp;
	Texture2D blendFromRamp;
	Texture2D blendedRamp;
	Texture2D shownRamp;
	float blendProgress = 1f;
	bool anythingShown;

	static readonly int exposureId = Shader.PropertyToID("_Exposure");

	void Awake()
	{
		instance = this;
		if (templateRamp == null)
			templateRamp = new Texture2D(256, 1, TextureFormat.RGBA32, false);
		shown = ScriptableObject.CreateInstance<LightingSettings>();
		chunkBlend = ScriptableObject.CreateInstance<LightingSettings>();
		blendFrom = ScriptableObject.CreateInstance<LightingSettings>();
		blended = ScriptableObject.CreateInstance<LightingSettings>();
		chunkRamp = Instantiate(templateRamp);
		blendFromRamp = Instantiate(templateRamp);
		blendedRamp = Instantiate(templateRamp);
		shownRamp = Instantiate(templateRamp);
		particleAmounts = new float[Enum.GetNames(typeof(EnviroParticles_Tag)).Length];
	}

	void Start()
	{
		FollowClock();
		lightsOn = Night() ? 1f : 0f;
		FetchAppropriateLightingSettings(true);
		NewCalculate();
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	static GameManager RunningGame()
	{
		GameManager gm = ServiceSingleton<GameManager>.instance;
		return gm != null && gm.gameRunning ? gm : null;
	}

	void FollowClock()
	{
		GameManager gm = RunningGame();
		if (gm != null)
			newTime = gm.ticksAsFloat;
	}

	bool Night()
	{
		return newTime >= GameManager.nightTick || newTime < GameManager.morningTick;
	}

	void Update()
	{
		FollowClock();
		lightsOn = Mathf.MoveTowards(lightsOn, Night() ? 1f : 0f, lightsOnSpeed * Time.deltaTime);
		if (blendProgress < 1f)
			blendProgress = blendTime > 0f ? Mathf.Min(1f, blendProgress + Time.deltaTime / blendTime) : 1f;
		NewCalculate();
	}

	/// <summary>
	/// Drops a forced schedule and takes the one that fits: in the game, the preset for today's weather and this
	/// scene; elsewhere, one of days. The change eases in over blendTime unless instant.
	/// </summary>
	public void FetchAppropriateLightingSettings(bool instant = false)
	{
		forced = null;
		fetched = null;
		GameManager gm = RunningGame();
		DataLibrary lib = DataLibrary.Get();
		if (gm != null && lib != null && lib.dayPresets != null && lib.dayPresets.Length > 0)
			fetched = lib.GetLightingPresetByTags(gm.todayTag, sceneTag);
		daySlot = days != null && days.Length > 0 ? UnityEngine.Random.Range(0, days.Length) : 0;
		BeginBlend(instant);
	}

	/// <summary>
	/// Lights by the given schedule, at once, until the lighting is fetched again.
	/// </summary>
	public void ForceLightSettings(DaySchedule schedule)
	{
		forced = schedule;
		BeginBlend(true);
		NewCalculate();
	}

	/// <summary>
	/// Puts the fog at the given distances (one below 0 keeps the schedule's), or gives it back to the schedule.
	/// </summary>
	public void FogOverride(bool on, float start, float end)
	{
		fogOverridden = on;
		fogStart = start;
		fogEnd = end;
		NewCalculate();
	}

	void BeginBlend(bool instant)
	{
		if (instant || !anythingShown)
		{
			blendProgress = 1f;
			return;
		}
		Copy(shown, blendFrom, blendFromRamp);
		blendProgress = 0f;
	}

	DaySchedule CurrentSchedule()
	{
		if (forced != null)
			return forced;
		if (fetched != null)
			return fetched;
		if (days != null && days.Length > 0)
			return days[daySlot % days.Length];
		return null;
	}

	/// <summary>
	/// Works out the lighting for newTime and shows it.
	/// </summary>
	public void NewCalculate()
	{
		DaySchedule schedule = CurrentSchedule();
		if (schedule == null || schedule.chunks == null || schedule.chunks.Length == 0)
			return;
		LightingSettings target = Evaluate(schedule, (int)newTime);
		if (target == null)
			return;
		if (blendProgress < 1f)
			target = DaySchedule.DayChunk.LerpedLighting(blended, blendFrom, target, blendProgress, blendedRamp);
		Show(target, schedule.lightingIntensityMultiplier);
	}

	/// <summary>
	/// The chunk's lighting at the time; while a chunk fades in or out it is blended with the chunk before or after
	/// it (the last and first chunks meet over midnight). Fills particleAmounts the same way.
	/// </summary>
	LightingSettings Evaluate(DaySchedule schedule, int time)
	{
		DaySchedule.DayChunk[] chunks = schedule.chunks;
		int n = chunks.Length;
		int i = schedule.GetCurrent(time);
		if (i < 0)
			i = LatestChunkBefore(chunks, time);
		DaySchedule.DayChunk chunk = chunks[i];
		DaySchedule.DayChunk other = null;
		float weight = 1f;
		if (n > 1 && chunk.FadingIn(time))
		{
			other = chunks[(i + n - 1) % n];
			weight = chunk.FadeInValue(time);
		}
		else if (n > 1 && chunk.FadingOut(time))
		{
			other = chunks[(i + 1) % n];
			weight = chunk.FadeOutValue(time);
		}
		LightingSettings own = chunk.Setting(lightsOn);
		LightingSettings theirs = other == null ? null : other.Setting(lightsOn);

		EnviroParticles_Val[] mine = chunk.FullParticles();
		EnviroParticles_Val[] others = other == null ? mine : other.FullParticles();
		for (int k = 0; k < particleAmounts.Length; k++)
			particleAmounts[k] = Mathf.Lerp(others[k].amount, mine[k].amount, weight);

		if (own == null || theirs == null)
			return own;
		return DaySchedule.DayChunk.LerpedLighting(chunkBlend, theirs, own, weight, chunkRamp);
	}

	/// <summary>
	/// The chunk that began last before the time; before the first chunk, the last one (yesterday's evening).
	/// </summary>
	static int LatestChunkBefore(DaySchedule.DayChunk[] chunks, int time)
	{
		int best = -1;
		for (int i = 0; i < chunks.Length; i++)
		{
			if (chunks[i].start <= time && (best < 0 || chunks[i].start >= chunks[best].start))
				best = i;
		}
		return best < 0 ? chunks.Length - 1 : best;
	}

	void Show(LightingSettings settings, float intensityMultiplier)
	{
		Copy(settings, shown, shownRamp);
		anythingShown = true;
		if (fogOverridden)
		{
			if (fogStart >= 0f)
				shown.fogStartDistance = fogStart;
			if (fogEnd >= 0f)
				shown.fogEndDistance = fogEnd;
		}
		if (sun != null)
		{
			sun.color = shown.lightColor;
			sun.intensity = shown.lightIntensity * intensityMultiplier;
		}
		if (Player.HasInstance)
		{
			Light playerLight = Player.instance.GetComponentInChildren<Light>();
			if (playerLight != null)
				playerLight.intensity = shown.playerLightIntensity;
		}
		if (skybox != null)
		{
			bool interior = sceneTag == LightingSceneTag.interior;
			skybox.SetColor("_Tint", interior ? shown.skyboxTint_interior : shown.skyBoxTint);
			skybox.SetFloat(exposureId, interior ? shown.skyboxExposure_interior : shown.skyBoxExposure);
		}
		for (int i = 0; i < particleObjects.Length && i < particleAmounts.Length; i++)
		{
			if (particleObjects[i] != null)
				particleObjects[i].SetActive(particleAmounts[i] > 0f);
		}
	}

	/// <summary>
	/// Copies every value, the ramp's pixels into toRamp (the source's ramp may be one that changes later).
	/// </summary>
	static void Copy(LightingSettings from, LightingSettings to, Texture2D toRamp)
	{
		DaySchedule.DayChunk.LerpedLighting(to, from, from, 0f, null);
		to.fogStartDistance = from.fogStartDistance;
		to.fogEndDistance = from.fogEndDistance;
		to.correctionRamp = LerpedRamp_S(from.correctionRamp, from.correctionRamp, 0f, toRamp);
	}

	/// <summary>
	/// Writes the blend of two ramps (0 all a, 1 all b) into result and returns it. Without a result of their size,
	/// the nearer of the two is returned as it is; a missing ramp gives the other.
	/// </summary>
	public static Texture2D LerpedRamp_S(Texture2D a, Texture2D b, float lerpValue, Texture2D result)
	{
		if (a == null)
			return b;
		if (b == null)
			return a;
		if (result == null || a.width != b.width || a.height != b.height || result.width != a.width || result.height != a.height)
			return lerpValue < 0.5f ? a : b;
		Color[] pa = a.GetPixels(0);
		Color[] pb = b.GetPixels(0);
		Color[] pixels = new Color[pa.Length];
		for (int i = 0; i < pixels.Length; i++)
			pixels[i] = Color.Lerp(pa[i], pb[i], lerpValue);
		result.SetPixels(pixels);
		result.Apply();
		return result;
	}
}

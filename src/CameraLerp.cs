using UnityEngine;

/// <summary>
/// The game camera: follows its target as the current CameraSetting says, easing into changes of target,
/// setting or zoom (or snapping at once).
/// </summary>
public class CameraLerp : MonoBehaviour
{
	public static CameraLerp instance;

	public Transform cameraTarget;
	public CameraSetting cameraSetting;
	public Camera cam;
	/// <summary>
	/// Steps of zoom: below 0 nearer, above 0 further; each step changes the distance by zoomStep.
	/// </summary>
	public float zoomLevel;
	public float zoomStep = 0.25f;

	void Awake()
	{
		instance = this;
		if (cam == null)
			cam = GetComponentInChildren<Camera>();
		if (cameraSetting == null)
			cameraSetting = DefaultSetting();
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	void LateUpdate()
	{
		Step(Time.deltaTime);
	}

	static CameraSetting DefaultSetting()
	{
		DataLibrary lib = DataLibrary.Get();
		return lib == null || lib.cameraLibrary == null ? null : lib.cameraLibrary.defaultSetting;
	}

	/// <summary>
	/// Eases towards the wanted place (with no target, the player's); a step of a second or more (or one large enough for the speed) snaps.
	/// </summary>
	void Step(float dt)
	{
		if (cameraTarget == null)
			ChangeTargetToPlayer();
		if (cameraTarget == null || cameraSetting == null)
			return;
		Vector3 offset = cameraSetting.Offset(cameraTarget);
		offset *= Mathf.Max(0.1f, 1f + zoomLevel * zoomStep);
		bool zoomed = DeveloperSettings.toggleCameraOffset;
		if (zoomed)
			offset = offset.normalized * DeveloperSettings.TranslateZoom(offset.magnitude);
		Vector3 lookAt = cameraTarget.position + cameraSetting.lookAtOffset;
		Vector3 wantedPos = cameraTarget.position + offset;
		Quaternion wantedRot = Quaternion.LookRotation(lookAt - wantedPos);
		float t = Mathf.Clamp01(dt * cameraSetting.lerpSpeed);
		transform.position = Vector3.Lerp(transform.position, wantedPos, t);
		transform.rotation = Quaternion.Slerp(transform.rotation, wantedRot, t);
		if (cam != null)
			cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, zoomed ? DeveloperSettings.TranslateFOV(cameraSetting.fieldOfView) : cameraSetting.fieldOfView, t);
	}

	public void ChangeTarget(Transform target, bool snap = false)
	{
		cameraTarget = target;
		if (snap)
			InstantSnapToState();
	}

	public void ChangeTargetToPlayer()
	{
		if (Player.HasInstance)
			ChangeTarget(Player.instance.transform);
	}

	public void SwitchState(CameraSetting setting)
	{
		if (setting != null)
			cameraSetting = setting;
	}

	public void SwitchState(string settingName)
	{
		SwitchState(CameraLibrary.Get().GetSetting(settingName));
	}

	public void DefaultState()
	{
		zoomLevel = 0f;
		SwitchState(DefaultSetting());
	}

	public void InstantSnapToState()
	{
		Step(float.MaxValue);
	}

	/// <summary>
	/// One step of zoom (negative nearer); instant snaps to it.
	/// </summary>
	public void Zoom(float steps, bool instant = false)
	{
		zoomLevel += steps;
		if (instant)
			InstantSnapToState();
	}

	/// <summary>
	/// Looks at the target with the setting at once (a null target keeps the current one).
	/// </summary>
	public static void InstantSwitch(Transform target, CameraSetting setting)
	{
		if (target != null)
			instance.ChangeTarget(target);
		instance.SwitchState(setting);
		instance.InstantSnapToState();
	}

	public static void InstantDefault()
	{
		instance.ChangeTargetToPlayer();
		instance.DefaultState();
		instance.InstantSnapToState();
	}
}

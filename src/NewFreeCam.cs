using UnityEngine;

/// <summary>
/// The developers' free camera: the combo (Freecam Freeze with Freecam Follow) takes the main camera off its rig and
/// flies it with the free-cam axes, and the combo again puts it back. It turns and rolls, pans sideways and either
/// flies forward or zooms the lens (Change Mode); it can follow the player and freeze the game's time.
/// </summary>
public class NewFreeCam : MonoBehaviour
{
	public static bool freeCamRunning;
	static NewFreeCam running;

	public float moveSpeed = 4f;
	public float turnSpeed = 90f;
	public float zoomSpeed = 20f;
	public bool zoomMode;
	public bool following;
	public bool frozen;

	Camera cam;
	Transform camParent;
	Vector3 camLocalPosition;
	Quaternion camLocalRotation;
	float camFieldOfView;
	Vector3 followOffset;
	float timeScaleBefore = 1f;

	/// <summary>
	/// The combo that turns the free camera on or off: Freecam Freeze held as Freecam Follow is pressed, or the other
	/// way round.
	/// </summary>
	public static bool ToggleCombo()
	{
		InputController.GetInputObjects(out InputController input, out Rewired.Player player);
		return (player.GetButton("Freecam Freeze") && input.FreeCamFollow(player))
			|| (player.GetButton("Freecam Follow") && input.FreeCamFreeze(player));
	}

	public static void ToggleFreeCam()
	{
		if (running != null)
		{
			Destroy(running.gameObject);
			return;
		}
		Camera main = Camera.main;
		if (main == null)
			return;
		running = new GameObject("NewFreeCam").AddComponent<NewFreeCam>();
		running.Begin(main);
	}

	void Begin(Camera main)
	{
		cam = main;
		camParent = cam.transform.parent;
		camLocalPosition = cam.transform.localPosition;
		camLocalRotation = cam.transform.localRotation;
		camFieldOfView = cam.fieldOfView;
		cam.transform.SetParent(null, true);
		if (CameraLerp.instance != null)
			CameraLerp.instance.enabled = false;
		freeCamRunning = true;
	}

	/// <summary>
	/// The camera goes back on its rig as it was, and time runs again.
	/// </summary>
	void OnDestroy()
	{
		if (running == this)
			running = null;
		freeCamRunning = false;
		if (frozen)
			Time.timeScale = timeScaleBefore;
		if (cam != null)
		{
			cam.transform.SetParent(camParent, false);
			cam.transform.localPosition = camLocalPosition;
			cam.transform.localRotation = camLocalRotation;
			cam.fieldOfView = camFieldOfView;
		}
		if (CameraLerp.instance != null)
			CameraLerp.instance.enabled = true;
	}

	void Update()
	{
		// A scene load ends the free camera (InputController.SceneLoaded).
		if (!freeCamRunning || cam == null)
		{
			Destroy(gameObject);
			return;
		}
		InputController.GetInputObjects(out InputController input, out Rewired.Player player);
		if (ToggleCombo())
		{
			Destroy(gameObject);
			return;
		}
		if (input.FreeCamFreeze(player))
			Freeze(!frozen);
		if (input.FreeCamFollow(player))
			Follow(!following);
		if (input.FreeCamChangeMode(player))
			zoomMode = !zoomMode;
		if (input.FreecamSpeedUp(player))
			moveSpeed *= 2f;
		if (input.FreecamSpeedDown(player))
			moveSpeed *= 0.5f;

		// Real time, so the camera still flies while the game is frozen.
		float dt = Time.unscaledDeltaTime;
		Transform t = cam.transform;
		t.rotation = Quaternion.Euler(0f, input.FreeCamOrientation(player) * turnSpeed * dt, 0f) * t.rotation;
		t.Rotate(-input.FreeCamPitch(player) * turnSpeed * dt, 0f, -input.FreeCamRoll(player) * turnSpeed * dt);
		Vector3 move = t.right * input.FreeCamPan(player) * moveSpeed * dt;
		float zoom = input.FreeCamZoomAxis(player);
		if (zoomMode)
			cam.fieldOfView = Mathf.Clamp(cam.fieldOfView - zoom * zoomSpeed * dt, 5f, 120f);
		else
			move += t.forward * zoom * moveSpeed * dt;
		if (following && Player.HasInstance)
		{
			followOffset += move;
			t.position = Player.instance.transform.position + followOffset;
		}
		else
		{
			t.position += move;
		}
	}

	void Freeze(bool freeze)
	{
		if (freeze)
		{
			timeScaleBefore = Time.timeScale;
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = timeScaleBefore;
		}
		frozen = freeze;
	}

	void Follow(bool follow)
	{
		following = follow && Player.HasInstance;
		if (following)
			followOffset = cam.transform.position - Player.instance.transform.position;
	}
}

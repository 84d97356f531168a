using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The travel balloon where it has landed (LanderBalloon calls on it): the player and the ooblets following them climb
/// into the basket, and then the balloon rises and flies to the place picked on the map, or lands again when the
/// place is the one it is at.
/// </summary>
public class HotAirBalloonCaller : MonoBehaviour
{
	public Transform basket;
	public Transform playerSpot;
	public Transform[] oobletSpots = new Transform[0];
	public CameraSetting balloonCamera;
	public float boardTime = 1f;
	public float riseHeight = 20f;
	public float riseTime = 3f;
	public float fadeTime = 0.4f;

	readonly List<FollowBaby> passengers = new List<FollowBaby>();
	Vector3 boardedFrom;
	Quaternion boardedFacing;

	/// <summary>
	/// The player walks into the basket and the following ooblets hop in after, while the camera turns to the
	/// balloon.
	/// </summary>
	public IEnumerator EveryoneGetOnBoard()
	{
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene, 0f);
		Transform player = Player.instance.transform;
		Player.instance.DisableForBeingMovedInCode();
		boardedFrom = player.position;
		boardedFacing = player.rotation;
		if (balloonCamera != null && CameraLerp.instance != null)
		{
			CameraLerp.instance.ChangeTarget(basket);
			CameraLerp.instance.SwitchState(balloonCamera);
		}
		for (float t = 0f; t < boardTime; t += Time.deltaTime)
		{
			player.position = Vector3.Lerp(boardedFrom, playerSpot.position, t / boardTime);
			yield return null;
		}
		player.SetParent(playerSpot, false);
		player.localPosition = Vector3.zero;
		player.localRotation = Quaternion.identity;

		passengers.Clear();
		foreach (FollowBaby baby in FindObjectsOfType<FollowBaby>())
		{
			if (passengers.Count >= oobletSpots.Length)
				break;
			baby.doFollow = false;
			baby.transform.SetParent(oobletSpots[passengers.Count], false);
			baby.transform.localPosition = Vector3.zero;
			baby.transform.localRotation = Quaternion.identity;
			passengers.Add(baby);
		}
	}

	/// <summary>
	/// Flies to the scene: the balloon rises, everyone lets go of it and the scene is changed under the fade. To the
	/// scene it is at, it lands again and everyone gets off where they got on.
	/// </summary>
	public IEnumerator DoDepart(SceneTag scene)
	{
		GameManager gm = ServiceSingleton<GameManager>.I();
		if (scene == gm.WhatSceneAreWeIn())
		{
			GetOff();
			Player.instance.Teleport(boardedFrom, boardedFacing);
			gm.GoToNormalState();
			if (CameraLerp.instance != null)
				CameraLerp.instance.DefaultState();
			yield break;
		}
		Vector3 start = basket.position;
		for (float t = 0f; t < riseTime; t += Time.deltaTime)
		{
			float k = t / riseTime;
			basket.position = start + Vector3.up * riseHeight * (k * k * (3f - 2f * k));
			yield return null;
		}
		// Everyone leaves the basket before the scene goes with it.
		GetOff();
		gm.sceneTransition = new SceneTransition(scene, fadeTime, fadeTime);
		gm.BeginLoadScene();
	}

	void GetOff()
	{
		Player.instance.transform.SetParent(null, true);
		Player.instance.ResumePlayerControl();
		for (int i = 0; i < passengers.Count; i++)
		{
			if (passengers[i] == null)
				continue;
			passengers[i].transform.SetParent(null, true);
			passengers[i].doFollow = true;
		}
		passengers.Clear();
		if (CameraLerp.instance != null)
			CameraLerp.instance.ChangeTargetToPlayer();
	}
}

using TileStuff;
using UnityEngine;

/// <summary>
/// The tile picked in farming (precision) mode: it starts on the tile in front of the player and steps a tile at
/// a time with the movement stick or keys, staying within reach of the player. The tile under it is made if no
/// one has touched it yet, so it can be used. I() brings it up (each frame of farming mode), Off() takes it away.
/// </summary>
public class FarmingCursor : MonoBehaviour
{
	static FarmingCursor current;

	/// <summary>
	/// The centre of the picked tile.
	/// </summary>
	public Vector3 cursor;
	/// <summary>
	/// How many tiles from the player the cursor may go.
	/// </summary>
	public int reach = 2;
	public float stepInterval = 0.2f;

	float nextStep;

	public static FarmingCursor I()
	{
		if (current == null)
		{
			current = new GameObject("FarmingCursor").AddComponent<FarmingCursor>();
			current.cursor = current.InFrontOfPlayer();
			current.TouchTile();
		}
		return current;
	}

	public static void Off()
	{
		if (current == null)
		{
			return;
		}
		Destroy(current.gameObject);
		current = null;
	}

	Vector3 PlayerTile()
	{
		if (!Player.HasInstance)
		{
			return Vector3.zero;
		}
		Vector3 p = Player.instance.transform.position;
		return new Vector3(Mathf.Round(p.x), p.y, Mathf.Round(p.z));
	}

	/// <summary>
	/// The tile next to the player's on the side the player faces most.
	/// </summary>
	Vector3 InFrontOfPlayer()
	{
		Vector3 here = PlayerTile();
		if (!Player.HasInstance)
		{
			return here;
		}
		Vector3 f = Player.instance.transform.forward;
		Vector3 step = Mathf.Abs(f.z) >= Mathf.Abs(f.x) ? new Vector3(0f, 0f, Mathf.Sign(f.z)) : new Vector3(Mathf.Sign(f.x), 0f, 0f);
		return here + step;
	}

	void Update()
	{
		InputController input;
		Rewired.Player player;
		InputController.GetInputObjects(out input, out player);
		float h = player.GetAxis("Horizontal Movement");
		float v = player.GetAxis("Vertical Movement");
		Vector3 step = Vector3.zero;
		if (Mathf.Abs(h) > 0.5f && Mathf.Abs(h) >= Mathf.Abs(v))
		{
			step = new Vector3(Mathf.Sign(h), 0f, 0f);
		}
		else if (Mathf.Abs(v) > 0.5f)
		{
			step = new Vector3(0f, 0f, Mathf.Sign(v));
		}
		if (step == Vector3.zero)
		{
			nextStep = 0f;
			return;
		}
		if (Time.unscaledTime < nextStep)
		{
			return;
		}
		nextStep = Time.unscaledTime + stepInterval;
		Vector3 next = cursor + step;
		Vector3 here = PlayerTile();
		if (Mathf.Abs(next.x - here.x) > reach || Mathf.Abs(next.z - here.z) > reach)
		{
			return;
		}
		cursor = next;
		TouchTile();
	}

	void TouchTile()
	{
		transform.position = cursor;
		ManagerSingleton<TileManager>.I().GetTile(ServiceSingleton<GameManager>.I().WhatSceneAreWeIn(), cursor, true);
	}
}

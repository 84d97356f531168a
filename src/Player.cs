using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The player's character: walks by the stick or keys (SetVelocity), to a clicked point (SetPathTarget) or to
/// an interactable, and carries out the interaction there (PlayerInteraction). Code can take it over for
/// cutscenes, move it and hide it.
/// </summary>
public class Player : ManagerSingleton<Player>
{
	public NavMeshAgent navMeshAgent;
	public Transform hand;
	public Transform rightHand;
	public float walkSpeed = 4f;
	public float turnSpeed = 12f;
	/// <summary>
	/// How near the player walks to an interactable that does not say (IStandHelper).
	/// </summary>
	public float defaultStandDistance = 1.5f;

	Vector3 velocity;
	bool sprinting;
	bool controlDisabled;
	bool visible = true;
	bool hasPathTarget;
	Vector3 pathTarget;
	bool pathSprint;
	PlayerInteraction interaction;
	bool interactionStarted;
	GameObject tootingInstrument;

	void Awake()
	{
		SingletonBehaviour();
		if (navMeshAgent == null)
			navMeshAgent = GetComponent<NavMeshAgent>();
		if (navMeshAgent == null)
			navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
		DataLibrary.SetAgentAvoidance(navMeshAgent, DataLibrary.AvoidanceLevel.player);
		if (hand == null)
			hand = transform;
		if (rightHand == null)
			rightHand = hand;
	}

	void Update()
	{
		if (controlDisabled)
			return;
		if (interaction != null)
			UpdateInteraction();
		else if (hasPathTarget)
			MoveTowards(pathTarget, pathSprint, 0.1f);
		else
		{
			Move(velocity, sprinting);
			// The input steers anew each frame; when it stops (a dialogue, a menu, a cutscene) the player stops.
			velocity = Vector3.zero;
		}
	}

	public PlayerAnimator PA()
	{
		return GetComponentInChildren<PlayerAnimator>();
	}

	#region movement

	/// <summary>
	/// The stick's or keys' direction (length up to 1) for this frame. Moving away leaves an interaction not yet
	/// begun, and a clicked path.
	/// </summary>
	public void SetVelocity(Vector3 v, bool sprint)
	{
		velocity = v;
		sprinting = sprint;
		if (v.sqrMagnitude > 0.01f)
		{
			hasPathTarget = false;
			if (interaction != null && !interactionStarted)
				NullInteraction();
		}
	}

	public void SetPathTarget(Vector3 point, bool sprint, int clickType)
	{
		pathTarget = point;
		pathSprint = sprint;
		hasPathTarget = true;
	}

	/// <summary>
	/// The walk, sprinting or not, and faster by the percent of a speed boost eaten.
	/// </summary>
	float Speed(bool sprint)
	{
		DataLibrary lib = DataLibrary.Get();
		HarvestedItem.PlayerEffect boost = ManagerSingleton<InventoryManager>.I().ActiveEffect(HarvestedItem.ItemConsumeEffect.incRunSpeed);
		float percent = boost == null ? 0f : boost.value;
		return walkSpeed * (sprint && lib != null ? lib.sprintMultiplier : 1f) * (1f + percent / 100f);
	}

	void Move(Vector3 dir, bool sprint)
	{
		dir.y = 0f;
		Vector3 v = Vector3.ClampMagnitude(dir, 1f) * Speed(sprint);
		navMeshAgent.velocity = v;
		if (v.sqrMagnitude < 0.0001f)
			return;
		transform.position += v * Time.deltaTime;
		Face(dir);
	}

	/// <summary>
	/// Walks towards a point; true once within stopDistance of it (on the ground plane).
	/// </summary>
	bool MoveTowards(Vector3 point, bool sprint, float stopDistance)
	{
		Vector3 to = point - transform.position;
		to.y = 0f;
		float distance = to.magnitude;
		if (distance <= stopDistance)
		{
			hasPathTarget = false;
			navMeshAgent.velocity = Vector3.zero;
			return true;
		}
		float step = Speed(sprint) * Time.deltaTime;
		Vector3 dir = to / distance;
		transform.position += dir * Mathf.Min(step, distance - stopDistance);
		navMeshAgent.velocity = dir * Speed(sprint);
		Face(dir);
		return false;
	}

	void Face(Vector3 dir)
	{
		dir.y = 0f;
		if (dir.sqrMagnitude < 0.0001f)
			return;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), Mathf.Clamp01(turnSpeed * Time.deltaTime));
	}

	public void Teleport(Transform t)
	{
		Teleport(t.position, t.rotation);
	}

	public void Teleport(Vector3 position, Quaternion rotation)
	{
		transform.position = position;
		transform.rotation = rotation;
		hasPathTarget = false;
		velocity = Vector3.zero;
		navMeshAgent.velocity = Vector3.zero;
	}

	/// <summary>
	/// Code moves the player now (a cutscene, a boat): input and the agent stop until ResumePlayerControl.
	/// </summary>
	public void DisableForBeingMovedInCode()
	{
		NullInteraction();
		controlDisabled = true;
		hasPathTarget = false;
		velocity = Vector3.zero;
		navMeshAgent.velocity = Vector3.zero;
		navMeshAgent.enabled = false;
	}

	public void ResumePlayerControl()
	{
		controlDisabled = false;
		navMeshAgent.enabled = true;
		navMeshAgent.isStopped = false;
	}

	#endregion

	#region interaction

	/// <summary>
	/// The player uses the target with the button: walks to it and acts. Pressing again on a repeat action
	/// already going is the next tap. With no target the held item is used.
	/// </summary>
	public void SetInteractionTarget(Interactable target, InventoryCell hotbarItem, int btnPress)
	{
		if (controlDisabled)
			return;
		if (interaction != null && interactionStarted && interaction.repeatAction && !interaction.interactionComplete
			&& interaction.target == target && interaction.btnPress == btnPress)
		{
			TapOnce(interaction);
			return;
		}
		if (interaction != null && interactionStarted && !interaction.interactionComplete)
			return;
		PlayerInteraction next = new PlayerInteraction(target, hotbarItem, btnPress);
		next.DetermineAction();
		if (!next.HasAction())
			return;
		NullInteraction();
		interaction = next;
		interactionStarted = false;
		hasPathTarget = false;
	}

	public bool HasInteraction()
	{
		return interaction != null && !interaction.interactionComplete && !interaction.holdWasCancelled;
	}

	public void NullInteraction()
	{
		if (interaction != null)
			interaction.Cancel();
		interaction = null;
		interactionStarted = false;
	}

	/// <summary>
	/// How near the interaction's target the player must be before acting, 0 to act where they stand.
	/// </summary>
	float StandDistance(PlayerInteraction i)
	{
		if (i.target == null)
			return 0f;
		IStandHelper stand = i.target.interactor as IStandHelper;
		if (stand == null)
			return defaultStandDistance;
		if (stand.GetStandRequirement() == PlayerInteraction.StandRequirement.none)
			return 0f;
		return stand.GetStandDistance().max;
	}

	void UpdateInteraction()
	{
		PlayerInteraction i = interaction;
		if (i.holdWasCancelled || i.interactionComplete)
		{
			if (i == interaction)
				interaction = null;
			return;
		}
		if (interactionStarted)
			return;
		if (i.target == null && i.completeAction == null && i.tapAction == null)
		{
			interaction = null;
			return;
		}
		float stand = StandDistance(i);
		if (i.target != null && stand > 0f && i.target.GetProximityToPosition(transform.position) > stand)
		{
			Vector3 toward = i.target.transform.position;
			Vector3 to = toward - transform.position;
			to.y = 0f;
			MoveTowards(toward, false, Mathf.Max(0.1f, to.magnitude - i.target.GetProximityToPosition(transform.position) + stand));
			return;
		}
		BeginInteraction(i);
	}

	void BeginInteraction(PlayerInteraction i)
	{
		// Too tired for what it costs: the player says so, and nothing is done.
		if (i.energyCost > 0f && SystemToggle.Get().energyDeplete && ManagerSingleton<InventoryManager>.I().currentPlayerEnergy < i.energyCost)
		{
			i.Cancel();
			DialogueHandler.I().JustSpeak_String(NPCName.playersOwnThoughts, TextLibrary.Get().iNeedANap.ToString(),
				DialogueHandler.ZoomType.none, DialogueHandler.TravelMode.playerStay);
			return;
		}
		interactionStarted = true;
		navMeshAgent.velocity = Vector3.zero;
		if (i.target != null)
			Face(i.target.transform.position - transform.position);
		if (i.repeatAction)
		{
			TapOnce(i);
			return;
		}
		PlayAnimation(i);
		StartCoroutine(CompleteAfterDelay(i));
	}

	void TapOnce(PlayerInteraction i)
	{
		PlayAnimation(i);
		i.Tap();
	}

	void PlayAnimation(PlayerInteraction i)
	{
		if (string.IsNullOrEmpty(i.animationTag))
			return;
		PlayerAnimator pa = PA();
		if (pa != null)
			pa.PlayClip(i.animationTag);
	}

	IEnumerator CompleteAfterDelay(PlayerInteraction i)
	{
		if (i.delay > 0f)
			yield return new WaitForSeconds(i.delay);
		i.Complete();
		if (interaction == i)
		{
			interaction = null;
			interactionStarted = false;
		}
	}

	/// <summary>
	/// Starts playing the instrument (its prefab, held by the player), or stops if one is playing.
	/// </summary>
	public void Toot(CollectableItem instrument)
	{
		if (tootingInstrument != null)
		{
			Destroy(tootingInstrument);
			tootingInstrument = null;
			return;
		}
		if (instrument == null || instrument.prefabIfApplicable == null)
			return;
		tootingInstrument = Instantiate(instrument.prefabIfApplicable, hand);
	}

	#endregion

	#region visibility

	public void BeVisible(bool show)
	{
		visible = show;
		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; i++)
			renderers[i].enabled = show;
	}

	public void ToggleRenderers()
	{
		BeVisible(!visible);
	}

	#endregion
}

/// <summary>
/// Sends NPCs to the places they stand at.
/// </summary>
public static class NPCMovementManager
{
	/// <summary>
	/// The NPC stands at the hook from now on; snap puts it there at once instead of letting it walk.
	/// </summary>
	public static void HookUsingJustInteractionHook(InteractionHook hook, NPCName npc, bool snap = false)
	{
		NPCStatus.Get(npc).standPoint = hook.transform;
		NPCController controller = NPCController.Get(npc);
		if (controller == null) return;
		controller.WalkToHere(hook.transform);
		if (snap)
		{
			controller.transform.position = hook.transform.position;
			controller.transform.rotation = hook.transform.rotation;
		}
	}
}

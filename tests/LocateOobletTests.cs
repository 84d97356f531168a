/*
 * Checks a hiding spot for a quest creature. A creature hides there only while a quest or a
 * wildlands challenge calls for it, and interacting shows the player's line and sends the creature
 * home with the player. Broadcast strings can make a creature appear or remove it. Spot builds the
 * object inactive with every field set, so the component's start-up code sees them once a test
 * activates it.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using B = OobletSpecies;

public class LocateOobletTests : WorldAndArcadeTest
{
	static QuestData quest;

	// The spot as its scene holds it (inactive till the scene starts), wired to Melda's quest.
	static LocateOoblet Spot()
	{
		World();
		quest = Resources.Load<QuestData>("Quests/MeldasMissingBee");
		var go = new GameObject("spot");
		go.SetActive(false);
		// The second test turns the camera round to take this spot out of view.
		go.transform.position = Vector3.forward * 3f;
		go.AddComponent<Interactable>();
		var spot = go.AddComponent<LocateOoblet>();
		(spot.oobletFindQD, spot.npcIBelongTo, spot.spotId) = (quest, NPCName.melda, "badgetownWell");
		(spot.playerDialogue, spot.animationVariable) = ("[nickname] the [oobletName], for [npcName]!", "danceIdles");
		return spot;
	}

	static OobletController Hidden(LocateOoblet spot) => spot.GetComponentInChildren<OobletController>();

	[Fact]
	public void WithTheQuestOn_ACreatureHides_AndFoundItFollowsThePlayer()
	{
		LocateOoblet spot = Spot();
		QuestManager.I().BeginQuest(quest);
		spot.gameObject.SetActive(true);
		Frames(2);
		OobletController bee = Hidden(spot);
		// A hidden creature plays the dance idle and has no NavMeshAgent, so it stays in place.
		Assert.True(bee.idleOverride.name == "dance" && bee.GetComponent<NavMeshAgent>() == null);
		Player.instance.SetInteractionTarget(spot.GetComponent<Interactable>(), null, 0);
		Frames(8);
		// The nickname placeholder comes out empty here, which leaves the leading space.
		Assert.Equal(" the Bee, for Melda!", UI_NewDialogueBubble.instance.text.text);
		DialogueHandler.I().Continue();
		Frames(2);
		// Finding the creature records its owner as a guest owner, then hides the creature and
		// disables the spot.
		Assert.Equal(new[] { "melda" }, OobletManager.I().guestOobOwners);
		Assert.True(!bee.gameObject.activeSelf && spot.GetComponent<Interactable>().disabled);
	}

	[Fact]
	public void NothingHides_TillBroadcast_AndThenOnlyOffScreen()
	{
		LocateOoblet spot = Spot();
		spot.gameObject.SetActive(true);
		Frames(2);
		QuestManager.I().BroadcastString("findOob_melda");
		Frames(2);
		// Right after the broadcast nothing hides and the spot is disabled while in view. Once the
		// camera faces away, the spot becomes usable.
		Assert.True(Hidden(spot) == null && spot.GetComponent<Interactable>().disabled);
		Camera.main.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		Frames(2);
		Assert.False(spot.GetComponent<Interactable>().disabled);
	}

	[Fact]
	public void AWildlandsSpot_HidesTheChallengesCreature_TillRemoved()
	{
		LocateOoblet spot = Spot();
		spot.wildlandsSpawnSpot = true;
		OobletManager.I().hidingWildlandsOoblet = new OobletStats { species = B.bee };
		QuestManager.I().wildlandsC = new WildlandsChallenge { findOobSpawnSpot = "badgetownWell" };
		spot.gameObject.SetActive(true);
		Frames(2);
		OobletController bee = Hidden(spot);
		Assert.NotNull(bee);
		QuestManager.I().BroadcastString("remove_badgetownWell");
		Frames(1);
		// Unity reports a destroyed object as equal to null, so this shows that the remove_
		// broadcast naming this spot destroyed the creature.
		Assert.True(bee == null);
	}
}

using UnityEngine;
using UnityEngine.AI;
using Xunit;
using B = OobletSpecies;

public class LocateOobletTests : G1Test
{
	static QuestData quest;

	static LocateOoblet Spot()
	{
		World();
		DataLibrary lib = DataLibrary.Get();
		var bee = ScriptableObject.CreateInstance<OobletSpeciesData>();
		(bee.species, bee.visualName) = (B.bee, "Bee");
		lib.oobletLibrary.speciesData = new[] { bee };
		lib.oobletLibrary.oobletTemplates = new[] { new OobletStats { species = B.bee, NickName = "Buzz" } };
		lib.oobletLibrary.danceIdles = lib.oobletLibrary.standardIdles = new[] { new OobletAnimationGroup { name = "dance" } };
		lib.graphicsLibrary.findOob = Prefab("sparkles");
		var melda = ScriptableObject.CreateInstance<StaticNPCData>();
		(melda.npc, melda.visualName) = (NPCName.melda, "Melda");
		melda.ooblets = new[] { new StaticNPCData.NPCOoblet { species = B.bee } };
		lib.npcLibrary.npcs = new[] { melda };
		lib.findOobletLibrary.spots = new[] { "s1" };
		quest = ScriptableObject.CreateInstance<QuestData>();
		quest.subQuests = new[] { new SubQuest { type = SubQuest.SubQuestType.findOoblet, oobletTag = B.bee } };
		GameObject go = Asleep("spot");
		go.transform.position = Vector3.forward * 3f;
		go.AddComponent<Interactable>();
		var spot = go.AddComponent<LocateOoblet>();
		(spot.oobletFindQD, spot.npcIBelongTo, spot.spotId) = (quest, NPCName.melda, "s1");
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
		Assert.True(bee.idleOverride.name == "dance" && bee.GetComponent<NavMeshAgent>() == null);
		Player.instance.SetInteractionTarget(spot.GetComponent<Interactable>(), null, 0);
		Frames(8);
		Assert.Equal("Buzz the Bee, for Melda!", UI_NewDialogueBubble.instance.text.text);
		DialogueHandler.I().Continue();
		Frames(2);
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
		QuestManager.I().wildlandsC = new WildlandsChallenge { findOobSpawnSpot = "s1" };
		spot.gameObject.SetActive(true);
		Frames(2);
		OobletController bee = Hidden(spot);
		Assert.NotNull(bee);
		QuestManager.I().BroadcastString("remove_s1");
		Frames(1);
		Assert.True(bee == null);
	}
}

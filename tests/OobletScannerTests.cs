/*
 * Drives the ooblet scanner. Button 0 offers its town project and later calls Rugnolia to the talk
 * hook. WhatOobletAreWeAboutToResearch picks a follower whose species is not yet researched and
 * sets the static rewards. Scan_Routine lays the ooblet on the bed hook and records the research.
 */
using TownProjects;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class OobletScannerTests : SpawnedPlayerTest
{
	readonly OobletScanner scanner;

	public OobletScannerTests()
	{
		scanner = new GameObject("scanner").AddComponent<OobletScanner>();
		scanner.dialogueHook = Kid<InteractionHook>(scanner.transform, "talk").transform;
		(scanner.oobletHook = Kid(scanner.transform, "bed")).position = Vector3.up;
		scanner.woosh = Kid<ParticleSystem>(scanner.transform, "playerHook");
	}

	[Fact]
	public void Btn0OffersTask_ThenCallsRugnolia()
	{
		TownProjectState.Get(TownProjectTag.scanner).Status = TownProjectStatus.available;
		Use(scanner, 0);
		Equal("Build a scanner", UI_TinstleTaskInitiate.instance.tpheader.text);
		// Before the player level is raised and houseFixUp0 is done, accepting the task fails with
		// an error.
		Click("UIManager/UI/UI_TinstleTaskInitiate/buttons/yes", 1);
		Equal("You can't do this task yet!", ErrorShown());
		Press("Cancel");
		Frames(10);
		IM.PlayerLevel = 2;
		TownProjectState.Get(TownProjectTag.houseFixUp0).Status = TownProjectStatus.done;
		Use(scanner, 0);
		Click("UIManager/UI/UI_TinstleTaskInitiate/buttons/yes");
		Use(scanner, 0);
		// With no Rugnolia in the world, the scanner leaves a note instead.
		Equal("I'm not around right now, come back later - Rugnolia", InfoShown());
		var rugnolia = WorldManager.I().InstanceNPC(NPCName.rugnolia, Kid(null, "lab"));
		rugnolia.transform.position = Vector3.right;
		Use(scanner, 0);
		Frames(10);
		Equal(scanner.dialogueHook.position, rugnolia.transform.position);
	}

	[Fact]
	public void NextResearch_IsAnUnresearchedFollower()
	{
		WorldManager.I().rugnoliasResearch.Add(new WorldManager.ResearchOoblet { species = OobletSpecies.bee });
		Follower(Ooblet("Bea"));
		var chick = Ooblet("Chick", OobletSpecies.chickadingding);
		// The bee is already researched, so the gleamy chick is chosen, and its rarity gives the
		// 300 reward and the gleamy figurine.
		chick.rarity = OobletSpeciesData.SpeciesVariation.Rarity.gleamy;
		Follower(chick);
		OobletScanner.WhatOobletAreWeAboutToResearch();
		Same(chick, OobletScanner.toResearch);
		Equal(300, OobletScanner.reward.quantity);
		Same(Item("GleamyChickadingdingFigurine"), OobletScanner.figurineReward.item);
	}

	[Fact]
	public void Scan_RoutineRecordsTheResearch()
	{
		var bee = Ooblet("Bea");
		Transform body = Follower(bee).OC().transform;
		Vector3 from = body.position;
		scanner.StartCoroutine(scanner.Scan_Routine());
		// The bed hook sits one unit up, and the body is moved there at once. After four seconds
		// it is back where it was and the species is marked as researched.
		Equal(Vector3.up, body.position);
		Frames(8, 0.5f);
		Equal(from, body.position);
		True(WorldManager.ResearchOoblet.OobletHasBeenResearched(bee));
		Equal("Bee scan complete", UI_BetterLittleAlert.instance.message.text);
	}
}

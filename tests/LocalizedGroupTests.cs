/*
 * Checks localisation groups: lookup by name in any case, path splitting, reads per language, and
 * entries generated from a dialogue group.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using E = LocalizedGroup.LocalizedElement;
using L = LocalizedGroup.Language;

public class LocalizedGroupTests : WorldAndArcadeTest
{
	[Fact]
	public void Lookups_FindAnEntryByGroupAndId_InTheLanguage()
	{
		LocalizedGroup hud = LocalizedGroup.Get("ui_hud");
		Assert.True(hud == LocalizedLibrary.Get().groups[0] && hud.grpName == "UI_HUD");
		// The id is what follows the last slash and the group is everything before it. A path with
		// no slash gives "err" for both.
		Assert.Equal(new[] { "UI_HUD/sub", "energyAlert0" }, LocalizedGroup.SplitPath("UI_HUD/sub/energyAlert0"));
		Assert.Equal(new[] { "err", "err" }, LocalizedGroup.SplitPath("nopath"));
		Assert.Equal("Biene", E.Get_FullPath("OobletSpecies/bee").GetLang(L.de));
		// An entry with no Italian text answers "lang missing".
		Assert.Equal("lang missing", hud.GetElement("energyAlert0").GetLang(L.it));
	}

	[Fact]
	public void EntriesMadeFromADialogue_AreFoundWhenItIsShown()
	{
		var talk = Resources.Load<DialogueGroup>("Dialogue/RugnoliaWork");
		LocalizedGroup hud = LocalizedGroup.Get("UI_HUD");
		var entries = new List<E>(hud.elements);
		hud.AutoData_DialogueGroup(talk, entries);
		// Generated entries are appended after the existing ones, so index hud.elements.Length is
		// the dialogue's first line. Its German text is set here before the array is replaced.
		entries[hud.elements.Length].de = "Oh, Besuch für den Scanner!";
		hud.elements = entries.ToArray();
		LocalizedLibrary.runtimeTurnedOnLoc = true;
		DialogueHandler.HijackTalkyOrder(talk);
		DialogueHandler.I().BeginCutsceneDialogue(NPCName.rugnolia);
		Assert.Equal("Oh, Besuch für den Scanner!", UI_NewDialogueBubble.instance.text.text);
	}
}

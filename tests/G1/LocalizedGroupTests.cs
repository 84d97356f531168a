using System.Collections.Generic;
using UnityEngine;
using Xunit;
using E = LocalizedGroup.LocalizedElement;
using L = LocalizedGroup.Language;

public class LocalizedGroupTests : G1Test
{
	[Fact]
	public void Lookups_FindAnEntryByGroupAndId_InTheLanguage()
	{
		LocalizedGroup shop = Loc("Shop", "hat", "A hat", "Ein Hut", "coat", "A coat", "");
		Assert.True(LocalizedGroup.Get("shop") == shop && shop.grpName == "Shop");
		Assert.Equal(new[] { "Shop/sub", "hat" }, LocalizedGroup.SplitPath("Shop/sub/hat"));
		Assert.Equal(new[] { "err", "err" }, LocalizedGroup.SplitPath("nopath"));
		Assert.Equal("Ein Hut", E.Get_FullPath("Shop/hat").GetLang(L.de));
		Assert.Equal("lang missing", shop.GetElement("coat").GetLang(L.de));
	}

	[Fact]
	public void Tooling_TagsOnce_CountsWords_AndHarvestsADialoguesSpokenNodes()
	{
		LocalizedGroup g = Loc("Mail", "a", "two words", "", "b", "three more words", "");
		g.elements[0].fr = "deux mots";
		Assert.Equal(3, g.WordCount(L.en, true));
		E e = g.elements[1];
		e.IsNew();
		e.KnownToHaveChanged();
		e.IsNew();
		Assert.Equal("new item, known to have changed", e.tags);
		var dg = ScriptableObject.CreateInstance<DialogueGroup>();
		dg.referenceUUID = "u1";
		foreach (var (text, type, wip) in new[] { ("Hi", 0, 0), ("wip", 0, 1), ("Me", 1, 0), ("Bye", 2, 0) })
			dg.nodes.Add(new DialogueGroup.DialogueNode { id = dg.nodes.Count, text = text, type = (DialogueGroup.NodeType)type, wipOrHiddenOrSomething = wip });
		var harvested = new List<E>();
		g.AutoData(dg, harvested);
		Assert.Equal(new[] { "Hi", "Me", "Bye" }, harvested.ConvertAll(h => h.en));
		Assert.Equal("u1.node2", harvested[1].srcId);
	}
}

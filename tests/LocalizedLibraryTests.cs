/*
 * Reading a species' visual name goes through the library: English while runtime localisation is
 * off, German once it is on, then whatever language is set. MetaManager.lang follows the same
 * switch, and GetGroup matches group names in any case.
 */
using Xunit;

public class LocalizedLibraryTests : WorldAndArcadeTest
{
	[Fact]
	public void Texts_AreGivenInTheLanguage_OnlyWhileLocalisationIsOn()
	{
		var bee = OobletSpeciesData.Get(OobletSpecies.bee);
		Assert.Equal(("Bee", LocalizedGroup.Language.en), (bee.visualName_obj, MetaManager.lang));
		LocalizedLibrary.runtimeTurnedOnLoc = true;
		Assert.Equal(("Biene", LocalizedGroup.Language.de), (bee.visualName_obj, MetaManager.lang));
		LocalizedLibrary.lang = LocalizedGroup.Language.fr;
		Assert.Equal("Abeille", bee.visualName_obj);
		Assert.Same(LocalizedLibrary.Get().groups[1], LocalizedLibrary.Get().GetGroup("oobletspecies"));
	}
}

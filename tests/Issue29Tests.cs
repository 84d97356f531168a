using UnityEngine;
using Xunit;

/// <summary>Faults met in play: the player's model and its drum, a pad at the menu, the HUD's challenges, the cooking
/// panel's ingredients, a talk that a quest counts, the prompts that follow the clock and the pad.</summary>
public class Issue29Tests : GameTest
{
    static Transform Me => Player.instance.transform;

    static string Text(Transform row, string child) => row.Find(child).GetComponent<TMPro.TMP_Text>().text;

    [Fact]
    public void ThePlayersModel_WearsTheHairOnItsHead_AndTheDrumOnItsSpine()
    {
        InPlay();
        Playing();
        Assert.NotNull(Me.Find("allPieces/Spine/Head/playerCreator_hair"));
        var drummer = new GameObject("drummer");
        drummer.SetActive(false);
        drummer.AddComponent<MusicalInstrument>().drumMesh = Blank<Mesh>("drumMesh");
        drummer.SetActive(true);
        Assert.NotNull(Me.Find("allPieces/Spine/drumMesh"));
    }
}

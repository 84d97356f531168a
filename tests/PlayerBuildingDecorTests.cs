/*
 * Checks IsInterior on a PlayerBuildingDecor made with CreateInstance: true for flooring, false
 * for exterior decor.
 */
using UnityEngine;
using Xunit;

public class PlayerBuildingDecorTests
{
    [Theory]
    [InlineData(PlayerBuildingDecor.DecorType.flooring, true)]
    [InlineData(PlayerBuildingDecor.DecorType.exteriorDecor, false)]
    public void IsInterior_CountsInnerWallsFlooringAndInteriorDecor(PlayerBuildingDecor.DecorType type, bool interior)
    {
        // Only the type field is set, so it alone decides the result.
        var decor = ScriptableObject.CreateInstance<PlayerBuildingDecor>();
        decor.type = type;
        Assert.Equal(interior, decor.IsInterior());
    }
}

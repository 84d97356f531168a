/*
 * Steps the engine once to check two orienting components: one copies a target's world rotation,
 * and one tilts toward straight down by a factor.
 */
using UnityEngine;
using Xunit;

public class OrientationTests : EngineTest
{
    [Fact]
    public void CharacterPropOrienter_CopiesTheWorldRotationOfWhatItMatches_EachFrame()
    {
        var match = new GameObject("hand").transform;
        var holder = new GameObject("holder").transform;
        // The parent is turned 90 degrees, so matching needs the world rotation rather than the
        // local one.
        holder.rotation = Quaternion.Euler(0, 90, 0);
        var prop = new GameObject("prop");
        prop.transform.SetParent(holder);
        prop.AddComponent<CharacterPropOrienter>().match = match;

        match.rotation = Quaternion.Euler(30, 45, 0);
        EngineLoop.Step(0.1f);

        Assert.True(Quaternion.Angle(match.rotation, prop.transform.rotation) < 0.01f);
    }

    [Fact]
    public void LookDown_FacesStraightDown_BlendedFromIdentityByItsFactor()
    {
        var full = new GameObject("full").AddComponent<LookDown>();
        full.factorFromZero = 1f;
        var none = new GameObject("none").AddComponent<LookDown>();
        // Factor 0 must leave the local rotation at identity, and factor 1 must face forward
        // straight down.
        none.factorFromZero = 0f;

        EngineLoop.Step(0.1f);

        Near(Vector3.down, full.transform.forward);
        Assert.True(Quaternion.Angle(Quaternion.identity, none.transform.localRotation) < 0.01f);
    }
}

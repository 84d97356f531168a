/*
 * Checks that MeshAnimation steps the filter's shared mesh through three blank keyframes as time
 * passes, forwards or in reverse.
 */
using UnityEngine;
using Xunit;

public class MeshAnimationTests : EngineTest
{
    static MeshAnimation Animated(bool reverse, out Mesh[] meshes, out MeshFilter filter)
    {
        var go = new GameObject("flag");
        filter = go.AddComponent<MeshFilter>();
        var animation = go.AddComponent<MeshAnimation>();
        meshes = new[] { Blank<Mesh>("a"), Blank<Mesh>("b"), Blank<Mesh>("c") };
        animation.meshes = meshes;
        animation.reverse = reverse;
        return animation;
    }

    [Fact]
    public void MeshAnimation_ShowsTheNextKeyframeOnceMoreThanAnIntervalHasPassed()
    {
        Animated(false, out Mesh[] meshes, out MeshFilter filter);

        // The timings fit a one-second interval that must be exceeded. There is nothing at 1.0 s,
        // the first mesh at 1.5 s, still the first at 2.5 s and the second at 3.0 s.
        Frames(2, 0.5f);
        Assert.Null(filter.sharedMesh);
        Frames(1, 0.5f);
        Assert.Same(meshes[0], filter.sharedMesh);
        Frames(2, 0.5f);
        Assert.Same(meshes[0], filter.sharedMesh);
        Frames(1, 0.5f);
        Assert.Same(meshes[1], filter.sharedMesh);
    }

    [Fact]
    public void MeshAnimation_InReverse_WrapsFromTheFirstKeyframeToTheLast()
    {
        Animated(true, out Mesh[] meshes, out MeshFilter filter);

        Frames(1, 1.5f);
        Assert.Same(meshes[0], filter.sharedMesh);
        Frames(1, 1.5f);
        // In reverse the first step shows mesh 0, and the next wraps past the start to the last
        // mesh, 2.
        Assert.Same(meshes[2], filter.sharedMesh);
    }
}

using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class NurnyItemTests : G2Test
{
	[Fact]
	public void VariationsPickMeshes()
	{
		var nurny = New<NurnyItem>();
		nurny.meshes = new[] { Blank<Mesh>("a"), Blank<Mesh>("b") };
		Same(nurny.meshes[1], nurny.GetMesh(1));
		Equal(new[] { 0, 1 }, Enumerable.Range(0, 40).Select(_ => nurny.GetRandomVariation()).Distinct().OrderBy(i => i));
	}
}

/*
 * Checks that a nurny item returns the mesh for a given variation, and that 60 random variations
 * cover exactly 0 to 2.
 */
using System.Linq;
using Xunit;
using static Xunit.Assert;

public class NurnyItemTests : SpawnedPlayerTest
{
	[Fact]
	public void VariationsPickMeshes()
	{
		var nurny = Item<NurnyItem>("nurny");
		Same(nurny.meshes[1], nurny.GetMesh(1));
		Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 60).Select(_ => nurny.GetRandomVariation()).Distinct().OrderBy(i => i));
	}
}

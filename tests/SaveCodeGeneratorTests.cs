/*
 * Tests TestSavingSingleObject, which reads a class's fields and writes C# source for a save class
 * with Save and Load methods. Generator makes one for a named class, loads the template and calls
 * Lookup to fill its field list. The tests then switch fields on with doSave, set how each is held
 * and saved, and ask for the text.
 */
using UnityEngine;
using Xunit;

public class SaveCodeGeneratorTests : EngineTest
{
    static TestSavingSingleObject Generator(string classType, string className = "PlayerBuildingDecor")
    {
        var generator = ScriptableObject.CreateInstance<TestSavingSingleObject>();
        generator.className = className;
        generator.classType = classType;
        generator.saveTemplate = Resources.Load<TextAsset>("Tests/SaveTemplate");
        // Lookup fills fields from className, and GetField needs it to have run first.
        generator.Lookup(false);
        return generator;
    }

    [Fact]
    public void GetWholeEverything_WritesTheSaveClass_ForTheFieldsSwitchedOn()
    {
        // cost is saved as it is, type as an enumInt cast to and from int, and meshes as an array
        // of references under the name meshRefs.
        var generator = Generator("scriptableObject");
        generator.GetField("cost").doSave = true;
        var type = generator.GetField("type");
        type.doSave = true;
        type.saveType = TestSavingSingleObject.SaveFieldHelper.SaveType.enumInt;
        var meshes = generator.GetField("meshes");
        meshes.doSave = true;
        meshes.overrideSaveName = "meshRefs";
        meshes.holderType = TestSavingSingleObject.SaveFieldHelper.HolderType.array;
        meshes.saveType = TestSavingSingleObject.SaveFieldHelper.SaveType.saveReference;

        // For a scriptableObject, Load makes the object with ScriptableObject.CreateInstance and
        // casts the enumInt back to PlayerBuildingDecor.DecorType; the last line names the list
        // listOfPlayerBuildingDecor.
        Assert.Equal(
            "class PlayerBuildingDecor_Save {\n\n" +
            "public int cost;\npublic int type;\npublic string[] meshRefs;\npublic string name;\n}\n" +
            "void Save(PlayerBuildingDecor src) {\n" +
            "cost = src.cost;\ntype = (int)src.type;\nmeshRefs = GetRefs_FromArray<UnityEngine.Mesh>(src.meshes);\nname = src.name;\n}\n" +
            "PlayerBuildingDecor Load() {\n" +
            "var dest = ScriptableObject.CreateInstance<PlayerBuildingDecor>();\ndest.name = name;\n" +
            "dest.cost = cost;\ndest.type = (PlayerBuildingDecor.DecorType)type;\ndest.meshes = LoadRefs_ToArray<UnityEngine.Mesh>(meshRefs);\ndest.name = name;\n}\n" +
            "// listOfPlayerBuildingDecor\n",
            generator.GetWholeEverything());
    }

    [Fact]
    public void Lookup_KeepsTheSettingsOfFieldsStillThere_AndNewFieldsStartSwitchedOff()
    {
        var generator = Generator("");
        generator.GetField("cost").doSave = true;
        // A second Lookup must keep cost switched on and leave the other fields, such as
        // visualName, off. PlayerBuildingDecor yields 9 fields.
        generator.Lookup(false);

        Assert.True(generator.GetField("cost").doSave);
        Assert.False(generator.GetField("visualName").doSave);
        Assert.Equal(9, generator.fields.Length);
        // With an empty classType, the object is created with a plain new.
        Assert.Equal("new PlayerBuildingDecor();", generator.CreateCreate());
    }

    [Fact]
    public void CreateDeclarations_WritesAValueArrayOfANestedClass_AsCSharp()
    {
        // ShopPack's items is an array of the nested ShopInventory.ShopItem, and its declaration
        // must use the dotted name.
        var generator = Generator("scriptableObject", "ShopPack");
        var items = generator.GetField("items");
        items.doSave = true;
        items.holderType = TestSavingSingleObject.SaveFieldHelper.HolderType.array;

        Assert.Contains("public ShopInventory.ShopItem[] items;\n", generator.CreateDeclarations());
    }
}

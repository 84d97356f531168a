/// <summary>
/// An object that the save system writes into a save file. Save adds its record once per save and sets
/// savedIndex (its place in the record list) and isSaved; an instance that is not important is left out.
/// </summary>
public interface SaveableClass
{
	int savedIndex { get; set; }
	bool isSaved { get; set; }
	bool isImportantInstance { get; }
	void Save(OobSave.NewSaveManager saveManager);
}

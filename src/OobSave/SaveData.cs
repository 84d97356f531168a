namespace OobSave
{
	/// <summary>
	/// The record of one object in a save file (the *_Save classes): Load turns it back into the object.
	/// </summary>
	public abstract class SaveData<T> where T : class
	{
		public abstract T Load(NewSaveManager sm);
	}
}

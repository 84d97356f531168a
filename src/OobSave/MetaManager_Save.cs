using System;
using UnityEngine;

namespace OobSave
{
	/// <summary>
	/// The saved record of the MetaManager: which game this is, when and on which version it was saved, how
	/// many saves it has had and where the player was.
	/// </summary>
	[Serializable]
	public class MetaManager_Save : SaveData<MetaManager>
	{
		public string gameName;
		public long saveFileDate;
		public int lastKnownScene;
		public Vector3 lastKnownPosition;
		public Quaternion lastKnownRotation;
		public int saveIndex;
		public string versionSavedOn;
		public int[] versionSavedOn_asArr;
		public bool everExperimental_ifKnown;
		public bool everEarlyAccess_ifKnown;
		public bool everFullRelease_ifKnown;

		public void Save(NewSaveManager sm, MetaManager src)
		{
			sm.AddSaved(src, sm.SD().listOfMetaManager, this);
			gameName = src.gameName;
			saveFileDate = src.saveFileDate;
			lastKnownScene = (int)src.lastKnownScene;
			lastKnownPosition = src.lastKnownPosition;
			lastKnownRotation = src.lastKnownRotation;
			saveIndex = src.saveIndex;
			versionSavedOn = src.versionSavedOn;
			versionSavedOn_asArr = src.versionSavedOn_asArr;
			everExperimental_ifKnown = src.everExperimental_ifKnown;
			everEarlyAccess_ifKnown = src.everEarlyAccess_ifKnown;
			everFullRelease_ifKnown = src.everFullRelease_ifKnown;
		}

		/// <summary>
		/// The one MetaManager takes the saved values.
		/// </summary>
		public override MetaManager Load(NewSaveManager sm)
		{
			MetaManager dest = MetaManager.I();
			dest.gameName = gameName;
			dest.saveFileDate = saveFileDate;
			dest.lastKnownScene = (SceneTag)lastKnownScene;
			dest.lastKnownPosition = lastKnownPosition;
			dest.lastKnownRotation = lastKnownRotation;
			dest.saveIndex = saveIndex;
			dest.versionSavedOn = versionSavedOn;
			dest.versionSavedOn_asArr = versionSavedOn_asArr;
			dest.everExperimental_ifKnown = everExperimental_ifKnown;
			dest.everEarlyAccess_ifKnown = everEarlyAccess_ifKnown;
			dest.everFullRelease_ifKnown = everFullRelease_ifKnown;
			return dest;
		}
	}
}

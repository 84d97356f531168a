using System;
using System.Collections.Generic;

namespace OobSave
{
	/// <summary>
	/// The saved record of the QuestManager: the states of the event chains, their flags, and the sleeps counted
	/// towards Tippy Top.
	/// </summary>
	[Serializable]
	public class QuestManager_Save : SaveData<QuestManager>
	{
		public int cola_state;
		public int mamoonia_state;
		public int nullwhere_state;
		public int portforward2_state;
		public int pantsabearHill_state;
		public int tippyTop_state;
		public int dirigible_state;
		public int oobnet_state;
		public int halloween_state;
		public int oobletIslands_state;
		public int bungleHQ_state;
		public int townProjects_state;
		public bool[] eventBools = new bool[0];
		public int tippytopBecomeActiveAfterSleepCount;

		public void Save(NewSaveManager sm, QuestManager src)
		{
			sm.SD().listOfQuestManager.Add(this);
			cola_state = (int)src.cola_state;
			mamoonia_state = (int)src.mamoonia_state;
			nullwhere_state = (int)src.nullwhere_state;
			portforward2_state = (int)src.portforward2_state;
			pantsabearHill_state = (int)src.pantsabearHill_state;
			tippyTop_state = (int)src.tippyTop_state;
			dirigible_state = (int)src.dirigible_state;
			oobnet_state = (int)src.oobnet_state;
			halloween_state = (int)src.halloween_state;
			oobletIslands_state = (int)src.oobletIslands_state;
			bungleHQ_state = (int)src.bungleHQ_state;
			townProjects_state = (int)src.townProjects_state;
			eventBools = src.eventBools.ToArray();
			tippytopBecomeActiveAfterSleepCount = src.tippytopBecomeActiveAfterSleepCount;
		}

		public override QuestManager Load(NewSaveManager sm)
		{
			QuestManager dest = ManagerSingleton<QuestManager>.I();
			dest.cola_state = (EventChain_Cola_A.EventState)cola_state;
			dest.mamoonia_state = (EventChain_Mamoonia.EventState)mamoonia_state;
			dest.nullwhere_state = (EventChain_NullwhereTrail3.EventState)nullwhere_state;
			dest.portforward2_state = (EventChain_PortForward.EventState)portforward2_state;
			dest.pantsabearHill_state = (EventChain_PantsabearHill.EventState)pantsabearHill_state;
			dest.tippyTop_state = (EventChain_TippyTop.EventState)tippyTop_state;
			dest.dirigible_state = (EventChain_Dirigible.EventState)dirigible_state;
			dest.oobnet_state = (EventChain_Oobnet.EventState)oobnet_state;
			dest.halloween_state = (EventChain_HalloweenEvent.EventState)halloween_state;
			dest.oobletIslands_state = (EventChain_OobletIslands.EventState)oobletIslands_state;
			dest.bungleHQ_state = (EventChain_BungleHQ.EventState)bungleHQ_state;
			dest.townProjects_state = (EventChain_TownProjects.EventState)townProjects_state;
			dest.eventBools = new List<bool>(eventBools);
			dest.tippytopBecomeActiveAfterSleepCount = tippytopBecomeActiveAfterSleepCount;
			return dest;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace TownProjects
{
	/// <summary>
	/// The data of one town task (its texts, its unlock requirements, its place on the town map); its progress is
	/// the TownProjectState of the same tag.
	/// </summary>
	public class TownProject : ScriptableObject
	{
		public TownProjectTag tag;
		public TownProjectStatus startingStatus;
		public string projectDescription;
		[TextArea]
		public string description;
		public int playerLevelRequirement;
		public TownProjectTag[] unlockRequirements = new TownProjectTag[0];
		public int daysToBuild;
		public Vector3 positionInBadgetown_map;

		public string projectDescription_obj => TextObject.Create("TownProjects/projectDescription_" + tag, projectDescription).ToString();
		public string description_obj => TextObject.Create("TownProjects/description_" + tag, description).ToString();

		static TextObject requiresLevel;
		static TextObject requiresTask;

		public static TownProject Get(TownProjectTag tag)
		{
			TownProject[] all = DataLibrary.Get().worldLibrary.townProjects;
			for (int i = 0; i < all.Length; i++)
			{
				if (all[i] != null && all[i].tag == tag)
					return all[i];
			}
			Debug.LogWarning("no town project for " + tag);
			return null;
		}

		public TownProjectStatus Status()
		{
			return TownProjectState.Get(tag, true).Status;
		}

		/// <summary>
		/// Locked while the player's level is below the requirement or a required task is not done.
		/// </summary>
		public bool IsLocked()
		{
			if (ManagerSingleton<InventoryManager>.I().PlayerLevel < playerLevelRequirement)
				return true;
			for (int i = 0; i < unlockRequirements.Length; i++)
			{
				if (!TownProjectState.Get(unlockRequirements[i], true).IsDone())
					return true;
			}
			return false;
		}

		public bool DisplayUnlockRequirement()
		{
			return IsLocked();
		}

		public string GetRequirementText()
		{
			if (requiresLevel == null)
			{
				requiresLevel = TextObject.Create("TownProjects/requiresLevel", "Requires player level {0}");
				requiresTask = TextObject.Create("TownProjects/requiresTask", "Finish first: {0}");
			}
			List<string> lines = new List<string>();
			if (ManagerSingleton<InventoryManager>.I().PlayerLevel < playerLevelRequirement)
				lines.Add(requiresLevel.ToString(playerLevelRequirement.ToString()));
			for (int i = 0; i < unlockRequirements.Length; i++)
			{
				if (TownProjectState.Get(unlockRequirements[i], true).IsDone()) continue;
				TownProject other = Get(unlockRequirements[i]);
				lines.Add(requiresTask.ToString(other != null ? other.projectDescription_obj : unlockRequirements[i].ToString()));
			}
			return string.Join("\n", lines.ToArray());
		}

		/// <summary>
		/// At the end of a day a construction that has run its days finishes its timer.
		/// </summary>
		public void OnDayEnd()
		{
			TownProjectState state = TownProjectState.Get(tag, true);
			if (state.Status == TownProjectStatus.constructionStarted && state.daysInStatus >= daysToBuild)
				state.Status = TownProjectStatus.doneTimer;
		}
	}
}

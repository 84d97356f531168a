/*
 * Wraps an ooblet's OobletStats as a player-owned record that the save system persists and the
 * OobletManager singleton places in the world, either as a follower or as a home buddy, with
 * stats.status set to match just before. Tick runs the ooblet's work step through
 * OobletJobHandler, resets the scene home-buddy count when off the player farm, and ticks
 * accessories only while following. The nested OobletJob holds one job's type, location, timing
 * and state. It also picks the work comments to show, which needs LocalizeStrings to have filled
 * workCommentStrings before GetWorkComment reads it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using OobSave;

#region Player Data
[Serializable]
public class PlayerOoblet :  SaveableClass {

	public OobletStats stats;
	public FollowBaby followBaby;
	public bool petToday = false;
	public static bool doWorkTick = false;

	/// <summary>
	/// Looks up the FollowBaby component on stats.oobletInWorld only on the first call, then
	/// returns that cached reference on every later call.
	/// </summary>
	public FollowBaby FollowBaby () {
		if (followBaby == null) {
			followBaby = stats.oobletInWorld.GetComponent<FollowBaby> ();
		}
		return followBaby;
	}

	#region saving
	public int savedIndex { get ; set; }
	public bool isSaved { get; set; }
	public bool isImportantInstance { get { return true; } }

	public void Save(NewSaveManager saveManager) {
		new PlayerOoblet_Save().Save (saveManager, this);
	}
	#endregion

	/// <summary>
	/// With animate false this does nothing. With animate true, uiOoblet is used without a null
	/// check, so a caller must pass one.
	/// </summary>
	public void BePet(bool animate = false, UIOoblet uiOoblet = null) {
		if (animate) {
			uiOoblet.PlayAnimation (OobletLibrary.Get ().eatAnimations_perRig);
			uiOoblet.ParticleEffect (GraphicsLibrary.Get ().eatEffect);
		}
	}

	public FollowBaby InstanceAsFollowBaby(Transform hook) {
		// Marks the ooblet as following before asking the manager to build the follower under
		// hook.
		stats.status = OobletStats.Status.following;
		return ManagerSingleton<OobletManager>.I ().InstanceFollowBaby (stats, hook);
	}

	public HomeBuddy InstanceAsHomeBuddy(Transform hook) {
		stats.status = OobletStats.Status.atHome;
		return ManagerSingleton<OobletManager>.I ().InstanceHomeBuddy (stats, hook);
	}

	public OobletController OC() {
		return stats.oobletInWorld.GetComponent<OobletController> ();
	}

	public void Tick(int tickNum) {
		OobletJobHandler.TickWork (stats);
        // Outside the player farm scene, the static count of home buddies in the scene is reset to
        // zero.
        if (ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() != SceneTag.playerFarm) {
            HomeBuddy.homeBuddiesInScene = 0;
        }
		if (stats.status == OobletStats.Status.following) {
			stats.TickAccessories ();
		}
	}

	public bool AtHome() {
		return stats.AtHome () || stats.AssignedToCoopOrProcessor ();
	}

	[Serializable]
	public class OobletJob {
		public OobletJobType jobType;
		public OobletStats belongsTo;
		public int offsetHelper = -1;
		public TileStuff.TileData jobLocation_tile;
		public SceneTag jobLocation_scene;
		public Vector3 jobLocation_position;

		public static TextObject[] workCommentStrings;

		/// <summary>
		/// A missing job and a job of type none count the same, so callers need only this one
		/// check.
		/// </summary>
		public static bool IsNull(OobletJob job) {
			return job == null || job.jobType == OobletJobType.none;
		}

		/// <summary>
		/// GetWorkComment reads entries by fixed index from 0 to 12, so reordering or inserting
		/// lines here changes which comment each job shows.
		/// </summary>
		public static void LocalizeStrings() {
			string labelSheet = "UI_Oobcoop";
			string labelPrefix = "workComment_";
			workCommentStrings = new TextObject[]{ 
				TextObject.QuickObj("nothing to do...", labelSheet, -1, labelPrefix), 
				TextObject.QuickObj("just looking around", labelSheet, -1, labelPrefix), 
				TextObject.QuickObj("looking for a rock to smash", labelSheet, -1, labelPrefix), 
				TextObject.QuickObj("looking for a weed to clear", labelSheet, -1, labelPrefix),
				TextObject.QuickObj("just dancin'", labelSheet, -1, labelPrefix), 
				TextObject.QuickObj("thinking about clouds", labelSheet, -1, labelPrefix), 
				TextObject.QuickObj("there are no seeds to plant...", labelSheet, -1, labelPrefix),
				TextObject.QuickObj("looking for some ground to dig", labelSheet, -1, labelPrefix),
				TextObject.QuickObj("looking for a plant to water", labelSheet, -1, labelPrefix),
				TextObject.QuickObj("smashing a rock", labelSheet, -1, labelPrefix),
				TextObject.QuickObj("planting something", labelSheet, -1, labelPrefix),
				TextObject.QuickObj("removing a weed", labelSheet, -1, labelPrefix),
				TextObject.QuickObj("harvesting a plant", labelSheet, -1, labelPrefix),
			};
		}

		public static TextObject[] GetWorkComment(OobletStats ooblet, OobletJob job) {
			bool coopHasSeeds = false;
			OobletJobType jobType = OobletJobType.none;
			List<OobletJobType> possibleJobs = new List<OobletJobType> ();

			// With no ooblet or no coop, possibleJobs stays empty and coopHasSeeds stays false, so
			// an idle ooblet gets only the six generic comments.
			if (ooblet != null && ooblet.MyCoop () != null) {
				coopHasSeeds = ooblet.MyCoop ().HasSeeds ();
				possibleJobs = ooblet.MyCoop ().PossibleJobs ();
			}
			if (!IsNull (job)) {
				jobType = job.jobType;
			}
			return GetWorkComment (jobType, possibleJobs, coopHasSeeds);
		}

		/// <summary>
		/// For an idle job (none or wander), the result is the six generic lines at indices 0 to 5
		/// plus optional extras. For example, a coop that lists plant and till but has no seeds
		/// gets 0–5, 6 and 7, which is eight comments. Smash, plant, weed and harvest each return
		/// one fixed comment.
		/// </summary>
		public static TextObject[] GetWorkComment(OobletJobType job, List<OobletJobType> possibleJobs, bool coopHasSeeds) {
			switch (job) {
			case OobletJobType.none:
			case OobletJobType.wander:
				List<TextObject> comments = new List<TextObject> ();
				comments.Add (workCommentStrings [0]);
				comments.Add (workCommentStrings [1]);
				comments.Add (workCommentStrings [2]);
				comments.Add (workCommentStrings [3]);
				comments.Add (workCommentStrings [4]);
				comments.Add (workCommentStrings [5]);
				if (possibleJobs.Contains (OobletJobType.plant) && !coopHasSeeds) {
					comments.Add (workCommentStrings [6]);
				}
				if (possibleJobs.Contains (OobletJobType.till)) {
					comments.Add (workCommentStrings [7]);
				}
				if (possibleJobs.Contains (OobletJobType.water)) {
					comments.Add (workCommentStrings [8]);
				}
				return comments.ToArray ();
			case OobletJobType.smash:
				return new TextObject[]{ workCommentStrings [9] };
			case OobletJobType.plant:
				return new TextObject[]{ workCommentStrings [10] };
			case OobletJobType.weed:
				return new TextObject[]{ workCommentStrings [11] };
			case OobletJobType.harvest:
				return new TextObject[]{ workCommentStrings [12] };
			// Any other job type, till and water included, returns a single entry built from an
			// empty string on the UI_Misc sheet.
			default:
				return new TextObject[]{ TextObject.QuickObj ("", "UI_Misc", 20) };
			}
		}

		internal OobletsTime workEndMin;
		public OobletsTime journeyEndMin;

		public OobletJobState jobState;
	}

	public enum OobletJobState {
		choose, chosen, moving, at, doing, done, cancel
	}

	public PlayerOoblet() : base() {}

	/// <summary>
	/// Defaults to -1, and both stats-taking constructors set it to -1 again.
	/// </summary>
	public int slot = -1;

	public PlayerOoblet (OobletStats s) {
		slot = -1;
		this.stats = s;
	}
	public PlayerOoblet (FollowBaby fb, OobletStats s) {
		slot = -1;
		this.stats = s;
		this.followBaby = fb;
	}
}
#endregion

namespace Stats
{
	/// <summary>
	/// What the player did, as counted by Statistics. Stored by number in saves and data, so new values go at the end.
	/// </summary>
	public enum ActionType
	{
		moneyEarned,
		sellItem_specific,
		plantedSeed_specific,
		harvestCrop_specific,
		craftItem_specific,
		friendshipPointsEarned_specific,
		forageableCollected_specific,
		talkedToNPC_specific,
		winBattle,
		earnedBadge,
		earnedAnyBadge,
		scanOoblet,
		tinstleTaskCompleted,
		buyClothing,
		buyFurniture,
		buyFromDubble,
		buyFromMeed,
		buyFromClubhouse,
		buyFromOobnet,
		changeClothing,
		collectUncommonSeed,
		collectGleamySeed,
		assembleARecipe,
		cleanedUpTrash,
		tileWeeded,
		reconstitootedACan,
		buildOobCoop,
		snowOccured,
	}
}

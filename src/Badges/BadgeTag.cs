namespace Badges
{
	/// <summary>
	/// The badges. Stored by number (the day summary keeps a badge in LoggedAction.details), so new values go at the
	/// end.
	/// </summary>
	public enum BadgeTag
	{
		gummyEarner,
		seller,
		planter,
		harvester,
		crafter,
		friendMaker,
		forager,
		danceChampion,
		researcher,
		townHelper,
		oobnetShopper,
		recycler,
	}
}

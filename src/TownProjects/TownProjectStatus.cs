namespace TownProjects
{
	/// <summary>
	/// Where a town task stands, in order: callers compare with &gt;= (begun means active or later).
	/// </summary>
	public enum TownProjectStatus
	{
		not_yet_available,
		hidden,
		available,
		active,
		activeSeen,
		acquired,
		constructionStarted,
		doneTimer,
		done,
		custom,
	}
}

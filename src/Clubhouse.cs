/// <summary>
/// The clubhouses; indexes the clubhouse arrays (TextLibrary's colours, UI_ClubhouseChooser2's NPCs), none first.
/// </summary>
public enum Clubhouse
{
	none,
	mossprouts,
	frunbuns,
	peaksnubs,
	mimpins,
}

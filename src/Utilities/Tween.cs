namespace Utilities
{
	/// <summary>
	/// The tween helpers' home, imported with `using static Utilities.Tween`; it declares no members.
	/// </summary>
	public static class Tween
	{
	}
}

namespace Utilities
{
	/// <summary>
	/// The tween helpers' home, imported with `using static Utilities.Tween`; nothing in it is used yet.
	/// </summary>
	public static class Tween
	{
	}
}

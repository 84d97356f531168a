/// <summary>
/// What this build is: the platform family it runs on and its version number (major, minor, patch).
/// </summary>
public static class BuildProperties
{
	public static readonly bool pc = true;
	public static readonly bool console = !pc;
	public static readonly int[] version = new int[] { 1, 0, 0 };
}

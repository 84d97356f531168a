using System.Reflection;

/// <summary>Group 7's tests: as group 6's, the program's start on the project's own views and data.</summary>
public abstract class G7Test : G6Test
{
	/// <summary>A job whose start is internal to the game (nothing in it calls it yet).</summary>
	protected static void Call(object target, string method, params object[] args) =>
		target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
}

using System;
using System.Reflection;
using UnityEngine;

/// <summary>Group 7's tests: as group 6's, the program's start on the project's own views and data.</summary>
public abstract class G7Test : CleanLogTest
{
	/// <summary>A job whose start is internal to the game (nothing in it calls it yet).</summary>
	protected static void Call(object target, string method, params object[] args) =>
		target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);

	/// <summary>An object of the scene, its fields set as the scene holds them before it wakes.</summary>
	protected static T SceneObject<T>(Action<T> fill) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		fill(c);
		go.SetActive(true);
		return c;
	}

	protected static Transform Child(Component parent, string name)
	{
		Transform t = new GameObject(name).transform;
		t.SetParent(parent.transform, false);
		return t;
	}
}

using System;
using System.Reflection;
using UnityEngine;

/// <summary>As CleanLogTest, the program's start on the project's own views and data; scene objects made as the scene
/// holds them.</summary>
public abstract class SceneObjectTest : CleanLogTest
{
	/// <summary>A method of the target, public or not, called by its name.</summary>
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

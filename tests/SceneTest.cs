using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene at time zero; the engine's state is static.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
	}

	protected static T Add<T>(string name = "go") where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	protected static void Frames(int count, float deltaTime = 0.1f)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.RunFrame(deltaTime);
		}
	}

	/// <summary>Sets a serialized private field, as the Inspector does.</summary>
	protected static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}

using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh run of the game: a new engine state, its own persistentDataPath, the game's singletons empty.
public abstract class EngineTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Engine.Reset(DataPath);
		ForgetSingletons();
	}

	// what a restart of the app does to the game's static instances
	protected static void ForgetSingletons()
	{
		foreach (Type t in typeof(SecurePlayerPrefs).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && f.FieldType == t) f.SetValue(null, null);
	}

	public void Dispose()
	{
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Muneris;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, with a save folder of its own and no state left
/// over from another test.
/// </summary>
public abstract class GameTest
{
	protected GameTest ()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		Start ();
	}

	/// <summary>
	/// The game's static fields as they are before any scene runs.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> initialStatics = new Dictionary<FieldInfo, object> ();

	static GameTest ()
	{
		foreach (Type type in typeof(DataCenter).Assembly.GetTypes ())
			foreach (FieldInfo field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly && !type.IsGenericTypeDefinition)
					initialStatics.Add (field, field.GetValue (null));
	}

	/// <summary>
	/// Starts the game again, keeping what was saved.
	/// </summary>
	protected static void Start ()
	{
		foreach (KeyValuePair<FieldInfo, object> field in initialStatics)
			field.Key.SetValue (null, field.Value);
		Service.Reset ();
		Scene.Build ();
		Engine.Load ();
		Engine.Frame (Engine.FrameTime);
	}

	protected static void Send (string line)
	{
		Assert.Equal (string.Empty, Program.Execute (line));
	}

	protected static T Get<T> (string path)
	{
		return Program.Find (path).GetComponent<T> ();
	}

	protected static string Text (string path)
	{
		return Get<UILabel> (path).text;
	}

	protected static string SpriteName (string path)
	{
		return Get<UISprite> (path).spriteName;
	}

	protected static double Amount (string currencyID)
	{
		return DataCenter.Instance.RCurrencyList [currencyID];
	}

	protected static List<string> Played
	{
		get { return Get<AudioSource> ("Sound/SFX").Played; }
	}

	protected static bool Shown (string path)
	{
		return Program.Find (path).activeInHierarchy;
	}
}

/*
 * Gives every test a fresh static game state and its own prefs file, which is deleted when the
 * test object is disposed.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Each test starts from a new static world: no objects, new player prefs, cleared level flags.
public abstract class World : IDisposable
{
	/// <summary>
	/// A unique temp path per test instance, so tests never share saved prefs.
	/// </summary>
	protected readonly string prefs = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid () + ".json");

	protected World ()
	{
		Host.Reset (prefs);
		UserPrefs.Load ();
		// Resets every public static bool or int on Variables to its default value, false or 0.
		foreach (FieldInfo f in typeof(Variables).GetFields (BindingFlags.Public | BindingFlags.Static))
			if (f.FieldType == typeof(bool) || f.FieldType == typeof(int))
				f.SetValue (null, Activator.CreateInstance (f.FieldType));
		Variables.currentModeType = Variables.ModeType.CAREERMODE;
		PreviewingLevels.isPreviewRunning = false;
		Billing.BillingService.answersPaid = false;
		// Reflection is used because loggedIn is a non-public static field.
		typeof(Twitter.TwitterService).GetField ("loggedIn", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, false);
		Scenes.Register ();
	}

	protected static string Screen () => Host.ScreenText ();

	protected static bool Shown (string tag) => GameObject.FindWithTag (tag) != null;

	/// <summary>
	/// Fails if no button of that name takes the click, then lets 1.2 s of game time pass before
	/// the caller checks results.
	/// </summary>
	protected static void Click (string name)
	{
		Assert.True (Host.Click (name), "no button " + name);
		Host.Wait (1.2f);
	}

	protected static void NoErrors () => Assert.DoesNotContain (Host.Log, l => l.StartsWith ("ERROR"));

	public void Dispose ()
	{
		File.Delete (prefs);
	}
}

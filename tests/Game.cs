using System.IO;
using UnityEngine;

/// <summary>Starts the example's scenes for a test, as a player would reach them.</summary>
static class Game
{
	public static string NewDir() { return Path.Combine(Path.GetTempPath(), "cart-runner-" + System.Guid.NewGuid()); }

	/// <summary>Registers the example's scenes over dir, loads "Logos" and runs until "Main UI".</summary>
	public static string Start(string dir = null)
	{
		dir = dir ?? NewDir();
		Scenes.Register(dir);
		Host.LoadScene("Logos");
		Run("frames 130");
		return dir;
	}

	/// <summary>The first run: open the dresser and come back, which frees the gated buttons.</summary>
	public static void PastFirstRun()
	{
		Run("click Main Menu/Customize Button");
		Run("click Customization/Canvas/Done");
		Run("frames 10");
	}

	public static string Run(string command) { return Program.Run(command); }

	public static bool Shown(string path) { return GameObject.Find(path) != null; }
}

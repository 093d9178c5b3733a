using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the player's scenes and commands, on a fresh prefs file, and keeps what it prints.
/// </summary>
public abstract class PlayerTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly CultureInfo culture = CultureInfo.CurrentUICulture;
	protected readonly string prefs = Path.GetTempFileName();
	protected StringWriter output = new StringWriter();
	protected Player player;

	protected PlayerTest()
	{
		Console.SetOut(output);
		CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
	}

	/// <summary>A new launch on the same prefs; the first one starts the tutorial stage.</summary>
	protected void Launch(int seed = 1)
	{
		output.GetStringBuilder().Clear();
		player = new Player(prefs);
		UnityEngine.Random.InitState(seed);
	}

	/// <summary>Launches past the tutorial into the start menu.</summary>
	protected void LaunchToMenu()
	{
		PlayerPrefs.UseFile(prefs);
		PlayerPrefs.SetInt("TUTORIAL", 1);
		Launch();
		Run("wait 3");
	}

	protected void StartEndless()
	{
		LaunchToMenu();
		Run("tap GameManager.GameModeSet 0", "tap GameManager.GameStart", "wait 3");
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			player.Run(command);
	}

	protected string Printed()
	{
		return output.ToString();
	}

	protected static GameManager Game { get { return Player.Find<GameManager>(); } }

	protected static UIManager UI { get { return Player.Find<UIManager>(); } }

	/// <summary>The board rows of the show command.</summary>
	protected static string[] Board()
	{
		string[] lines = Player.Show().Split('\n');
		return lines[3..13];
	}

	/// <summary>Fills cells with placed cubes of shape 0, as earlier moves would have.</summary>
	protected static void Fill(params int[] cells)
	{
		foreach (int cell in cells)
			Game._gridControl[cell].MakeCube(0);
		Game.GridNumSet();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		CultureInfo.CurrentUICulture = culture;
		File.Delete(prefs);
	}
}

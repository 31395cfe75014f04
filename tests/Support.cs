/*
 * Hosts one run of the program per test: points saved data at a fresh temp folder, resets static
 * state that outlives a run, captures console output, and feeds text commands to a CommandRunner.
 * Parallel tests are off because the console writer and the static fields are shared across the
 * whole process.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "soccer-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	public CommandRunner host;

	public Game()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
		// Statics keep their values between Game instances, so each one resets them here.
		Global.matchInfo = null;
		Global.championship = null;
		Global.hasAcceptedMultiplayer = false;
		Global.isBetAccepted = false;
		Global.myBetValue = 0;
		Global.opponentBetValue = 0;
		AchievementsController.isUnlocking = false;
		foreach (Achievement[] group in new[] { AchievementsController.penalty, AchievementsController.challenge, AchievementsController.other })
		{
			foreach (Achievement achievement in group)
				achievement.IsUnlocked = false;
		}
		Console.SetOut(log);
		host = new CommandRunner();
	}

	public void Restart()
	{
		// A new host reuses the same folder and statics, so saved data carries over.
		host = new CommandRunner();
	}

	public static bool Active(string path)
	{
		return Engine.FindPath(path).activeInHierarchy;
	}

	public string Log
	{
		get { return log.ToString(); }
	}

	public string Run(params string[] lines)
	{
		// Only the output written after this offset is returned; Log keeps the whole run.
		int start = log.GetStringBuilder().Length;
		foreach (string line in lines)
			host.Run(line);
		return log.ToString().Substring(start);
	}

	public void Dispose()
	{
		// Restores the console and deletes the data folder.
		Console.SetOut(console);
		if (Directory.Exists(dir))
			Directory.Delete(dir, true);
	}
}

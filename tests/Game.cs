using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as example/ does, from a fresh save or the one kept, and drives it with the host's commands.
public abstract class Game
{
	protected readonly StringWriter output = new StringWriter();

	protected Game()
	{
		Console.SetOut(output);
	}

	protected void Start(bool fresh = false)
	{
		if (fresh)
			PlayerPrefs.DeleteAll();
		Program.Start();
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Do(command);
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}
}

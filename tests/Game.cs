using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as example/ does, from a fresh save or the one kept, and drives it with the host's commands.
public abstract class Game
{
	readonly StringWriter output = new StringWriter();

	protected Game()
	{
		// Console is shared by the whole process, so each test's Output holds only its own lines
		// only while tests run one at a time.
		Console.SetOut(output);
	}

	protected string Output
	{
		get { return output.ToString(); }
	}

	protected void ClearOutput()
	{
		output.GetStringBuilder().Clear();
	}

	protected void Start(bool fresh = false)
	{
		// Without fresh, the saved PlayerPrefs carry over into the new start.
		if (fresh)
			PlayerPrefs.DeleteAll();
		Program.Start();
	}

	protected void StartAtMenu()
	{
		Start(fresh: true);
		Do("click ButtonSkipDemo");
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Do(command);
	}

	// The last active object whose path ends with this name or path, as the host's click finds a button.
	protected static GameObject Find(string path)
	{
		// The "/" before both sides keeps matches on whole names: "ButtonChar" does not match
		// "XButtonChar". Gives null when nothing matches.
		return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).LastOrDefault(g => ("/" + Program.Path(g.transform)).EndsWith("/" + path));
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static Platform[] PlatformsAhead()
	{
		float chickX = Object.FindObjectsOfType<Chick>()[0].transform.position.x;
		return Object.FindObjectsOfType<Platform>().Where(p => p.transform.position.x > chickX && p.transform.position.x < 10).ToArray();
	}

	// Waits for the platforms to slide in, then holds just long enough for a jump that clears them all.
	protected void JumpOver()
	{
		Do("wait 1");
		Platform[] platforms = PlatformsAhead();
		Chick probe = new GameObject("Probe").AddComponent<Chick>();
		// Tries powers 6 to 35 for the first that lands past the farthest platform with no path
		// point touching one; First throws if none qualifies.
		int power = Enumerable.Range(6, 30).First(p => Chick.GetLandingPosition(p) > platforms.Max(x => x.transform.position.x)
			&& Chick.GetPositions(p).Cast<Vector2>().All(position => {
				probe.transform.position = position;
				return !platforms.Any(platform => platform.Collide(probe));
			}));
		Object.DestroyImmediate(probe.gameObject);
		// Holds for power - 5 frames, for example power 8 gives 3 frames; InvariantCulture keeps a
		// '.' in the number.
		Do("hold " + ((power - 5) * Time.deltaTime).ToString(CultureInfo.InvariantCulture), "wait 1.5");
	}

	// The billing stand-in holds the item only for this one click of ButtonRestore.
	protected void RestoreWithBalance(string itemId)
	{
		StoreInventory.balances[itemId] = 1;
		try
		{
			Do("click ButtonRestore");
		}
		finally
		{
			// Clearing in finally keeps the balance from reaching later clicks or tests, even when
			// the click throws.
			StoreInventory.balances.Clear();
		}
	}

	protected void FallShort()
	{
		// A 0.02 s hold is too short to land on a platform, so the round ends.
		Do("wait 1", "hold 0.02", "wait 2");
	}
}

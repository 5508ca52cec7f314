using System.IO;
using UnityEngine;
using Xunit;

// Engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene of the example from a clean engine and plays input lines through it.
public static class Play {
	static StringWriter output;

	public static void Start (string scene) {
		Engine.Reset();
		Scenes.Register();
		output = new StringWriter();
		Engine.Out = output;
		Engine.Load(scene);
	}

	// Plays the lines and returns what they printed; a script's exception fails the test.
	public static string Run (params string[] lines) {
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines) {
			Engine.Run(line);
		}
		string printed = output.ToString().Substring(from);
		Assert.DoesNotContain("Exception:", printed);
		return printed;
	}

	public static string Printed () {
		return output.ToString();
	}

	// The object stands within 0.05 of where it is expected.
	public static void Near (Vector3 expected, string name) {
		Vector3 at = Find(name).transform.position;
		Assert.True((at - expected).magnitude < 0.05f, name + " is at " + at + ", not " + expected);
	}

	// A click on a spell page's exit button, which also closes a tutorial picture.
	public const string Close = "at=300,930 Mouse0";

	// Octave walks ahead for the frames into a notesheet, then leaves the spell page it opens.
	public static void Notesheet (int frames) {
		Run("Vertical=1 *" + frames, Close, "");
	}

	// Octave stands at x, z on the ground.
	public static void Stand (float x, float z) {
		Find("Octave").transform.position = new Vector3(x, 1, z);
	}

	// The melee enemy every level has.
	public static Enemy1 Fat () {
		return Get<Enemy1>("EnemyFat");
	}

	public static int Count (string text, string pattern) {
		return System.Text.RegularExpressions.Regex.Matches(text, pattern).Count;
	}

	public static GameObject Find (string name) {
		return GameObject.Find(name);
	}

	public static T Get<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}
}

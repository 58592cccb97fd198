using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// dotnet run --project example -- [--seed N] SCENE < script.txt
// One frame per line: the keys, buttons and axis=value pairs held; "*N" at the end repeats it N times;
// an empty line is a frame with nothing held; "show" prints the state; "load NAME" loads a level; a line starting with "#" is a comment.
System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
// Index of the scene argument: 2 when --seed N comes first, else 0. With no scene given, the title
// screen starts.
int a = 0;
if (args.Length > 1 && args[0] == "--seed")
{
	// Setting the seed replaces the generator, so the same N gives the same draws on every run.
	UnityEngine.Random.seed = int.Parse(args[1]);
	a = 2;
}
Scenes.Install();
Host.Start(args.Length > a ? args[a] : "TitleScreen");
string line;
while (!Host.Quit && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (line.StartsWith("#"))
		continue;
	if (words.Length == 1 && words[0] == "show")
	{
		Show();
		continue;
	}
	if (words.Length == 2 && words[0] == "load")
	{
		Application.LoadLevel(words[1]);
		// The load line still runs one frame with nothing held. Any *N on that line is dropped
		// with its words.
		words = new string[0];
	}
	int n = 1;
	if (words.Length > 0 && words[^1].StartsWith("*"))
	{
		// A count that is not a number makes int.Parse throw, which ends the run.
		n = int.Parse(words[^1].Substring(1));
		words = words[..^1];
	}
	Host.Hold(words);
	Host.Frame(n);
}
if (Host.Quit)
	Console.WriteLine("Application.Quit");

static void Show()
{
	Console.WriteLine("== " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s");
	foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t.text != ""))
		Console.WriteLine("  text " + Path(t.transform) + " " + t.transform.position + ": " + t.text);
	foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != "" && t.enabled && Shown(t.transform)))
		Console.WriteLine("  ui " + Path(t.transform) + ": " + t.text);
	if (Host.Labels.Any(l => l != ""))
		Console.WriteLine("  labels " + string.Join(" | ", Host.Labels.Where(l => l != "")));
	// isPlaying is false without a clip, so s.clip is never null here.
	foreach (var s in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).GroupBy(s => s.clip.name))
		Console.WriteLine("  sound " + s.Key + (s.Count() > 1 ? " x" + s.Count() : ""));
	foreach (Rigidbody b in UnityEngine.Object.FindObjectsOfType<Rigidbody>())
		Console.WriteLine("  body " + b.name + " " + b.transform.position);
}

// Slash path from the root down, e.g. Parent/Child.
static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

// a UI text shows while no canvas above it is switched off
static bool Shown(Transform t) => t == null || ((t.GetComponent<Canvas>() == null || t.GetComponent<Canvas>().enabled) && Shown(t.parent));

using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using com.unity3d.player;
using Xunit;

// The engine stand-in is one static world, as Unity's is: tests take turns with it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host {
	/// <summary>
	/// Runs the action and gives what it printed.
	/// </summary>
	public static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// The calls that reached the Android side while the action ran, as "Method(args);...".
	/// </summary>
	public static string Java(Action action) {
		return string.Join(";", Regex.Matches(Output(action), @"java: \w+\.(.*)").Select(m => m.Groups[1].Value));
	}

	/// <summary>
	/// A message from the Android side to FacadeListener.
	/// </summary>
	public static void Send(string method, string data) {
		UnityPlayer.UnitySendMessage("FacadeListener", method, data);
	}
}

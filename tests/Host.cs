using System;
using System.IO;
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
}

// What the test classes share: typed commands run through the host, with what they print and show.
using System;
using System.IO;
using Host;
using Xunit;

public static class TestHelpers
{
	/// <summary>What the stand-ins print while the action runs.</summary>
	public static string Out(Action action)
	{
		StringWriter w = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(w);
		try { action(); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}

	/// <summary>Runs the commands; returns what they printed and showed.</summary>
	public static string Do(GameHost host, params string[] commands) { return Out(() => { foreach (string c in commands) Console.Write(host.Run(c)); }); }

	/// <summary>Runs the commands, then shows the screen.</summary>
	public static string Show(GameHost host, params string[] commands)
	{
		foreach (string command in commands) host.Run(command);
		return host.Run("show");
	}

	public static void Has(string shown, params string[] parts) { foreach (string part in parts) Assert.Contains(part, shown); }

	public static void Lacks(string shown, params string[] parts) { foreach (string part in parts) Assert.DoesNotContain(part, shown); }
}

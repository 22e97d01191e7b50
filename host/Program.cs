// Entry point: dotnet run --project host -- [--prefs FILE] [--seed N] [SCENE]; commands on standard input.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string prefs = null, scene = "Title";
			int seed = 0;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--prefs") prefs = args[++i];
				else if (args[i] == "--seed") seed = int.Parse(args[++i]);
				else scene = args[i];
			}
			GameHost host = new GameHost(scene, prefs, seed);
			string line;
			while (!host.Quit && (line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				// A mistyped command (no such object, a missing number) is reported and the session goes on.
				try { Console.Write(host.Run(line)); }
				catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			}
			host.End();
			return 0;
		}
	}
}

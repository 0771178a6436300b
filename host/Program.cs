// The program's start: does the engine's part for the game's scripts. It opens scene 0 and reads
// one command a line from standard input (see Session), running frames between them.
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = Environment.GetEnvironmentVariable("GAME_DATA");
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--data") data = args[i + 1];
			var session = new Session(data ?? Path.Combine(Directory.GetCurrentDirectory(), "gamedata", "save"), Console.Out);
			session.Start();
			string line;
			while (!session.Ended && (line = Console.ReadLine()) != null)
				session.Execute(line);
			return 0;
		}
	}
}

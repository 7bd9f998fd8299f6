/*
 * Parses the flags into a seed, a save folder and package names, sets the game up, then answers
 * each stdin line with any new exceptions followed by the state line.
 */
using System;
using System.Collections.Generic;
using System.IO;

// The console game: `--seed N --save DIR --package NAME` (repeatable), then one command a line on stdin.
public static class Program
{
	public static int Main(string[] args)
	{
		int seed = new Random().Next();
		string save = Path.Combine(AppContext.BaseDirectory, "save");
		List<string> packages = new List<string>();
		for (int i = 0; i < args.Length; i++)
		{
			string value = i + 1 < args.Length ? args[i + 1] : null;
			// A flag without a value, a seed that is not an integer, or any other word prints the
			// usage line and exits with 2.
			if (args[i] == "--seed" && value != null && int.TryParse(value, out seed)) i++;
			else if (args[i] == "--save" && value != null) { save = value; i++; }
			else if (args[i] == "--package" && value != null) { packages.Add(value); i++; }
			else
			{
				Console.Error.WriteLine("usage: Host [--seed N] [--save DIR] [--package NAME]...");
				return 2;
			}
		}
		Directory.CreateDirectory(save);
		Console.WriteLine("seed {0}, save {1}, packages [{2}]", seed, save, string.Join(",", packages));
		GameHost.Setup(seed, save, packages.ToArray());
		Console.Write(GameHost.Errors());
		Console.WriteLine(GameHost.Describe());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			string state = GameHost.Execute(line);
			Console.Write(GameHost.Errors());
			Console.WriteLine(state);
			// Quit ends the loop after its reply, and end of input ends it too.
			if (line.Trim().ToLowerInvariant() == "quit") break;
		}
		return 0;
	}
}

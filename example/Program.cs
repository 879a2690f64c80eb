// The start: dotnet run --project example [PREFS-FILE], then commands on standard input.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		EnginePlayer player = new EnginePlayer(args.Length > 0 ? args[0] : "playerprefs.txt");
		string line;
		while (!player.Done && (line = Console.ReadLine()) != null)
		{
			Console.Write(player.Do(line));
		}
	}
}

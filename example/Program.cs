// The host's part, as Unity's player does it for one player: registers the scenes, opens the first one
// (Login, or the scene named on the command line), runs the engine loop in real time and reads the player's
// typed commands from standard input, one a line, until `quit` or the end of the input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.RegisterScenes();
		Engine.RealTime = true;
		Engine.LoadScene(args.Length > 0 ? args[0] : "Login");
		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		float waitUntil = 0;
		while (true)
		{
			Engine.Frame();
			if (Time.time < waitUntil) continue;
			if (lines.TryTake(out string line))
			{
				string[] w = line.Trim().Split(' ', 2);
				if (w[0] == "quit") break;
				if (w[0] == "wait") { waitUntil = Time.time + float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture); continue; }
				Console.Write(Host.Execute(line));
				Console.Out.Flush();
			}
			else if (lines.IsCompleted) break;
		}
		return 0;
	}
}

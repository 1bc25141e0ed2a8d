// Stand-in for the game's servers (Photon and the game web server): starts each one on 127.0.0.1
// from the settings and keeps running until killed.
using System;
using System.Threading;

public static class Program
{
	public static void Main(string[] args)
	{
		string web = Environment.GetEnvironmentVariable("GAME_WEB_URL");
		if (string.IsNullOrEmpty(web))
		{
			web = "http://127.0.0.1:8080";
		}
		WebServer.Start(web);
		Console.WriteLine("web stand-in on " + web);

		// Photon relay
		PhotonRelay.StartFromSettings();

		Thread.Sleep(Timeout.Infinite);
	}
}

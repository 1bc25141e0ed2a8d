// The tests' stage: the stand-in servers in this process on test ports, the engine reset between tests, the
// scenes the example registers, and other players as example processes fed typed commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	public static readonly string Web, Photon;
	static PhotonRelay relay;
	static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".txt");
	static GameTest()
	{
		var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		free.Start();
		Web = "http://127.0.0.1:" + ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		relay = PhotonRelay.Start("127.0.0.1", 0);
		Photon = "127.0.0.1:" + relay.Port;
		Environment.SetEnvironmentVariable("GAME_WEB_URL", Web);
		Environment.SetEnvironmentVariable("PHOTON_ADDRESS", Photon);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
		WebServer.Start(Web);
		Host.RegisterScenes();
	}

	readonly System.Collections.Generic.List<Peer> peers = new System.Collections.Generic.List<Peer>();

	protected GameTest()
	{
		Engine.Reset();
		Engine.RealTime = false;
		WebServer.Reset();
		relay.Stop();
		relay = PhotonRelay.Start("127.0.0.1", int.Parse(Photon.Split(':')[1]));
		File.Delete(Prefs);
		UnityEngine.Debug.Errors.Clear();
		bl_Login.dangnhap = true;
		thongbao_static.khongdu_coins = false;
		thongbao_static.duoi = false;
		bl_LoadingEffect.Loading = false;
		music_s.tat_nhac = 0;
	}

	public virtual void Dispose()
	{
		foreach (var p in peers) p.Dispose();
		Engine.Reset();
	}

	/// <summary>A typed command of this player, as the example runs it.</summary>
	protected static string Do(string command) => Host.Execute(command);

	/// <summary>This player logs in by name and the menu opens, in the lobby.</summary>
	protected static void Login(string name)
	{
		Engine.RealTime = true;
		Engine.LoadScene("Login");
		Do("type ten " + name);
		Do("press dangnhap");
		Assert.True(Until(() => Application.loadedLevelName == "menugame" && PhotonNetwork.insideLobby, 20));
	}

	/// <summary>Lets game time pass for this player.</summary>
	protected static void Wait(float seconds) => Engine.Run(seconds);

	/// <summary>Runs this player's frames until the condition holds (at most the given seconds).</summary>
	protected static bool Until(Func<bool> condition, float seconds = 10f) => Engine.RunUntil(condition, seconds);

	/// <summary>Another player: the example in its own process, started in a scene, fed typed commands.</summary>
	protected Peer StartPeer(string scene = null)
	{
		Engine.RealTime = true;
		var p = new Peer(scene);
		peers.Add(p);
		return p;
	}
}

public sealed class Peer : IDisposable
{
	readonly Process process;
	readonly StringBuilder output = new StringBuilder();

	public Peer(string scene)
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "example.dll");
		var info = new ProcessStartInfo("dotnet", "\"" + dll + "\"" + (scene != null ? " " + scene : ""))
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
		};
		info.Environment["PLAYERPREFS_FILE"] = Path.Combine(Path.GetTempPath(), "game-tests-peer-" + Guid.NewGuid() + ".txt");
		process = Process.Start(info);
		process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
		process.ErrorDataReceived += (s, e) => { };
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
	}

	/// <summary>Types a command line into the other player's program.</summary>
	public void Send(params string[] lines)
	{
		foreach (var l in lines) process.StandardInput.WriteLine(l);
		process.StandardInput.Flush();
	}

	public string Output { get { lock (output) return output.ToString(); } }

	/// <summary>Asks the other player's screen (show) until it holds the text, running this player's frames meanwhile.</summary>
	public bool Sees(string text, float seconds = 15f)
	{
		int from = Output.Length;
		for (float t = 0; t < seconds; t += 0.5f)
		{
			Send("show");
			if (Engine.RunUntil(() => Output.Length > from && Output.Substring(from).Contains(text), 0.5f)) return true;
			from = Output.Length;
		}
		return false;
	}

	public void Dispose()
	{
		try { Send("quit"); if (!process.WaitForExit(3000)) process.Kill(true); } catch (Exception) { }
	}
}

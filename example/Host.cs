// The typed commands of a player (show, type, press, send, click), as the screen and the mouse would carry them
// out, and the registry of the scenes the builders in Scenes/ make. Tests call Execute as the example does.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>Every static RegisterScenes() in this program registers its scene builders.</summary>
	public static void RegisterScenes()
	{
		foreach (var t in typeof(Host).Assembly.GetTypes().Where(t => t != typeof(Host)))
			t.GetMethod("RegisterScenes", BindingFlags.Static | BindingFlags.Public)?.Invoke(null, null);
	}

	/// <summary>Runs one typed command and returns what the player sees of it.</summary>
	public static string Execute(string line)
	{
		string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		try
		{
			switch (w[0])
			{
				case "show": return Show(w.Length > 1 ? Find(w[1]) : null);
				case "type":
					var input = Find(w[1]).GetComponent<InputField>();
					input.text = w.Length > 2 ? w[2] : "";
					input.onEndEdit.Invoke(input.text);
					return "";
				case "press":
					GameObject g = Find(w[1]);
					if (g.GetComponent<Toggle>() is Toggle tg) { if (tg.interactable) tg.isOn = !tg.isOn; }
					else g.GetComponent<Button>().Press();
					return "";
				case "send":
					GameObject s = Find(w[1]);
					string[] ma = w[2].Split(' ', 2);
					bool called = false;
					foreach (var mb in s.GetComponents<MonoBehaviour>())
					{
						var m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == ma[0]);
						if (m == null) continue;
						var ps = m.GetParameters();
						object[] args = ps.Length == 0 ? new object[0] : new[] { Convert.ChangeType(ma.Length > 1 ? ma[1] : "", ps[0].ParameterType, CultureInfo.InvariantCulture) };
						Engine.Call(mb, ma[0], args);
						called = true;
					}
					return called ? "" : "no " + ma[0] + " on " + w[1] + "\n";
				case "click":
					Engine.Click(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
					return "";
				case "wait":
					Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
					return "";
				default: return "unknown command: " + w[0] + "\n";
			}
		}
		catch (Exception)
		{
			return "cannot " + line + "\n";
		}
	}

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new NullReferenceException();

	/// <summary>The active objects (path, tag, position) with their texts, images (faded ones with their alpha), inputs,
	/// toggles and the sounds playing.</summary>
	public static string Show(GameObject under = null)
	{
		var sb = new StringBuilder();
		foreach (var g in Engine.AllObjects().Where(o => o.activeInHierarchy && (under == null || o == under || o.transform.IsChildOf(under.transform))))
		{
			sb.Append(Path(g));
			if (g.tag != "Untagged") sb.Append(" [" + g.tag + "]");
			sb.Append(" " + g.transform.position);
			foreach (var c in g.GetComponents<Component>())
				switch (c)
				{
					case Text t when t.enabled && t.text != "": sb.Append(" text=\"" + t.text.Replace("\n", "\\n") + "\"" + Alpha(t.color)); break;
					case TMPro.TextMeshPro t when t.enabled && t.text != "": sb.Append(" text=\"" + t.text.Replace("\n", "\\n") + "\""); break;
					case Image i when i.enabled:
						sb.Append(" image=" + (i.sprite != null ? i.sprite.name : "none") + Alpha(i.color));
						if (i.fillAmount < 1f) sb.Append(" fill=" + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
						break;
					case InputField f: sb.Append(" input=\"" + f.text + "\""); break;
					case Toggle tg: sb.Append(" toggle=" + (tg.isOn ? "on" : "off")); break;
					case Button b when b.interactable: sb.Append(" button"); break;
					case AudioSource a when a.isPlaying: sb.Append(" playing=" + a.clip.name); break;
					case InRoomChat chat when chat.messages.Count > 0: sb.Append(" chat=\"" + string.Join(" | ", chat.messages) + "\""); break;
				}
			sb.Append('\n');
		}
		return sb.ToString();
	}

	static string Alpha(Color c) => c.a < 1f ? " alpha=" + c.a.ToString("0.00", CultureInfo.InvariantCulture) : "";

	static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
}

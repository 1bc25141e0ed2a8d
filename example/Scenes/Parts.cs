// Two short scenes for the parts that no room or menu scene places. `gamekit`: the Gamekit3D commands (two lamps
// whose hiding sends their command to the receiver, a door and the main camera that turn on Open, the sky camera
// that follows the main one), the credits that scroll themselves, a tree's variations. `hieuung`: the small
// effect and helper components, each with the buttons a player presses.
using Gamekit3D;
using Gamekit3D.GameCommands;
using Gamekit3D.SkyboxVolume;
using Gamekit3D.WorldBuilding;
using UnityEngine;
using UnityEngine.UI;

public static class Parts
{
	public static void RegisterScenes()
	{
		Engine.RegisterScene("gamekit", 7, Gamekit);
		Engine.RegisterScene("hieuung", 8, Hieuung);
	}

	static void Gamekit()
	{
		// Open turns the door 90 degrees about z in one second, slowly at first (its curve), and the main camera
		// 90 degrees about y in two; Close has no handler.
		var nhan = Build.Obj("nhan", null, typeof(GameCommandReceiver)).GetComponent<GameCommandReceiver>();
		var cua = Build.Obj("cua", null, typeof(SimpleRotator)).GetComponent<SimpleRotator>();
		cua.accelCurve.keys.Insert(1, new Vector2(0.5f, 0.2f));
		Camera cam = Build.Camera();
		cam.transform.position = new Vector3(100, 0, 0);
		cam.fieldOfView = 40;
		var quay = cam.gameObject.AddComponent<SimpleRotator>();
		quay.axis = Vector3.up;
		quay.duration = 2;
		nhan.Register(GameCommandType.Open, cua);
		nhan.Register(GameCommandType.Open, quay);
		Build.Obj("SkyCam", null, typeof(Skybox3D));
		Transform ui = Build.Obj("UI", null, typeof(RectTransform)).transform;
		Den("den", GameCommandType.Open, nhan, ui);
		Den("den2", GameCommandType.Close, nhan, ui);

		GameObject credits = Build.Obj("credits", ui, typeof(RectTransform), typeof(ScrollRect), typeof(UIAutoscroll));
		var cuon = credits.GetComponent<UIAutoscroll>();
		cuon.scrollRect = credits.GetComponent<ScrollRect>();
		cuon.duration = 2;
		Build.Text("chu", credits.transform, "Gamekit3D");
		Build.Button("dong", credits.transform, credits, "SetActive", "false");
		Build.Button("xem", ui, credits, "SetActive", "true");
		credits.SetActive(false);
		Build.Obj("cay", null, typeof(Variations));
	}

	// A lamp (a renderer) that sends its command when it is no longer seen, and the buttons that hide and show it.
	static void Den(string name, GameCommandType type, GameCommandReceiver nhan, Transform ui)
	{
		GameObject den = Build.Obj(name, null, typeof(MeshRenderer), typeof(SendOnBecameInvisible));
		var gui = den.GetComponent<SendOnBecameInvisible>();
		gui.interactionType = type;
		gui.interactiveObject = nhan.gameObject;
		Build.Button("tat_" + name, ui, den, "SetActive", "false");
		Build.Button("bat_" + name, ui, den, "SetActive", "true");
	}

	static void Hieuung()
	{
		Transform cv = Build.Obj("Canvas", null, typeof(RectTransform), typeof(CanvasScaler), typeof(autocanvas)).transform;
		Build.Button("doc", cv, cv.GetComponent<autocanvas>(), "up_dow");
		Build.Button("ngang", cv, cv.GetComponent<autocanvas>(), "left_right");
		// A piece that burns (its other effects go off) and a coal with the burning effect only.
		var lua = Build.Image("lua", cv).gameObject.AddComponent<click_burn>();
		lua.jelly = lua.gameObject.AddComponent<_2dxFX_Jelly>();
		lua.lt = lua.gameObject.AddComponent<_2dxFX_Lightning>();
		var than = Build.Image("than", cv).gameObject.AddComponent<click_burn>();
		foreach (var b in new[] { lua, than })
		{
			b.burn = b.gameObject.AddComponent<_2dxFX_BurningFX>();
			b.burn.enabled = false;
			Build.Button("dot", b.transform, b, "bat_burn");
			Build.Button("tat", b.transform, b, "tat_burn");
		}
		var hop = Build.Obj("hop", null, typeof(CubeLerp), typeof(close_lerp)).GetComponent<close_lerp>();
		Build.Button("dung", cv, hop, "dong_lerp");
		Build.Button("chay", cv, hop, "mo_lerp");
		var top = Build.Obj("top", cv, typeof(RectTransform), typeof(top_sang_toi)).GetComponent<top_sang_toi>();
		top.light = Build.Obj("den");
		Build.Button("toi", top.transform, top, "TurnLightOff");
		Build.Button("sang", top.transform, top, "sang_c");
		Build.Image("vong", cv).gameObject.AddComponent<rotaioncode>();
		Build.Obj("quat", null, typeof(rotian));
		Build.Obj("nhac", null, typeof(DDOL));
		Build.Text("vi", cv, "Coins").gameObject.AddComponent<getcoinhometaget>();
	}
}

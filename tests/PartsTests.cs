// The parts no room or menu scene places, through the `gamekit` scene (the Gamekit3D commands, rotator, credits,
// sky camera, variations) and the `hieuung` scene (the small effect and helper components).
using Gamekit3D.GameCommands;
using Gamekit3D.WorldBuilding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest
{
	/// <summary>
	/// Find returns null for a missing name, which makes T throw; Door reads the z angle of cua and
	/// Cam reads the y angle of the main camera.
	/// </summary>
	static Transform T(string name) => GameObject.Find(name).transform;
	static float Door => T("cua").localEulerAngles.z;
	static float Cam => T("Main Camera").localEulerAngles.y;

	[Fact]
	public void HidingALampSendsItsCommandToEveryHandlerOfItsType()
	{
		Engine.LoadScene("gamekit");
		Wait(0.1f);
		Assert.Equal(0f, Door);
		Do("press UI/tat_den");
		// Pressing tat_den hides den. After 2.1 s both the door and the camera have turned to 90,
		// so one command reaches two handlers.
		Assert.DoesNotContain("\nden ", Do("show"));
		Wait(2.1f);
		Assert.Equal(90f, Door, 2);
		Assert.Equal(90f, Cam, 2);
	}

	[Fact]
	public void TheDoorTurnsAboutItsAxisAlongItsCurveAndEndsOnItsEnd()
	{
		Engine.LoadScene("gamekit");
		Do("press UI/tat_den");
		Wait(0.5f);
		// The door turns along a curve, not at a steady rate: 18 at 0.5 s, 61 at 0.8 s and exactly
		// 90 at 1.1 s. Its x and y angles stay 0, so it turns only about z.
		Assert.Equal(18f, Door, 0);
		Assert.Equal(0f, T("cua").localEulerAngles.x + T("cua").localEulerAngles.y, 2);
		Wait(0.3f);
		Assert.Equal(61f, Door, 0);
		Wait(0.3f);
		Assert.Equal(90f, Door, 2);
	}

	[Fact]
	public void CreditsScrollDownAndBackTheSkyFollowsTheCameraAndATreeListsItselfFirst()
	{
		Engine.LoadScene("gamekit");
		Do("press UI/xem");
		var sr = GameObject.Find("UI/credits").GetComponent<ScrollRect>();
		Wait(1f);
		// The credits scroll from the top to the bottom and back, reading 0.49 at 1 s, 0 at 2 s
		// and 0.51 at 3 s. Closing and reopening starts them again at 0.99.
		Assert.Equal(0.49f, sr.verticalNormalizedPosition, 2);
		Wait(1f);
		Assert.Equal(0f, sr.verticalNormalizedPosition, 1);
		Wait(1f);
		Assert.Equal(0.51f, sr.verticalNormalizedPosition, 2);
		Do("press UI/credits/dong");
		Do("press UI/xem");
		Assert.Equal(0.99f, sr.verticalNormalizedPosition, 2);

		Do("press UI/tat_den");
		Wait(1f);
		Camera sky = GameObject.Find("SkyCam").GetComponent<Camera>();
		// After 1 s the camera is at 45. SkyCam copies its rotation, sits at local (1,0,0) with a
		// field of view of 40, and the main camera clears only depth.
		Assert.Equal(45f, Cam, 0);
		Assert.True(T("SkyCam").rotation == T("Main Camera").rotation);
		Assert.Equal(new Vector3(1, 0, 0), T("SkyCam").localPosition);
		Assert.Equal(40f, sky.fieldOfView);
		Assert.Equal(CameraClearFlags.Depth, Camera.main.clearFlags);

		GameObject cay = GameObject.Find("cay");
		Assert.Same(cay, cay.GetComponent<Variations>().gameObjects[0]);
	}

	[Fact]
	public void EachSpinnerTurnsAndEachButtonSwitchesItsPartAndTheKeptObjectOutlivesTheScene()
	{
		Engine.LoadScene("hieuung");
		Wait(1f);
		Assert.Equal(220f, T("quat").eulerAngles.z, 0);
		// Either reading is accepted, since the test does not fix which way vong turns.
		Assert.Contains(Mathf.RoundToInt(T("Canvas/vong").eulerAngles.z), new[] { 20, 340 });
		var scaler = GameObject.Find("Canvas").GetComponent<CanvasScaler>();
		Do("press Canvas/doc");
		// doc sets the reference resolution to 1024×1200, and ngang sets it back to 1024×600.
		Assert.Equal(new Vector2(1024, 1200), scaler.referenceResolution);
		Do("press Canvas/ngang");
		Assert.Equal(new Vector2(1024, 600), scaler.referenceResolution);
		var lua = GameObject.Find("Canvas/lua").GetComponent<click_burn>();
		var than = GameObject.Find("Canvas/than").GetComponent<click_burn>();
		Do("press Canvas/lua/dot");
		Do("press Canvas/than/dot");
		Assert.True(lua.burn.enabled && than.burn.enabled);
		Assert.False(lua.jelly.enabled || lua.lt.enabled);
		Do("press Canvas/lua/tat");
		Assert.False(lua.burn.enabled);
		var lerp = GameObject.Find("hop").GetComponent<CubeLerp>();
		Do("press Canvas/dung");
		Assert.False(lerp.enabled);
		Do("press Canvas/chay");
		Assert.True(lerp.enabled);
		Do("press Canvas/top/toi");
		Assert.DoesNotContain("\nden ", Do("show"));
		Do("press Canvas/top/sang");
		Assert.Contains("\nden ", Do("show"));
		// Two getcoins messages add up: 50 + 25 = 75.
		Do("send Canvas/vi getcoins 50");
		Do("send Canvas/vi getcoins 25");
		Assert.Equal(75, GameObject.Find("Canvas/vi").GetComponent<getcoinhometaget>().a_coins);

		Engine.LoadScene("gamekit");
		// nhac survives the scene load, while Canvas does not.
		Assert.NotNull(GameObject.Find("nhac"));
		Assert.Null(GameObject.Find("Canvas"));
	}

	[Fact]
	public void ARemovedHandlerNoLongerRunsAnotherTypeReachesNoOneAndADisabledRendererSends()
	{
		Engine.LoadScene("gamekit");
		var nhan = GameObject.Find("nhan").GetComponent<GameCommandReceiver>();
		var cua = GameObject.Find("cua").GetComponent<SimpleRotator>();
		// Removing a handler under a type it was never added for throws KeyNotFoundException; the
		// Open removal that follows succeeds.
		Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => nhan.Remove(GameCommandType.Close, cua));
		nhan.Remove(GameCommandType.Open, cua);
		Do("press UI/tat_den2");
		// With its handler removed, pressing tat_den2 leaves the camera at 0. Disabling den's
		// renderer later still sends, turning the camera to 45 while the door stays at 0.
		Wait(0.5f);
		Assert.Equal(0f, Cam);
		GameObject.Find("den").GetComponent<Renderer>().enabled = false;
		Wait(1f);
		Assert.Equal(45f, Cam, 0);
		Assert.Equal(0f, Door);
	}
}

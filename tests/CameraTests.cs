/*
 * Drives the camera rigs with simulated drags, pinches and timed waits, then checks the resulting
 * angles, zoom, follow position and underwater fog. Each test starts from Play.patrol, sends input
 * through Player and reads transforms by object name. Angles are read back through
 * localEulerAngles, so a negative pitch reads as 360 minus its size: -80 reads as 280.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
	/// <summary>
	/// GameObject.Find returns null for an inactive or missing object, so this helper then throws
	/// instead of returning null.
	/// </summary>
	private static Transform find(string name) { return GameObject.Find(name).transform; }

	[Fact]
	public void OuterCameraTurnsByDragWithinItsPitchLimits()
	{
		Play.patrol();
		// A 100-pixel horizontal drag gives 20° of yaw; the bridge test shows the same ratio, with
		// 130 pixels giving 26°.
		Player.drag(600f, 300f, 700f, 300f);
		Assert.Equal(20f, find("Camera Yaw").localEulerAngles.y, 1);
		// A drag at height 100 leaves the yaw at 20. Screen y grows upward, so this height is near
		// the bottom of the screen.
		Player.drag(600f, 100f, 800f, 100f);
		Assert.Equal(20f, find("Camera Yaw").localEulerAngles.y, 1);
		// At the same ratio, 400 pixels upward would be 80°, but the pitch stops at 60, the outer
		// camera's limit.
		Player.drag(640f, 230f, 640f, 630f);
		Assert.Equal(60f, find("Main Camera Script").localEulerAngles.x, 1);

		// After the menu button is tapped, the same drag as before leaves the yaw unchanged.
		Play.tap("Button Menu");
		Player.drag(600f, 300f, 700f, 300f);
		Assert.Equal(20f, find("Camera Yaw").localEulerAngles.y, 1);
	}

	[Fact]
	public void PinchingZoomsTheOuterCameraWithinItsRangeButNotInThePeriscopeView()
	{
		Play.patrol();
		// Pinching from 200 to 600 ends at local z -1.5, and pinching from 600 to 200 ends at 2.5;
		// each check comes after a one-second wait.
		Player.pinch(640f, 360f, 200f, 600f);
		Player.wait(1f);
		Assert.Equal(-1.5f, find("Main Camera Script").localPosition.z, 2);
		Player.pinch(640f, 360f, 600f, 200f);
		Player.wait(1f);
		Assert.Equal(2.5f, find("Main Camera Script").localPosition.z, 2);

		// In the periscope view the same pinch leaves z at 2.5.
		Play.tap("Button Periscope View");
		Player.pinch(640f, 360f, 200f, 600f);
		Player.wait(1f);
		Assert.Equal(2.5f, find("Main Camera Script").localPosition.z, 2);
	}

	[Fact]
	public void OuterCameraFollowsTheBoatAndFogsUnderWater()
	{
		Play.patrol();
		// The boat is moved and turned directly; 0.1 s later the follow object has taken on its x
		// and yaw.
		Play.boat.transform.position = new Vector3(10f, 0f, 5f);
		Play.boat.transform.eulerAngles = new Vector3(0f, 45f, 0f);
		Player.wait(0.1f);
		Assert.Equal(10f, find("Camera Follow").position.x, 3);
		Assert.Equal(45f, find("Camera Follow").eulerAngles.y, 1);
		// At the surface the engine fog is off and the add-on's fog is enabled.
		Assert.False(RenderSettings.fog);
		Assert.True(Play.find<DynamicFogAndMist.DynamicFog>("Outer Camera").enabled);

		// The current and the target depth are both set to 150.
		Play.boat._currentDepth = Play.boat._depthTarget._depth = 150f;
		Player.wait(0.1f);
		Assert.True(find("Outer Camera").position.y < 0f);
		Assert.True(RenderSettings.fog);
		Assert.Equal(15f, RenderSettings.fogEndDistance);
		Assert.Equal(50f, Play.find<Camera>("Outer Camera").farClipPlane);
		// GameObject.Find returns only active objects, so these two checks require Deep View to be
		// active and Sky Dome Light to be inactive or absent.
		Assert.NotNull(GameObject.Find("Deep View"));
		Assert.Null(GameObject.Find("Sky Dome Light"));
		Assert.Equal(TOD_FogType.None, Play.find<TOD_Sky>("Sky Dome").Fog.Mode);
		Assert.True(Play.boat._causticsMaterialShown);
	}

	[Fact]
	public void BridgeCameraFacesAsternOnEntryAndTurnsByDragWithinItsPitchLimits()
	{
		Play.patrol();
		Play.tap("Button Bridge View");
		Player.wait(0.1f);
		// Entering the bridge view turns the camera to face world +z, with a forward z of 1 to
		// three places.
		Vector3 astern = find("Bridge Camera").forward;
		Assert.Equal(1f, astern.z, 3);
		Player.drag(600f, 300f, 700f, 300f);
		// 180° on entry plus the 20° from a 100-pixel drag.
		Assert.Equal(200f, find("Bridge Yaw").localEulerAngles.y, 1);
		Player.drag(640f, 230f, 640f, 630f);
		// An upward 400-pixel drag gives -80°, which reads as 280; the following downward 130
		// pixels add 26°, giving 306.
		Assert.Equal(280f, find("Bridge Camera").localEulerAngles.x, 1);
		Player.drag(640f, 630f, 640f, 500f);
		Assert.Equal(306f, find("Bridge Camera").localEulerAngles.x, 1);

		Play.tap("Button Outer View");
		Play.tap("Button Bridge View");
		Player.wait(0.1f);
		// Re-entering the view resets the yaw to 180 and the pitch to 0.
		Assert.Equal(180f, find("Bridge Yaw").localEulerAngles.y, 1);
		Assert.Equal(0f, find("Bridge Camera").localEulerAngles.x, 1);
		Player.drag(640f, 630f, 640f, 230f);
		Player.drag(640f, 500f, 640f, 400f);
		// Down 400 pixels reaches 80; a further 100 pixels would give 100, but the pitch stays at
		// 80.
		Assert.Equal(80f, find("Bridge Camera").localEulerAngles.x, 1);
	}
}

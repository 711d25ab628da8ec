/*
 * Checks the periscope view: camera and fog settings above and below the water, the timed fire
 * solution and its target, turning the head by dragging, the zoom steps, the night sprites, and
 * the lead-angle arrow and target texts. Most tests enter through a helper that loads the patrol,
 * taps the periscope view button and waits briefly. They then set boat, ship or light fields
 * directly and wait a frame or so before checking.
 */
using UnityEngine;
using Xunit;

public class PeriscopeTests
{
	private static Camera periscope { get { return Play.find<Camera>("Periscope Camera"); } }

	private static void enter()
	{
		Play.patrol();
		Play.tap("Button Periscope View");
		Player.wait(0.1f);
	}

	[Fact]
	public void PeriscopeUsesAirSettingsAboveTheWaterAndFogBelowIt()
	{
		enter();
		Assert.Equal(1000f, periscope.farClipPlane);
		Assert.False(RenderSettings.fog);
		Assert.True(Play.find<TOD_Camera>("Periscope Camera").enabled);
		Assert.Equal(TOD_FogType.Color, Play.find<TOD_Sky>("Sky Dome").Fog.Mode);

		// At depth 150 the view closes in: the far plane drops to 10, fog ends at 2, the sky
		// camera component turns off and the boat shows its caustics material.
		Play.boat._depthTarget._depth = Play.boat._currentDepth = 150f;
		Player.wait(0.1f);
		Assert.Equal(10f, periscope.farClipPlane);
		Assert.True(RenderSettings.fog);
		Assert.Equal(2f, RenderSettings.fogEndDistance);
		Assert.False(Play.find<TOD_Camera>("Periscope Camera").enabled);
		Assert.True(Play.boat._causticsMaterialShown);

		// With the light dimmed to 0.1, calling setStandardMaterial removes the caustics.
		Play.find<Light>("Sky Dome Light").intensity = 0.1f;
		Play.boat.setStandardMaterial();
		Player.wait(0.1f);
		Assert.False(Play.boat._causticsMaterialShown);
	}

	[Fact]
	public void FireSolutionNeedsAThreeSecondHoldWithinTheTubesArc()
	{
		enter();
		Assert.Equal("Freighter", Play.boat.getTarget().name);
		Assert.False(Play.boat.isFireSolutionReady());
		// The solution needs a three-second hold: it is not ready at 2.5 seconds but is ready by
		// 3.1.
		Player.wait(2.5f);
		Assert.False(Play.boat.isFireSolutionReady());
		Player.wait(0.6f);
		Assert.True(Play.boat.isFireSolutionReady());

		// Switching to the aft tubes drops the solution. Switching back restarts the count, so one
		// second later it is still not ready.
		Play.boat._useFWDTorpedos = false;
		Player.wait(0.1f);
		Assert.False(Play.boat.isFireSolutionReady());
		Play.boat._useFWDTorpedos = true;
		Player.wait(1f);
		Assert.False(Play.boat.isFireSolutionReady());

		// A sinking ship stops being the target.
		Play.find<Ship>("Freighter")._isSinking = true;
		Player.wait(0.1f);
		Assert.Null(Play.boat.getTarget());
	}

	[Fact]
	public void DraggingTurnsThePeriscopeWithItsSounds()
	{
		enter();
		Transform head = GameObject.Find("Periscope").transform;
		AudioSource turn = Play.find<AudioSource>("Audio Periscope Turn");
		AudioSource click = Play.find<AudioSource>("Audio Periscope Turn Click");
		Player.press(700f, 400f);
		Assert.True(click.isPlaying);
		// Moving the held touch 50 units left turns the head to 170 and plays the turn sound. On
		// release the turn sound stops and the click plays.
		Player.press(650f, 400f, new Vector2(-50f, 0f));
		Assert.True(turn.isPlaying);
		Assert.Equal(170f, head.localEulerAngles.y, 1);
		Player.release(650f, 400f);
		Assert.False(turn.isPlaying);
		Assert.True(click.isPlaying);

		// A drag along y 100 leaves the heading at 170.
		Player.drag(700f, 100f, 500f, 100f);
		Assert.Equal(170f, head.localEulerAngles.y, 1);
	}

	[Fact]
	public void ZoomButtonStepsThroughOneTwoFourAndEightTimes()
	{
		enter();
		Assert.Equal("button_zoom_1", Play.sprite("Periscope Zoom"));
		string[] sprites = { "button_zoom_2", "button_zoom_4", "button_zoom_8", "button_zoom_1" };
		// Each field of view is 60 divided by the zoom: 60 / 2 = 30, 60 / 4 = 15, 60 / 8 = 7.5,
		// then back to 60.
		float[] fields = { 30f, 15f, 7.5f, 60f };
		for (int i = 0; i < 4; i++)
		{
			Play.tap("Periscope Zoom");
			Assert.Equal(sprites[i], Play.sprite("Periscope Zoom"));
			Assert.Equal(fields[i], periscope.fieldOfView);
			// The global holds the step (2, 3, 4, then 1), not the magnification.
			Assert.Equal(i < 3 ? i + 2 : 1, Globals._periscopeZoom);
		}
	}

	[Fact]
	public void FrameAndLeadAngleLineSwitchToNightSprites()
	{
		Play.patrol();
		Assert.False(Play.shows("Periscope View"));
		Assert.Equal("target_leadangle_line", Play.sprite("Target Lead Angle Line"));
		Play.tap("Button Periscope View");
		Player.wait(0.1f);
		Assert.True(Play.shows("Periscope View"));
		Assert.Equal("periscopeview", Play.sprite("Periscope View"));
		Play.find<Light>("Sky Dome Light").intensity = 0.2f;
		Player.wait(0.1f);
		Assert.Equal("periscopeview_night", Play.sprite("Periscope View"));
		Assert.Equal("target_leadangle_line_night", Play.sprite("Target Lead Angle Line"));
	}

	[Fact]
	public void LeadAngleArrowBlinksYellowTurnsGreenThenRedAndHidesPastTheLimit()
	{
		enter();
		Assert.Equal("target_arrow_yellow", Play.sprite("Target Lead Angle"));
		Assert.StartsWith("Freighter, ", Play.text("Target Info"));
		// Over 30 frames the arrow must be seen both shown and hidden, which shows that it blinks.
		bool seenOn = false, seenOff = false;
		for (int i = 0; i < 30; i++)
		{
			Player.wait(Player.FRAME);
			if (Play.shows("Target Lead Angle")) seenOn = true; else seenOff = true;
		}
		Assert.True(seenOn && seenOff);
		Vector3 arrow = Play.at("Target Lead Angle");
		// The arrow sits at the freighter's screen x and at y 360 - 32 = 328.
		Assert.Equal(Camera.main.WorldToScreenPoint(GameObject.Find("Freighter").transform.position).x, arrow.x, 0);
		Assert.Equal(360f - 32f, arrow.y, 0);

		// Three more seconds make the solution ready, and the arrow turns green and stays shown.
		// Setting a last torpedo then turns it red.
		Player.wait(3f);
		Assert.Equal("target_arrow_green", Play.sprite("Target Lead Angle"));
		Assert.True(Play.shows("Target Lead Angle"));
		Play.boat._lastTorpedo = new GameObject("Torpedo");
		Player.wait(0.1f);
		Assert.Equal("target_arrow_red", Play.sprite("Target Lead Angle"));

		// Thirty degrees off puts the freighter past the periscope's 240; the held target stays.
		GameObject.Find("Periscope").transform.localEulerAngles = new Vector3(0f, 150f, 0f);
		Player.wait(0.1f);
		Assert.Equal("Freighter", Play.boat.getTarget().name);
		// Measured from the screen centre at 640, the arrow is more than 240 away, so it is
		// hidden.
		Assert.True(Play.at("Target Lead Angle").x - 640f > 240f);
		Assert.False(Play.shows("Target Lead Angle"));

		Play.tap("Button Map View");
		Assert.False(Play.shows("Target Lead Angle"));
		// Switching to the map view hides the arrow and empties the target info.
		Assert.Equal("", Play.text("Target Info"));
	}

	[Fact]
	public void TargetInfoAndLeadAngleTextAgreeOnRangeSpeedAndHeading()
	{
		enter();
		Player.wait(0.1f);
		Vector3 boat = Play.boat.transform.position, ship = GameObject.Find("Freighter").transform.position;
		// Range is the world distance times 17.492 and then times 1.093613, cut to an integer. The
		// target info may read one yard less.
		int yards = (int)(Vector3.Distance(boat, ship) * 17.492f * 1.093613f);
		int heading = (int)GameObject.Find("Freighter").transform.eulerAngles.y;
		Assert.Equal(yards + "yd, 8kts, " + heading + "°", Play.text("Target Data"));
		Assert.Matches("^Freighter, (" + yards + "|" + (yards - 1) + ")yd, 8kts, " + heading + "°$", Play.text("Target Info"));

		Play.boat._lastTorpedo = new GameObject("Torpedo");
		// With a torpedo fired at range 1000 and two seconds waited, the target data ends with a
		// torpedo time of 40 seconds.
		Play.boat._lastTorpedoFireDistanceToTarget = 1000;
		Play.boat._lastTorpedoFireTime = Time.time;
		Player.wait(2f);
		Assert.EndsWith("\nTorpedo Time: 40s", Play.text("Target Data"));

		Play.find<Ship>("Freighter")._isSinking = true;
		Player.wait(0.1f);
		// A sinking target clears the data text.
		Assert.Equal("", Play.text("Target Data"));
	}
}

/*
 * Drives the patrol scene: the view buttons and the camera each view makes main, and when those
 * buttons are disabled, hidden or ignored. It also covers the in-game menu and its effect on the
 * clock, the deck gun and its shells, diving, the ocean tiles and the passing airplane. Each test
 * starts from Play.patrol on a fresh game state. Tests often set component fields directly and
 * wait a short time for the scene to react before reading sprites, renderers or positions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PatrolTests
{
	private static DialogManager dialogs { get { return Play.find<DialogManager>("DialogManager"); } }

	/// <summary>
	/// Counts live objects by exact name. Spawned prefabs carry the "(Clone)" suffix, which is how
	/// shells, splashes and explosions are counted.
	/// </summary>
	private static int count(string name) { return Host.objects().Count(go => go.name == name); }

	[Fact]
	public void EachViewButtonSwitchesTheViewAndItsCamera()
	{
		Play.patrol();
		Assert.Equal("Outer Camera", Camera.main.name);
		Play.tap("Button Bridge View");
		Assert.Equal(ViewStateManager.State.BridgeView, Play.view);
		Assert.Equal("Bridge Camera", Camera.main.name);
		Play.tap("Button Gun View");
		Assert.Equal(ViewStateManager.State.GunView, Play.view);
		// The gun view reuses the bridge camera.
		Assert.Equal("Bridge Camera", Camera.main.name);
		Play.tap("Button Periscope View");
		Assert.Equal(ViewStateManager.State.PeriscopeView, Play.view);
		Assert.Equal("Periscope Camera", Camera.main.name);
		Play.tap("Button Map View");
		Assert.Equal(ViewStateManager.State.MapView, Play.view);
		// The map view leaves no camera tagged as main, so Camera.main is null.
		Assert.Null(Camera.main);
		Play.tap("Button System View");
		Assert.Equal(ViewStateManager.State.SystemView, Play.view);
		// The system camera is not main, so it is checked directly. Returning to the outer view
		// switches it off again.
		Assert.True(Play.find<Camera>("System Camera").enabled);
		Play.tap("Button Outer View");
		Assert.Equal(ViewStateManager.State.StandardView, Play.view);
		Assert.Equal("Outer Camera", Camera.main.name);
		Assert.False(Play.find<Camera>("System Camera").enabled);
	}

	[Fact]
	public void BridgeAndGunButtonsAreDisabledUnderWaterAndOnceDestroyed()
	{
		Play.patrol();
		// The ordered depth and the current depth are both set, so the boat is submerged at once
		// instead of diving first.
		Play.boat._depthTarget._depth = Play.boat._currentDepth = DepthTarget.PERISCOPE_DEPTH;
		Player.wait(0.1f);
		Assert.Equal("button_bridge_d", Play.sprite("Button Bridge View"));
		Assert.Equal("button_deckgun_d", Play.sprite("Button Gun View"));
		Play.tap("Button Bridge View");
		Play.tap("Button Gun View");
		// Taps on the disabled buttons leave the view at standard.
		Assert.Equal(ViewStateManager.State.StandardView, Play.view);

		Play.boat._depthTarget._depth = Play.boat._currentDepth = 0f;
		// Even at the surface, a destroyed boat greys out the bridge button, and clearing the flag
		// restores it.
		Play.boat._isDestroyed = true;
		Player.wait(0.1f);
		Assert.Equal("button_bridge_d", Play.sprite("Button Bridge View"));
		Play.boat._isDestroyed = false;
		Player.wait(0.1f);
		Assert.Equal("button_bridge", Play.sprite("Button Bridge View"));
	}

	[Fact]
	public void ViewButtonsHideWithTheGuiOffAndIgnoreTapsUnderADialog()
	{
		Play.patrol();
		Vector3 press = Play.at("Button Map View");
		Player.press(press.x, press.y);
		// Pressing twice and then releasing 40 units to the right, off the button, shows the
		// pressed sprite but does not switch the view.
		Player.press(press.x, press.y);
		Assert.Equal("button_mapview_p", Play.sprite("Button Map View"));
		Player.release(press.x + 40f, press.y);
		Assert.Equal(ViewStateManager.State.StandardView, Play.view);

		// With the in-game menu open, taps on the view buttons are ignored. The second tap on the
		// menu button closes the menu again.
		Play.tap("Button Menu");
		Play.tap("Button Map View");
		Play.tap("Button Periscope View");
		Play.tap("Button System View");
		Assert.Equal(ViewStateManager.State.StandardView, Play.view);
		Play.tap("Button Menu");

		// With the GUI flag off, the buttons checked here stop rendering within a tenth of a
		// second.
		Globals._guiEnabled = false;
		Player.wait(0.1f);
		Assert.False(Play.shows("Button Outer View"));
		Assert.False(Play.shows("Button Map View"));
		Assert.False(Play.shows("Button Menu"));
		Assert.False(Play.shows("Button Periscope Depth"));
	}

	[Fact]
	public void MenuButtonTogglesTheInGameDialogAndDropsTheTimeWarp()
	{
		Play.patrol();
		Session session = Play.find<Session>("Session");
		session.setTimeWarp(60);
		Player.wait(1f);
		// At 60x warp, one real second moves the clock one minute.
		Assert.Equal(1, session.getClockMinutes());
		Play.tap("Button Menu");
		Assert.True(dialogs.showDialog());
		Assert.Equal(DialogManager.State.MENU_IN_GAME, dialogs.getCurrentState());
		Assert.NotNull(GameObject.Find("Dialog Menu In Game"));
		Player.wait(50f);
		// After fifty seconds with the menu open, the clock still reads one minute, where a 60x
		// warp would have added fifty.
		Assert.Equal(1, session.getClockMinutes());
		Play.tap("Button Menu");
		Assert.False(dialogs.showDialog());
		Assert.Null(GameObject.Find("Dialog Menu In Game"));

		Play.tap("Button System View");
		// The system view hides the menu button.
		Assert.False(Play.shows("Button Menu"));
	}

	[Fact]
	public void FireButtonShowsOnlyInTheGunViewAndFiresOncePerReload()
	{
		Play.patrol();
		Assert.False(Play.shows("Button Gun Fire"));
		Play.tap("Button Gun View");
		Player.wait(0.1f);
		Assert.True(Play.shows("Button Gun Fire"));
		Vector3 fire = Play.at("Button Gun Fire");
		// Holding for one second fires once and turns the button red. Holding 1.2 seconds more
		// fires a second shell, so the reload ends between those two marks.
		Player.hold(fire.x, fire.y, 1f);
		Assert.Equal("button_fire_red", Play.sprite("Button Gun Fire"));
		Assert.Equal(1, count("Shell(Clone)"));
		Player.hold(fire.x, fire.y, 1.2f);
		Assert.Equal(2, count("Shell(Clone)"));
	}

	[Fact]
	public void AShellThatMissesSplashesAndOneThatHitsCountsOnTheShip()
	{
		Play.patrol();
		Play.tap("Button Gun View");
		Vector3 fire = Play.at("Button Gun Fire");
		Player.click(fire.x, fire.y);
		Player.wait(1f);
		// From the default aim the shell misses, leaving one splash and no hit counted.
		Assert.Equal(1, count("Water Fountain(Clone)"));
		Assert.Equal(0, GameData._instance._bulletsHit);

		// Aims over the bow at the freighter, five degrees up.
		Play.find<Transform>("Bridge Camera").rotation = Quaternion.Euler(new Vector3(-5f, 180f, 0f));
		// The wait gives the gun time to reload before the second shot.
		Player.wait(2f);
		Player.click(fire.x, fire.y);
		Player.wait(1f);
		Assert.Equal(1, GameData._instance._bulletsHit);
		Assert.Equal(1, count("Explosion(Clone)"));
		Vector3 hit = Play.find<Ship>("Freighter")._bulletHitPosition;
		// The hit is stored on the freighter, between z -30 and -26 and with y from 0 to 3.
		Assert.InRange(hit.z, -30f, -26f);
		Assert.InRange(hit.y, 0f, 3f);
		Player.wait(10f);
		// Ten seconds later, every shell, explosion and splash has been removed.
		Assert.Equal(0, count("Shell(Clone)") + count("Explosion(Clone)") + count("Water Fountain(Clone)"));
	}

	[Fact]
	public void PeriscopeDepthButtonOrdersPeriscopeDepthAndTheBoatFollows()
	{
		Play.patrol();
		Play.tap("Button Periscope Depth");
		Assert.Equal(DepthTarget.PERISCOPE_DEPTH, Play.boat._depthTarget._depth);
		Player.wait(5f);
		// Reaching 25 in five seconds is a rate of five units a second, with the hull already
		// below y 0. Ten seconds later the depth reads 60.
		Assert.Equal(25f, Play.boat.getCurrentDepth(), 0);
		Assert.True(Play.boat.isUnderWater());
		Assert.True(Play.boat.transform.position.y < 0f);
		Player.wait(10f);
		Assert.Equal(60f, Play.boat.getCurrentDepth());

		Play.tap("Button Map View");
		// In the map view the button shows only while the boat is in the detail map, and the
		// system view hides it again.
		Assert.False(Play.shows("Button Periscope Depth"));
		Play.boat._isInDetailMap = true;
		Player.wait(0.1f);
		Assert.True(Play.shows("Button Periscope Depth"));
		Play.views.switchSystemView();
		Player.wait(0.1f);
		Assert.False(Play.shows("Button Periscope Depth"));
	}

	[Fact]
	public void OceanTilesStayAroundTheBoat()
	{
		Play.patrol();
		// Each tile sits 530 from the boat along one axis, at y -0.1. With the boat at (10, 0,
		// 20): front x = 10 + 530 = 540, back x = 10 - 530 = -520, left z = 20 + 530 = 550, right
		// z = 20 - 530 = -510.
		Play.boat.transform.position = new Vector3(10f, 0f, 20f);
		Player.wait(0.1f);
		Assert.Equal(new Vector3(540f, -0.1f, 20f), Play.find<Transform>("Ocean Front").position);
		Assert.Equal(new Vector3(-520f, -0.1f, 20f), Play.find<Transform>("Ocean Back").position);
		Assert.Equal(new Vector3(10f, -0.1f, 550f), Play.find<Transform>("Ocean Left").position);
		Assert.Equal(new Vector3(10f, -0.1f, -510f), Play.find<Transform>("Ocean Right").position);
	}

	[Fact]
	public void TheAirplaneWaitsOutTheWelcomeThenFliesPastWithItsSounds()
	{
		Play.patrol();
		Transform plane = GameObject.Find("American Airplane").transform;
		AudioSource engine = Play.find<AudioSource>("Engine Sound");
		AudioSource flyBy = Play.find<AudioSource>("Fly By Sound");
		Player.wait(1f);
		// Until the state manager reaches GAME_PATROL, the plane holds at z 150 with its engine
		// silent.
		Assert.Equal(150f, plane.position.z);
		Assert.False(engine.isPlaying);

		Play.find<StateManager>("StateManager")._currentState = StateManager.State.GAME_PATROL;
		Player.wait(1f);
		Assert.True(engine.isPlaying);
		// Once released, the plane moves about four units a second, from 150 to 146 in one second.
		// The fly-by sound plays 33 seconds later, and 55 seconds after that the plane is
		// deactivated and silent.
		Assert.Equal(146f, plane.position.z, 0);
		Player.wait(33f);
		Assert.True(flyBy.isPlaying);
		Player.wait(55f);
		Assert.False(plane.gameObject.activeSelf);
		Assert.False(engine.isPlaying);
	}
}

// The host's builders for the menu scene and the patrol scene: the objects, names, tags and
// components that the scripts look up, with their public fields set as the scenes set them. Art is
// a blank placeholder: a sprite name and nothing to draw.
using DynamicFogAndMist;
using UnityEngine;

/// <summary>
/// Program.Main calls register before it loads MENU, so Host has a builder for each name by then.
/// </summary>
public static class Scenes
{
	public const string MENU = "menu";
	public const string PATROL = "mission_patrol";

	public static void register()
	{
		Host.RegisterScene(MENU, buildMenu);
		Host.RegisterScene(PATROL, buildPatrol);
	}

	/// <summary>
	/// Every object in both scenes is made here, so x, y and z are offsets from the parent, or
	/// world coordinates when there is none.
	/// </summary>
	private static GameObject make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		// Parenting comes before the local position is set, so the offset is taken in the parent's
		// frame and not kept from the old world position.
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>
	/// With size 360 the view is 720 units high, so on the 720-high screen one unit is one pixel.
	/// </summary>
	private static Camera camera2D(string name)
	{
		Camera camera = make(name, null, 0f, 0f, -10f).AddComponent<Camera>();
		camera.orthographic = true;
		// ScreenPrinter lists only perspective cameras, so these orthographic ones never show up
		// in its camera lines.
		camera.orthographicSize = 360f;
		return camera;
	}

	private static Camera camera3D(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = make(name, parent, x, y, z);
		// Every 3D camera carries this tag, and Camera.main, which ScreenPrinter uses to place
		// world objects, is looked up by it.
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	/// <summary>An object on a 2D camera at an anchor point (a fraction of the screen) plus an offset.</summary>
	private static GameObject onScreen(string name, Camera camera, float anchorX, float anchorY, float offsetX, float offsetY, string sprite = "")
	{
		GameObject go = make(name, camera.transform);
		// ScreenPrinter.describe skips any object without an enabled Renderer, so each screen
		// object needs one to be printed.
		go.AddComponent<Renderer>();
		// The default empty name still adds a sprite; only null, as text passes, leaves the object
		// without one.
		if (sprite != null) go.AddComponent<tk2dSprite>().SetSprite(sprite);
		tk2dCameraAnchor anchor = go.AddComponent<tk2dCameraAnchor>();
		anchor.anchorPoint = new Vector2(anchorX, anchorY);
		anchor.AnchorCamera = camera;
		// For example, Button Outer View, at anchor (0, 0) plus (60, 40), stands at pixel (60,
		// 40).
		anchor.AnchorOffsetPixels = new Vector2(offsetX, offsetY);
		return go;
	}

	private static GameObject text(string name, Camera camera, float anchorX, float anchorY, float offsetX, float offsetY)
	{
		// With no sprite, describe finds the text mesh instead and prints its quoted text, or
		// nothing while the text is empty.
		GameObject go = onScreen(name, camera, anchorX, anchorY, offsetX, offsetY, null);
		go.AddComponent<tk2dTextMesh>();
		return go;
	}

	private static AudioSource sound(string name, Transform parent = null, float clipLength = 0f)
	{
		// ScreenPrinter lists playing sources by object name, so this name is what appears after
		// playing.
		AudioSource source = make(name, parent).AddComponent<AudioSource>();
		source.clipLength = clipLength;
		return source;
	}

	public static void buildMenu()
	{
		Camera tk2dCamera = camera2D("tk2dCamera");
		Camera mainCamera = camera3D("Main Camera", null, 6f, 3f, -10f);
		// The Submarine is made at the origin, so this camera, at (6, 3, -10), looks straight at
		// it.
		mainCamera.transform.LookAt(Vector3.zero, Vector3.up);

		sound("Music");
		OceanMenu ocean = make("Ocean").AddComponent<OceanMenu>();

		GameObject boat = make("Submarine");
		boat.AddComponent<Renderer>();
		Rigidbody body = boat.AddComponent<Rigidbody>();
		// With gravity off, only forces from the scripts move the boat, and drag 1 damps them.
		body.useGravity = false;
		body.mass = 100f;
		body.drag = 1f;
		body.angularDrag = 1f;
		// ROOT holds four markers: two at plus and minus 2.5 along local z, and two raised 0.6 and
		// 0.9 above the centre.
		Transform root = make("ROOT", boat.transform).transform;
		make("bug", root, 0f, 0f, 2.5f);
		make("turm", root, 0f, 0.6f, 0f);
		make("heck", root, 0f, 0f, -2.5f);
		make("radar", root, 0f, 0.9f, 0f);
		SubmarineMenu floating = boat.AddComponent<SubmarineMenu>();
		floating._ocean = ocean;
		floating._mainCamera = mainCamera;
		// The foam pivot stands at the scene root, not under the boat, while the bow pivot rides
		// on the boat at the same +2.5 z as bug.
		floating._foamPivot = make("Foam Pivot").transform;
		floating._foam = make("Foam", floating._foamPivot).AddComponent<ParticleSystem>();
		floating._bowPivot = make("Bow Pivot", boat.transform, 0f, 0f, 2.5f).transform;
		floating._foamBow = make("Foam Bow", floating._bowPivot).AddComponent<ParticleSystem>();

		// Button1.Start finds this object by name, and ScreenPrinter.state prints a menu page only
		// when it exists.
		make("ButtonStates").AddComponent<ButtonStates>();
		// The five slots stand 70 apart, from 300 above the centre down; ButtonStates slides them in.
		onScreen("Button 1", tk2dCamera, 0.5f, 0.5f, 820f, 300f, "button_empty_slot").AddComponent<Button1>()._tk2dCamera = tk2dCamera;
		// Button1's area reaches 35 above and below each centre, so neighbouring areas meet: 300 -
		// 35 and 230 + 35 are both 265.
		onScreen("Button 2", tk2dCamera, 0.5f, 0.5f, 820f, 230f, "button_empty_slot").AddComponent<Button2>()._tk2dCamera = tk2dCamera;
		onScreen("Button 3", tk2dCamera, 0.5f, 0.5f, 820f, 160f, "button_empty_slot").AddComponent<Button3>()._tk2dCamera = tk2dCamera;
		onScreen("Button 4", tk2dCamera, 0.5f, 0.5f, 820f, 90f, "button_empty_slot").AddComponent<Button4>()._tk2dCamera = tk2dCamera;
		onScreen("Button 5", tk2dCamera, 0.5f, 0.5f, 820f, 20f, "button_empty_slot").AddComponent<Button5>()._tk2dCamera = tk2dCamera;

		GameObject options = onScreen("Dialog Options", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "dialog_options");
		GameObject radio = onScreen("Difficulty Easy", tk2dCamera, 0.5f, 0.5f, -100f, 0f);
		// Reparented under the options dialog, the radio button goes inactive with it, and
		// ScreenPrinter skips objects not active in the hierarchy.
		radio.transform.parent = options.transform;
		radio.AddComponent<DialogInMenuButtonDifficultyEasy>();
		// Button1 finds this object by the name DialogManager; the patrol scene uses the same name
		// with a DialogManager component, and ScreenPrinter checks for both types.
		DialogManagerInMenu dialogs = make("DialogManager").AddComponent<DialogManagerInMenu>();
		// The order must match DialogManagerInMenu.State, because enableDialog indexes this array
		// by the state's number: About 0, Medals 1, Options 2, Exit 3.
		dialogs._dialogs = new GameObject[] {
			onScreen("Dialog About", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "dialog_about"),
			onScreen("Dialog Medals", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "dialog_medals"),
			options,
			onScreen("Dialog Exit", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "dialog_exit")
		};
		// All of them start hidden to match the manager's false _showDialog; its first
		// enableDialog call hides index 0 before it shows the requested one.
		foreach (GameObject dialog in dialogs._dialogs) dialog.SetActive(false);

		text("Version", tk2dCamera, 1f, 0f, -80f, 20f).AddComponent<Version>();
		GameObject loading = onScreen("Loading Screen", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "loading_screen");
		// With its renderer off, describe returns null and ScreenPrinter prints nothing for the
		// loading screen.
		loading.GetComponent<Renderer>().enabled = false;
		loading.AddComponent<LoadingScreen>();
	}

	public static void buildPatrol()
	{
		Camera tk2dCamera = camera2D("tk2dCamera");
		// ScreenPrinter skips objects under a disabled camera, so everything built on this camera
		// disappears from the output while it is off.
		Camera systemCamera = camera2D("System Camera");

		Session session = make("Session").AddComponent<Session>();
		session._year = 1942;
		session._month = 6;
		session._day = 4;
		session._hour = 10;
		session._sunriseHour = 5;
		session._sunriseMinutes = 45;
		session._sunsetHour = 19;
		session._sunsetMinutes = 5;
		make("Weather").AddComponent<Weather>();
		// ScreenPrinter.state finds this object by name and prints its state as the patrol part.
		make("StateManager").AddComponent<StateManager>();

		GameObject sky = make("Sky Dome");
		sky.tag = "Sky Dome";
		sky.AddComponent<TOD_Sky>();
		GameObject light = make("Sky Dome Light");
		light.tag = "Sky Dome Light";
		light.AddComponent<Light>();
		make("Rain");
		make("Deep View");
		make("Midway", null, 400f, 0f, -300f).tag = "Midway";
		sound("Audio Periscope Turn");
		// Of the two periscope sounds, only the click gets a clip length, 0.2.
		sound("Audio Periscope Turn Click", null, 0.2f);

		// ScreenPrinter.state finds the boat by this name to print its depth.
		GameObject boat = make("us_balao");
		boat.tag = "Player";
		boat.AddComponent<Renderer>();
		boat.AddComponent<Collider>().radius = 2.5f;
		boat.AddComponent<Systems>();
		Submarine submarine = boat.AddComponent<Submarine>();
		submarine._name = "USS Balao";
		// A new DepthTarget holds depth 0 until setPeriscopeDepth sets it to 60.
		submarine._depthTarget = new DepthTarget();
		submarine._mapPosition = new Vector2(300f, -250f);
		// The map position and the target sector start at the same point, (300, -250).
		submarine._targetSector = new Vector2(300f, -250f);
		make("Hide Particles Plane", boat.transform);

		// Outer camera: the rig follows the boat, the parent yaws, the script's object pitches.
		Transform follow = make("Camera Follow").transform;
		Transform yaw = make("Camera Yaw", follow).transform;
		GameObject pitch = make("Main Camera Script", yaw);
		pitch.tag = "Main Camera Script";
		pitch.transform.localEulerAngles = new Vector3(20f, 0f, 0f);
		// With the follow and yaw objects at the origin and a 20 degree pitch, this camera ends up
		// near (0, 2.7, -7.5), tilted down toward the boat: y = 8 sin 20 and z = -8 cos 20.
		Camera outerCamera = camera3D("Outer Camera", pitch.transform, 0f, 0f, -8f);
		outerCamera.gameObject.AddComponent<DynamicFog>();
		outerCamera.gameObject.AddComponent<TOD_Camera>();
		pitch.AddComponent<MainCamera>()._camera = outerCamera;

		// The boat's model faces its local -Z, as the airplane's does; the bridge rig stands turned
		// around on it, and the periscope looks over the bow.
		Transform bridge = make("Bridge", boat.transform, 0f, 1f, -0.5f).transform;
		bridge.localEulerAngles = new Vector3(0f, 180f, 0f);
		Transform bridgeYaw = make("Bridge Yaw", bridge).transform;
		Camera bridgeCamera = camera3D("Bridge Camera", bridgeYaw, 0f, 0f, 0f);
		bridgeCamera.gameObject.AddComponent<BridgeCamera>()._camera = bridgeCamera;
		// The submarine's gun field takes the bridge camera's transform instead of an object of
		// its own.
		submarine._gun = bridgeCamera.transform;

		GameObject periscope = make("Periscope", boat.transform, 0f, 1.3f, 0f);
		periscope.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		Camera periscopeCamera = camera3D("Periscope Camera", periscope.transform, 0f, 0f, 0f);
		periscopeCamera.gameObject.AddComponent<DynamicFog>();
		periscopeCamera.gameObject.AddComponent<TOD_Camera>();
		periscope.AddComponent<PeriscopeCamera>()._camera = periscopeCamera;

		ViewStateManager views = make("ViewStateManager").AddComponent<ViewStateManager>();
		views._outerCamera = outerCamera;
		views._bridgeCamera = bridgeCamera;
		views._periscopeCamera = periscopeCamera;
		// These four cameras are the only ones handed to ViewStateManager; the tk2dCamera is not
		// among them.
		views._systemCamera = systemCamera;

		DialogManager dialogs = make("DialogManager").AddComponent<DialogManager>();
		// The single entry sits at index 0, matching DialogManager.State.MENU_IN_GAME.
		dialogs._dialogs = new GameObject[] { onScreen("Dialog Menu In Game", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "dialog_menu_in_game") };
		dialogs._dialogs[0].SetActive(false);

		// Components are added to the object that MakePrefab returns, and Bullet and the submarine
		// keep references to these returned objects.
		GameObject explosion = Host.MakePrefab(make("Explosion"));
		explosion.AddComponent<Renderer>();
		GameObject fountain = Host.MakePrefab(make("Water Fountain"));
		fountain.AddComponent<Renderer>();
		GameObject shell = Host.MakePrefab(make("Shell"));
		shell.AddComponent<Renderer>();
		shell.AddComponent<Rigidbody>();
		shell.AddComponent<Collider>().radius = 0.1f;
		shell.AddComponent<AudioSource>().clipLength = 2f;
		Bullet bullet = shell.AddComponent<Bullet>();
		bullet._explosion = explosion;
		bullet._waterFountain = fountain;
		submarine._bullet = shell;

		// A freighter ahead of the boat and a destroyer farther off behind the freighter.
		ShipsManager ships = make("ShipsManager").AddComponent<ShipsManager>();
		// The freighter, heading 90, moves along +x at 0.25. The destroyer, heading 270, moves
		// along -x at 0.5.
		ships._ships = new Ship[] {
			ship("Freighter", "Freighter", "merchant", 0f, -30f, 90f, 0.25f),
			ship("Destroyer", "Destroyer", "warship", -20f, -90f, 270f, 0.5f)
		};

		// The airplane starts 150 units along +z and 10 up, behind the boat, whose model faces -z.
		GameObject airplane = make("American Airplane", null, 0f, 10f, 150f);
		airplane.AddComponent<Renderer>();
		AmericanAirplane plane = airplane.AddComponent<AmericanAirplane>();
		plane._flyBySound = sound("Fly By Sound", airplane.transform, 6f);
		plane._engineSound = sound("Engine Sound", airplane.transform);

		make("Ocean Front").AddComponent<OceanFront>();
		make("Ocean Back").AddComponent<OceanBack>();
		make("Ocean Left").AddComponent<OceanLeft>();
		make("Ocean Right").AddComponent<OceanRight>();

		// The buttons stand in a row along the bottom, 80 apart; each box is 70 wide.
		onScreen("Button Outer View", tk2dCamera, 0f, 0f, 60f, 40f).AddComponent<ButtonOuterView>();
		onScreen("Button Bridge View", tk2dCamera, 0f, 0f, 140f, 40f).AddComponent<ButtonBridgeView>();
		onScreen("Button Gun View", tk2dCamera, 0f, 0f, 220f, 40f).AddComponent<ButtonGunView>();
		onScreen("Button Periscope View", tk2dCamera, 0f, 0f, 300f, 40f).AddComponent<ButtonPeriscopeView>();
		onScreen("Button Map View", tk2dCamera, 0f, 0f, 380f, 40f).AddComponent<ButtonMapView>();
		onScreen("Button System View", tk2dCamera, 0f, 0f, 460f, 40f).AddComponent<ButtonSystemView>();
		// Anchored at the top right, the menu button stands at -60, -40 from that corner, and the
		// depth button 80 below it.
		onScreen("Button Menu", tk2dCamera, 1f, 1f, -60f, -40f).AddComponent<ButtonMenu>();
		onScreen("Button Periscope Depth", tk2dCamera, 1f, 1f, -60f, -120f).AddComponent<ButtonPeriscopeDepth>();
		onScreen("Button Gun Fire", tk2dCamera, 1f, 0f, -80f, 160f).AddComponent<ButtonGunFire>();
		PeriscopeZoom zoom = onScreen("Periscope Zoom", tk2dCamera, 0f, 1f, 60f, -120f, "button_zoom_1").AddComponent<PeriscopeZoom>();
		zoom._camera = tk2dCamera;
		zoom._periscopeCamera = periscopeCamera;

		onScreen("Periscope View", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "periscopeview").AddComponent<PeriscopeView>();
		onScreen("Target Lead Angle Line", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "target_leadangle_line").AddComponent<TargetLeadAngleLine>();
		text("Target Info", tk2dCamera, 0.5f, 0.5f, 0f, -70f);
		onScreen("Target Lead Angle", tk2dCamera, 0.5f, 0.5f, 0f, -32f, "target_arrow_yellow").AddComponent<TargetLeadAngle>();
		text("Target Data", tk2dCamera, 0f, 1f, 200f, -30f).AddComponent<TargetInfo>();

		onScreen("Map Player Position", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "map_player_position").AddComponent<MapPlayerPosition>();
		onScreen("Map Player Course", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "map_player_course").AddComponent<MapPlayerCourse>();
		onScreen("Map Target Sector", tk2dCamera, 0.5f, 0.5f, 0f, 0f, "map_target_sector").AddComponent<MapTargetSector>();
		text("Map Target Text", tk2dCamera, 0.5f, 0f, 0f, 100f).AddComponent<MapTargetText>();
		onScreen("Map Scale", tk2dCamera, 1f, 0f, -150f, 100f, "map_scale").AddComponent<MapShowScale>();
		make("Patrol Area").AddComponent<PatrolArea>();
		GameObject flag = onScreen("Way Point Flag", tk2dCamera, 0f, 0f, 0f, 0f, "waypoint_flag");
		flag.AddComponent<WayPointFlag>();
		// Map Positions is made as a child of the Screen Shaker object.
		MapPositions positions = make("Map Positions", make("Screen Shaker").AddComponent<ScreenShaker>().transform).AddComponent<MapPositions>();
		positions._submarine = submarine;
		positions._viewStateManager = views;
		// MapPositions is given the flag's anchor, which onScreen created, rather than the flag
		// object itself.
		positions._anchor = flag.GetComponent<tk2dCameraAnchor>();
		positions._tk2dcamera = tk2dCamera;

		onScreen("System View", systemCamera, 0.5f, 0.5f, 0f, 0f).AddComponent<SystemView>();
		text("System Hull", systemCamera, 0.5f, 0.5f, -300f, 200f).AddComponent<SystemHull>();
		onScreen("System Water Temp", systemCamera, 0.5f, 0.5f, 300f, 200f, "water_temp_needle").AddComponent<SystemWaterTemp>();
		onScreen("System Gun Text", systemCamera, 0.5f, 0.5f, -200f, -100f).AddComponent<SystemGunText>();
		onScreen("System Midship Background", systemCamera, 0.5f, 0.5f, 0f, 0f).AddComponent<SystemMidshipBackground>();
		// Null here keeps onScreen from adding a plain sprite, so the clipped sprite added next is
		// the only sprite describe can find.
		GameObject bar = onScreen("System Midship Bar", systemCamera, 0.5f, 0.5f, 0f, -40f, null);
		bar.AddComponent<tk2dClippedSprite>();
		bar.AddComponent<SystemMidshipBar>();
		onScreen("System Midship Text", systemCamera, 0.5f, 0.5f, 0f, 40f).AddComponent<SystemMidshipText>();

		text("Log View Text", tk2dCamera, 0.5f, 0.5f, 0f, 60f).AddComponent<LogViewText>();
	}

	private static Ship ship(string name, string shipClass, string type, float x, float z, float heading, float speed)
	{
		GameObject go = make(name, null, x, 0f, z);
		// The heading is set before the velocity is computed, because forward is read from the
		// rotation just set.
		go.transform.eulerAngles = new Vector3(0f, heading, 0f);
		go.AddComponent<Renderer>();
		go.AddComponent<Collider>().radius = 3f;
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		// For example, heading 90 gives forward (1, 0, 0), so speed 0.25 gives velocity (0.25, 0,
		// 0).
		body.velocity = go.transform.forward * speed;
		Ship ship = go.AddComponent<Ship>();
		ship._class = shipClass;
		ship._type = type;
		return ship;
	}
}

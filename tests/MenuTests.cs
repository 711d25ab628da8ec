/*
 * Drives the main menu scene with simulated input, checking the button pages, the dialog each home
 * button opens, how a patrol is started and that preferences survive a fresh load. Most tests
 * start from Play.menu, which gives each test a new game state and storage folder. They then tap
 * buttons and wait slightly over one second for the page change to settle before reading state.
 * The two properties look up the page and dialog managers again on each read, so they always see
 * the scene that is loaded.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	private static ButtonStates.State page { get { return Play.find<ButtonStates>("ButtonStates").getCurrentState(); } }

	private static DialogManagerInMenu dialogs { get { return Play.find<DialogManagerInMenu>("DialogManager"); } }

	[Fact]
	public void PagesSlideInAndSwitchBetweenHomeAndPlay()
	{
		Scenes.register();
		Host.LoadScene(Scenes.MENU);
		// At half a second Button 1 is still right of x 1280, off a 1280-wide screen. By 2.5
		// seconds it has slid in to the centre at 640.
		Player.wait(0.5f);
		Assert.True(Play.at("Button 1").x > 1280f);
		Player.wait(2f);
		Assert.Equal(ButtonStates.State.MAIN, page);
		Assert.Equal(640f, Play.at("Button 1").x, 1);
		Assert.Equal("button_play", Play.sprite("Button 1"));

		Play.tap("Button 1");
		Player.wait(1.1f);
		Assert.Equal(ButtonStates.State.PLAY, page);
		Assert.Equal(new[] { "button_empty_slot", "button_continue", "button_training_battle", "button_back" },
			new[] { Play.sprite("Button 1"), Play.sprite("Button 2"), Play.sprite("Button 3"), Play.sprite("Button 4") });
		// On the play page Button 1 is the empty slot, so tapping it leaves the page unchanged.
		Play.tap("Button 1");
		Player.wait(1.1f);
		Assert.Equal(ButtonStates.State.PLAY, page);

		Play.tap("Button 4");
		Player.wait(1.1f);
		Assert.Equal(ButtonStates.State.MAIN, page);
		Assert.Equal("button_about", Play.sprite("Button 4"));

		Play.tap("Button 1");
		Player.wait(1.1f);
		Player.key(KeyCode.Escape);
		Player.wait(1.1f);
		Assert.Equal(ButtonStates.State.MAIN, page);
	}

	[Fact]
	public void AButtonPressedOutsideItsBoxDoesNothing()
	{
		Play.menu();
		Vector3 play = Play.at("Button 1");
		// A press that starts 50 units above the button and is released on it must not count.
		Player.press(play.x, play.y + 50f);
		Player.release(play.x, play.y);
		// The press is repeated so the sprite is read while the touch is still held down.
		Player.press(play.x, play.y);
		Player.press(play.x, play.y);
		Assert.Equal("button_play_p", Play.sprite("Button 1"));
		// Releasing 200 units to the right, outside the box, cancels the press and the page stays
		// on the home page.
		Player.release(play.x + 200f, play.y);
		Player.wait(1.1f);
		Assert.Equal(ButtonStates.State.MAIN, page);
	}

	[Theory]
	[InlineData("Button 2", DialogManagerInMenu.State.MENU_OPTIONS, "Dialog Options")]
	[InlineData("Button 3", DialogManagerInMenu.State.MENU_MEDALS, "Dialog Medals")]
	[InlineData("Button 4", DialogManagerInMenu.State.MENU_ABOUT, "Dialog About")]
	public void HomeButtonsOpenTheirDialogAndEscapeClosesIt(string button, DialogManagerInMenu.State state, string dialog)
	{
		Play.menu();
		Play.tap(button);
		Assert.True(dialogs.showDialog());
		Assert.Equal(state, dialogs.getCurrentState());
		Assert.NotNull(GameObject.Find(dialog));

		// While a dialog is open, tapping Button 1 must not switch to the play page.
		Play.tap("Button 1");
		Player.wait(1.1f);
		Assert.Equal(ButtonStates.State.MAIN, page);

		Player.key(KeyCode.Escape);
		Assert.False(dialogs.showDialog());
		Assert.Null(GameObject.Find(dialog));
	}

	[Fact]
	public void EscapeOnTheHomePageTogglesTheExitDialog()
	{
		Play.menu();
		Player.key(KeyCode.Escape);
		Assert.Equal(DialogManagerInMenu.State.MENU_EXIT, dialogs.getCurrentState());
		Assert.NotNull(GameObject.Find("Dialog Exit"));
		Player.key(KeyCode.Escape);
		Assert.False(dialogs.showDialog());
	}

	[Theory]
	[InlineData("Button 2", true, true, false)]
	[InlineData("Button 2", false, false, false)]
	[InlineData("Button 3", true, false, true)]
	public void PlayPageStartsAPatrolBehindTheLoadingScreen(string button, bool saved, bool loadsPrevious, bool training)
	{
		Play.menu();
		// Each flag is preset to the opposite of what the button should leave, so the later
		// asserts pass only if the button writes it. For example, with Button 2 and no saved game,
		// _shallLoadPreviousGame starts true and must end false.
		Preferences._instance._isSavedGameAvailable = saved;
		GameData._instance._shallLoadPreviousGame = !loadsPrevious;
		Renderer loading = Play.find<Renderer>("Loading Screen");
		Assert.False(loading.enabled);
		Play.tap("Button 1");
		Player.wait(1.1f);
		Play.tap(button);
		Player.wait(1.6f);
		Assert.True(loading.enabled);
		Assert.Equal(Scenes.PATROL, Host.sceneName);
		Assert.Equal(loadsPrevious, GameData._instance._shallLoadPreviousGame);
		Assert.Equal(training, GameData._instance._isTrainingBattle);
	}

	[Fact]
	public void DifficultyRadioSavesEasyForTheNextStart()
	{
		Play.menu();
		Play.tap("Button 2");
		Player.wait(0.1f);
		Assert.Equal("button_radio_check", Play.sprite("Difficulty Easy"));
		Play.tap("Difficulty Easy");
		Player.wait(0.1f);
		Assert.Equal("button_radio_check_checked", Play.sprite("Difficulty Easy"));
		// A checked radio button is drawn at 0.8 alpha.
		Assert.Equal(0.8f, Play.find<tk2dSprite>("Difficulty Easy").color.a);

		// A new instance, loaded from the test's folder, shows the choice was written to storage
		// and not only held in the live instance.
		Preferences restarted = new Preferences();
		restarted.load();
		Assert.Equal(Preferences.Difficulty.EASY, restarted._difficulty);
	}

	[Fact]
	public void PreferencesLoadLeavesDefaultsWithoutAFileAndReadsBackEveryValue()
	{
		Play.menu();
		Preferences preferences = new Preferences();
		// The folder is new, so no preferences file exists yet and load keeps the defaults of
		// MEDIUM difficulty with music on.
		preferences.load();
		Assert.Equal(Preferences.Difficulty.MEDIUM, preferences._difficulty);
		Assert.True(preferences._musicOn);

		preferences._difficulty = Preferences.Difficulty.HARD;
		preferences._musicOn = false;
		preferences._isSavedGameAvailable = true;
		// A second instance, loaded from the same folder, must read back each of the three changed
		// values.
		preferences.save(true);
		Preferences restarted = new Preferences();
		restarted.load();
		Assert.Equal(Preferences.Difficulty.HARD, restarted._difficulty);
		Assert.False(restarted._musicOn);
		Assert.True(restarted._isSavedGameAvailable);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "preferences.txt")));
	}

	[Fact]
	public void TheBoatFloatsOnTheWavesWithItsSonarTurningAndMusicFollowingThePreference()
	{
		Play.menu();
		Transform boat = GameObject.Find("Submarine").transform;
		Vector3 before = boat.position;
		Quaternion tilt = boat.rotation;
		float sonar = boat.Find("ROOT/radar").localEulerAngles.y;
		Player.wait(1f);
		Assert.NotEqual(before, boat.position);
		Assert.NotEqual(tilt, boat.rotation);
		// The sonar turns 20 degrees per second, wrapped at 360 and compared to the nearest
		// degree.
		Assert.Equal((sonar + 20f) % 360f, boat.Find("ROOT/radar").localEulerAngles.y, 0);
		Assert.Equal(-0.01f, GameObject.Find("Foam Pivot").transform.position.y, 3);
		// Over 20 more seconds the rocking stays bounded: the boat's up axis stays within 10
		// degrees of vertical and its position within 0.5 of the start.
		Player.wait(20f);
		Assert.InRange(Vector3.Angle(boat.rotation * Vector3.up, Vector3.up), 0f, 10f);
		Assert.InRange(Vector3.Distance(before, boat.position), 0f, 0.5f);

		AudioSource music = Play.find<AudioSource>("Music");
		Assert.True(music.isPlaying);
		// Music follows the live preference within a tenth of a second, without a save.
		Preferences._instance._musicOn = false;
		Player.wait(0.1f);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void VersionLabelAndTheEmptyFifthSlot()
	{
		Play.menu();
		Assert.Equal("v.1.2.4.112", Play.text("Version"));
		Assert.Equal("button_empty_slot", Play.sprite("Button 5"));
		// The fifth slot is empty: tapping it neither changes the page nor opens a dialog.
		Play.tap("Button 5");
		Player.wait(1.1f);
		Assert.Equal(ButtonStates.State.MAIN, page);
		Assert.False(dialogs.showDialog());
	}
}

/*
 * Checks the text in the log view for each game state: the welcome, a ship sighting, attack
 * results, the return to Midway and the game-over letters. The state helper writes StateManager's
 * current state directly and waits 0.1 s so that the text is rebuilt. Other checks change game
 * data and wait the same time, which shows that the text follows that data for as long as the
 * state lasts.
 */
using UnityEngine;
using Xunit;

public class LogTests
{
	private static string log { get { return Play.text("Log View Text"); } }

	private static void state(StateManager.State state)
	{
		Play.find<StateManager>("StateManager")._currentState = state;
		Player.wait(0.1f);
	}

	[Fact]
	public void WelcomeNamesTheBoatOrExplainsTheTraining()
	{
		Play.patrol();
		Assert.Contains("You are now in command of the\nUSS Balao\n", log);
		// Turning on the training flag while the welcome shows swaps its text after one wait.
		GameData._instance._isTrainingBattle = true;
		Player.wait(0.1f);
		Assert.Contains("This is a training mission.", log);
		state(StateManager.State.GAME_PATROL);
		// In plain patrol the log is hidden.
		Assert.False(Play.shows("Log View Text"));
	}

	[Fact]
	public void ShipSpottedFreezesBearingDepthAndTimeUntilTheNextSighting()
	{
		Play.patrol();
		state(StateManager.State.GAME_PATROL_SHIP_SPOTTED);
		Assert.StartsWith("We have visual contact with a merchant target\nat 10:00 Bearing 180\n\n", log);
		Assert.Contains("Today sunrise/sunset is at 05:45/19:05\n\nVisibility is good\n", log);
		// The broadside figure of 5730 yd is three times the end-on figure of 1910 yd.
		Assert.Contains("Our broadside is visible at appr. 5730yd\nIf end-on we're visible at appr. 1910yd\n\nENGAGE?", log);
		string depth = System.Text.RegularExpressions.Regex.Match(log, @"Water depth is about (\d+)ft").Groups[1].Value;
		// The water depth varies, so only its range is checked; the figure is kept for a later
		// comparison.
		Assert.InRange(int.Parse(depth), 800, 4999);

		// Moving the ship, worsening the visibility and waiting 61 s leave the bearing, time and
		// depth as they were, while the visibility line shows the new value.
		GameObject.Find("Freighter").transform.position = new Vector3(30f, 0f, 0f);
		Play.find<Weather>("Weather")._visibility = Weather.Visibility.poor;
		Player.wait(61f);
		Assert.Contains("at 10:00 Bearing 180\n", log);
		Assert.Contains("Water depth is about " + depth + "ft", log);
		Assert.Contains("Visibility is poor\n", log);

		// Leaving and re-entering the state takes a new sighting: 61 s later the clock reads
		// 10:01, and the moved ship bears 90.
		state(StateManager.State.GAME_PATROL);
		state(StateManager.State.GAME_PATROL_SHIP_SPOTTED);
		Assert.Contains("at 10:01 Bearing 90\n", log);
	}

	[Fact]
	public void AttackResultsPadTheShipsAndShowTheDifficultysTonnage()
	{
		Play.patrol();
		Play.find<Ship>("Destroyer")._isSinking = true;
		GameData._instance._sunkenMerchantsTonnageCurrentAttackEasy = 1000;
		GameData._instance._sunkenMerchantsTonnageOverallEasy = 5000;
		GameData._instance._sunkenWarshipsTonnageCurrentAttackHard = 7;
		Preferences._instance._difficulty = Preferences.Difficulty.EASY;
		state(StateManager.State.GAME_PATROL_ATTACK_RESULTS);
		// Ship names are padded to 20 characters ("Freighter" is 9 characters plus 11 spaces), and
		// the two ship lines are followed by six empty ones. Easy difficulty picks the easy
		// counters: 1000 from this attack out of 5000 overall, and 0/0 for warships.
		Assert.Equal("USS Balao\n6/4/1942\nFreighter           afloat\nDestroyer           sunk\n" + new string('\n', 6)
			+ "Sunken merchant tonnage: 1000/5000 (all)\nSunken warship tonnage: 0/0 (all)", log);
		Preferences._instance._difficulty = Preferences.Difficulty.HARD;
		Player.wait(0.1f);
		// Switching to hard picks the hard counters: 7 from this attack and 0 overall.
		Assert.EndsWith("Sunken warship tonnage: 7/0 (all)", log);
	}

	[Fact]
	public void BackInMidwayListsThePatrolTonnageAndTheMedals()
	{
		Play.patrol();
		GameData._instance._sunkenMerchantsTonnageLastPatrolMedium = 3000;
		state(StateManager.State.GAME_BACK_IN_MIDWAY_RESULTS);
		Assert.EndsWith("Welcome back! Your results:\n\nPatrol sunken merchant tonnage: 3000\nPatrol sunken warship tonnage: 0", log);
		Play.boat._medalNavyCross = true;
		Player.wait(0.1f);
		// One medal gives a congratulation line with its name.
		Assert.EndsWith("\n\nCongratulations! You've been awarded with\nNAVY CROSS", log);
		Play.boat._medalPurpleHeart = true;
		Play.boat._medalOfHonor = true;
		Player.wait(0.1f);
		// Several medals share one line, separated by commas.
		Assert.EndsWith("\nNAVY CROSS, PURPLE HEART, MEDAL OF HONOR", log);
	}

	[Fact]
	public void GameOverLettersFollowTrainingLossAndResources()
	{
		Play.patrol();
		GameData._instance._isTrainingBattle = true;
		Play.boat._isDestroyed = true;
		state(StateManager.State.GAME_PATROL_GAME_OVER);
		// Training together with a destroyed boat gives the letter about sinking one's own
		// submarine.
		Assert.StartsWith("USS Balao / United States Navy\n6/4/1942\n\nSir,\nso you managed to sink your submarine\n", log);
		Assert.EndsWith("SIGNED, Base Commander", log);

		GameData._instance._isTrainingBattle = false;
		Player.wait(0.1f);
		// Outside training the destroyed-boat letter changes, and a last-patrol warship tonnage of
		// 1500 changes it again.
		Assert.Contains("Even though we appreciate your efforts\n", log);
		GameData._instance._sunkenWarshipsTonnageLastPatrolMedium = 1500;
		Player.wait(0.1f);
		Assert.Contains("We're really proud of your results.\n", log);

		Play.boat._isDestroyed = false;
		// With the boat intact, diesel and air at 0.5 give the fuel-planning text.
		Play.boat._dieselOilPercent = 0.5f;
		Play.boat._airPercent = 0.5f;
		Player.wait(0.1f);
		Assert.Contains("to plan your fuel consumption ahead.\n", log);
		// With diesel at 50 and air still at 0.5, the praise line shows.
		Play.boat._dieselOilPercent = 50f;
		Player.wait(0.1f);
		Assert.Contains("We're really proud of your results.\n", log);

		Play.boat._airPercent = 50f;
		Player.wait(0.1f);
		// With both at 50 and the boat intact, the letter keeps only its header and signature.
		Assert.Equal("USS Balao / United States Navy\n6/4/1942\n\nSir,\nSIGNED, Base Commander", log);
	}
}

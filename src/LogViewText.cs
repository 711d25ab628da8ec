/*
 * Fills a text mesh with a log message chosen by the current game state and shows or hides its
 * renderer. Each frame Update polls StateManager and rebuilds the whole text for one of five
 * states: the patrol welcome, a spotted ship, attack results, results back in Midway, and game
 * over. Any other state hides the renderer. The bearing and water-depth fields are shared across
 * frames: every state except ship spotted resets them to sentinel values, so the ship-spotted
 * report takes its bearing, random depth and time once and keeps them until the state changes.
 * Start must run first, because it looks up the scene objects by name.
 */
using UnityEngine;
using System.Collections;
using System; 
using System.Xml.Serialization ; 

public class LogViewText : MonoBehaviour {
	
	private Session 		_session;
	private StateManager 	_stateManager;
	private ShipsManager	_shipsManager;
	private Submarine 		_submarine;
	
	private Weather 		_weather;
	
	/// <summary>
	/// Text mesh on this same GameObject; each branch below assigns .text afresh and must call
	/// Commit() before the change is shown.
	/// </summary>
	tk2dTextMesh 			_text;
	/// <summary>
	/// Bearing of the last contact, taken once per ship-spotted episode; reset to -1000 in every
	/// other state.
	/// </summary>
	private int				_bearing;
	/// <summary>
	/// A negative value means no report data has been taken yet; the ship-spotted branch tests this
	/// to decide whether to take a new bearing, depth and time.
	/// </summary>
	private int				_waterDepth;
	/// <summary>
	/// Clock hour and minute of the sighting, zero-padded to two digits, e.g. 7 becomes "07".
	/// </summary>
	private string			_timeHour;
	private string			_timeMinutes;
		
	
	
	// Use this for initialization
	void Start () {
		// GameObject.Find returns null for a missing name, so GetComponent here would throw a
		// NullReferenceException if any of these objects is absent from the scene.
		_session 		= GameObject.Find ("Session").GetComponent<Session> ();
		_stateManager 	= GameObject.Find ("StateManager").GetComponent<StateManager> ();
		_shipsManager  	= GameObject.Find ("ShipsManager").GetComponent<ShipsManager> ();
		_submarine 		= GameObject.Find ("us_balao").GetComponent<Submarine> ();
		
		_weather 		= GameObject.Find ("Weather").GetComponent<Weather> ();
		
		_text 			= GetComponent<tk2dTextMesh> ();
		_bearing		= -1000;
		_waterDepth		= -1;
		_timeHour		= string.Empty;
		_timeMinutes	= string.Empty;
		
		// Hidden until a state that produces text turns it on.
		gameObject.GetComponent<Renderer>().enabled = false;
	}
	
	
	// Update is called once per frame
	void Update () {		
		// The state is polled every frame and the visible text is rebuilt every frame, even when
		// nothing has changed.
		StateManager.State state = _stateManager.getCurrentState ();
		string subName 			 = _submarine.getName ();
		if (state == StateManager.State.GAME_PATROL_WELCOME) {
			_bearing 				 = -1000;
			_waterDepth 			 = -1;
			// The training flag on the GameData singleton selects a fixed training text in place
			// of the patrol briefing.
			if (GameData._instance._isTrainingBattle == true) {
				_text.text  = "Welcome aboard captain\n\n"; 
				_text.text += "This is a training mission. You will find\n";
				_text.text += "a merchant ship right in front of you\n";
				_text.text += "and can get used to all controls in the\n";
				_text.text += "game. Be aware that there is also a\n";
				_text.text += "destroyer more far away behind the\n";
				_text.text += "freighter. Don't come too close!\n";
				_text.text += "Whenever you are done, just return\n";
				_text.text += "to the main menu by pressing the upper\n";
				_text.text += "right menu button.\n";
				_text.text += "Good luck!\n";
			}
			else {
				_text.text  = "Welcome aboard captain\n\n"; 
				_text.text += "You are now in command of the\n" + subName + "\n\n";
				_text.text += "Home port is Midway\n";
				_text.text += "Your patrol zone is marked on the map\n\n";
				_text.text += "Good luck!\n";		
			}
			
			// Commit makes the tk2d mesh rebuild with the new string; without it the old text
			// would stay on screen.
			_text.Commit(); 
			gameObject.GetComponent<Renderer>().enabled = true;
		}
		else if (state == StateManager.State.GAME_PATROL_SHIP_SPOTTED) {
			// Visibility sets the detection ranges in yards; a visibility value not handled by the
			// switch leaves them at 0.
			Weather.Visibility visibility  = _weather.getVisibility ();
			int visualBroadside 		   = 0;
			int visualEndOn 			   = 0;
			int visualConningTower 		   = 0;
			int visualPeriscop			   = 1755;
			int visualJapShips			   = 585;
			// Example: fair visibility gives 3780 yd broadside and 1260 yd end-on, which appear in
			// the last two report lines.
			switch (visibility) {
			case Weather.Visibility.superb:
				visualBroadside   = 7680;
				visualEndOn       = 2560; 
				visualConningTower = 800;
				break;
			
			case Weather.Visibility.good:
				visualBroadside   = 5730;
				visualEndOn       = 1910; 
				visualConningTower = 400;
				break;
			
			case Weather.Visibility.fair:
				visualBroadside   = 3780;
				visualEndOn     = 1260; 
				visualConningTower = 280;
				break;
			
			case Weather.Visibility.poor:
				visualBroadside   = 2550;
				visualEndOn       = 850; 
				visualConningTower = 150;
				break;			
			}	
			
			_text.text  = "We have visual contact with a " + _shipsManager.getContactTypeString() + " target\n";
			// Runs only on the first frame of this state. Later frames reuse the stored values, so
			// the depth, which comes from Random.Range(800, 5000) and so lies between 800 and
			// 4999, does not change from frame to frame.
			if (_waterDepth < 0) {
				_bearing = _shipsManager.getBearingLastContact();
				_waterDepth = UnityEngine.Random.Range (800, 5000);
			
				_timeHour 	  = _session.getClockHours ().ToString ();
       			// Adds a leading zero to a one-digit value so the time reads as HH:MM.
       			if (_timeHour.Length == 1) {
					_timeHour = "0" + _timeHour;
				} 
				_timeMinutes = _session.getClockMinutes ().ToString ();
       			if (_timeMinutes.Length == 1) {
					_timeMinutes = "0" + _timeMinutes;
				} 
			}
			_text.text += "at " + _timeHour + ":" + _timeMinutes + " Bearing " + _bearing.ToString() + "\n\n";
			

		 	// Sunrise and sunset are read and padded again on every frame, e.g. 6 and 5 give
		 	// "06:05".
		 	string sunriseHour 	  = _session.getSunriseHour ().ToString ();
       	 	if (sunriseHour.Length == 1) {
				sunriseHour = "0" + sunriseHour;
			}
        	string sunriseMinutes = _session.getSunriseMinutes ().ToString ();
        	if (sunriseMinutes.Length == 1) {
				sunriseMinutes = "0" + sunriseMinutes;
			}
            string sunSetHour 	  = _session.getSunsetHour ().ToString ();
      		if (sunSetHour.Length == 1) {
				sunSetHour  = "0" + sunSetHour;
			}
        	string sunsetMinutes  = _session.getSunsetMinutes ().ToString ();
    		if (sunsetMinutes.Length == 1) {
				sunsetMinutes  = "0" + sunsetMinutes;
			}
			_text.text += "Today sunrise/sunset is at " + sunriseHour + ":" + sunriseMinutes + "/";
            _text.text += sunSetHour + ":" + sunsetMinutes + "\n\n";

			
			_text.text += "Visibility is " + _weather.getVisibilityText () + "\n";
			_text.text += "Water depth is about " + _waterDepth.ToString () + "ft\n\n";
			
			// calculate visual range by current visibility etc.
			_text.text += "Our broadside is visible at appr. " + visualBroadside.ToString () + "yd\n";
			_text.text += "If end-on we're visible at appr. " + visualEndOn.ToString () + "yd\n\n";
			
			_text.text += "ENGAGE?";
			
			_text.Commit();
			gameObject.GetComponent<Renderer>().enabled = true;
		}
		else if (state == StateManager.State.GAME_PATROL_ATTACK_RESULTS) {
			// Resets the sentinels so that the next ship sighting takes a fresh bearing, depth and
			// time.
			_bearing = -1000;
			_waterDepth = -1;
			// Each ShipData row shows the name padded with spaces to 20 columns, then the status.
			// A name of 20 characters or more gets no padding, because the loop then runs zero
			// times.
			ArrayList ships = _shipsManager.getShipsData();
			_text.text  = subName + "\n";
			// The date is printed as month/day/year without zero padding.
			_text.text += _session.getClockMonth() + "/" + _session.getClockDay() + "/" + _session.getClockYear() + "\n" ;
			for (int i=0; i< ships.Count; i++) {
				ShipData shipData = (ShipData)ships[i];
				_text.text += shipData._name;
				for (int j=0; j<20 - shipData._name.Length; j++) {
					_text.text += " ";
				}
				_text.text += shipData._status + "\n";
			}
			// Pads the list to 8 lines so the tonnage lines stay in the same place; with 8 or more
			// ships no blank lines are added.
			for (int j=0; j<8 - ships.Count; j++) {
				_text.text += "\n";
			}
			// The difficulty selects which GameData counters are shown, as current attack /
			// overall. A difficulty not listed adds no tonnage lines.
			switch (Preferences._instance._difficulty) {
			case Preferences.Difficulty.EASY:
			_text.text += "Sunken merchant tonnage: " + GameData._instance._sunkenMerchantsTonnageCurrentAttackEasy + "/" + GameData._instance._sunkenMerchantsTonnageOverallEasy + " (all)" ;
			_text.text += "\nSunken warship tonnage: " + GameData._instance._sunkenWarshipsTonnageCurrentAttackEasy + "/" + GameData._instance._sunkenWarshipsTonnageOverallEasy + " (all)" ;
				break;
			case Preferences.Difficulty.MEDIUM:
				_text.text += "Sunken merchant tonnage: " + GameData._instance._sunkenMerchantsTonnageCurrentAttackMedium + "/" + GameData._instance._sunkenMerchantsTonnageOverallMedium + " (all)" ;
				_text.text += "\nSunken warship tonnage: " + GameData._instance._sunkenWarshipsTonnageCurrentAttackMedium + "/" + GameData._instance._sunkenWarshipsTonnageOverallMedium + " (all)" ;
				break;
			case Preferences.Difficulty.HARD:
				_text.text += "Sunken merchant tonnage: " + GameData._instance._sunkenMerchantsTonnageCurrentAttackHard + "/" + GameData._instance._sunkenMerchantsTonnageOverallHard + " (all)" ;
				_text.text += "\nSunken warship tonnage: " + GameData._instance._sunkenWarshipsTonnageCurrentAttackHard + "/" + GameData._instance._sunkenWarshipsTonnageOverallHard + " (all)" ; 
				break;
			}
			_text.Commit();
			gameObject.GetComponent<Renderer>().enabled = true;
		}
		else if (state == StateManager.State.GAME_BACK_IN_MIDWAY_RESULTS) {
			// Resets the sentinels like the other non-sighting states.
			_bearing = -1000;
			_waterDepth = -1;
			_text.text  = subName + "\n";
			_text.text += _session.getClockMonth() + "/" + _session.getClockDay() + "/" + _session.getClockYear() + "\n\n" ;
			_text.text += "Welcome back! Your results:\n\n";
			switch (Preferences._instance._difficulty) {
			case Preferences.Difficulty.EASY:
				_text.text += "Patrol sunken merchant tonnage: " + GameData._instance._sunkenMerchantsTonnageLastPatrolEasy;
				_text.text += "\nPatrol sunken warship tonnage: " + GameData._instance._sunkenWarshipsTonnageLastPatrolEasy;
				break;
			case Preferences.Difficulty.MEDIUM:
				_text.text += "Patrol sunken merchant tonnage: " + GameData._instance._sunkenMerchantsTonnageLastPatrolMedium;
				_text.text += "\nPatrol sunken warship tonnage: " + GameData._instance._sunkenWarshipsTonnageLastPatrolMedium;
				break;
			case Preferences.Difficulty.HARD:
				_text.text += "Patrol sunken merchant tonnage: " + GameData._instance._sunkenMerchantsTonnageLastPatrolHard;
				_text.text += "\nPatrol sunken warship tonnage: " + GameData._instance._sunkenWarshipsTonnageLastPatrolHard;
				break;
			}
			// Builds a comma-separated medal list in a fixed order; medalAwarded records whether a
			// separator is needed. Example: Bronze Star plus Purple Heart gives "BRONZE STAR,
			// PURPLE HEART".
			string messageMedal   = string.Empty;
			bool   medalAwarded   = false;
			if (_submarine.hasGotMedalNavyCross () == true) {
				medalAwarded   = true;
				messageMedal += "NAVY CROSS";
			}
			if (_submarine.hasGotMedalBronzeStar () == true) {
				if (medalAwarded == true) {
					messageMedal += ", ";
				}
				medalAwarded   = true;
				messageMedal += "BRONZE STAR";
			}
			if (_submarine.hasGotMedalPurpleHeart () == true) {
				if (medalAwarded == true) {
					messageMedal += ", ";
				}
				medalAwarded   = true;
				messageMedal += "PURPLE HEART";
			}
			if (_submarine.hasGotMedalNavyCommendation () == true) {
				if (medalAwarded == true) {
					messageMedal += ", ";
				}
				medalAwarded   = true;
				messageMedal += "NAVY COMMENDATION";
			}
			if (_submarine.hasGotMedalAsiaticPacificCampaign () == true) {
				if (medalAwarded == true) {
					messageMedal += ", ";
				}
				medalAwarded   = true;
				messageMedal += "ASIATIC PACIFIC CAMPAIGN";
			}
			if (_submarine.hasGotMedalCombatInsignia0 () == true) {
				if (medalAwarded == true) {
					messageMedal += ", ";
				}
				medalAwarded   = true;
				messageMedal += "COMBAT INSIGNIA";
			}
			if (_submarine.hasGotMedalCombatInsignia1 () == true) {
				if (medalAwarded == true) {
					messageMedal += ", ";
				}
				medalAwarded   = true;
				messageMedal += "COMBAT INSIGNIA +";
			}
			if (_submarine.hasGotMedalCombatInsignia2 () == true) {
				if (medalAwarded == true) {
					messageMedal += ", ";
				}
				medalAwarded   = true;
				messageMedal += "COMBAT INSIGNIA ++";
			}
			if (_submarine.hasGotMedalCombatInsignia3 () == true) {
				if (medalAwarded == true) {
					messageMedal += ", ";
				}
				medalAwarded   = true;
				messageMedal += "COMBAT INSIGNIA +++";
			}
			if (_submarine.hasGotMedalLegionOfMerrit () == true) {
				if (medalAwarded == true) {
					messageMedal += ", ";
				}
				medalAwarded   = true;
				messageMedal += "LEGION OF MERRIT";
			}
			if (_submarine.hasGotMedalOfHonor () == true) {
				if (medalAwarded == true) {
					messageMedal += ", ";
				}
				medalAwarded   = true;
				messageMedal += "MEDAL OF HONOR";
			}
			// The congratulation is added only when at least one medal was found.
			if (medalAwarded == true) {
				_text.text += "\n\nCongratulations! You've been awarded with\n";
				_text.text += messageMedal;
			}
			_text.Commit();
			gameObject.GetComponent<Renderer>().enabled = true;
		}
		else if (state == StateManager.State.GAME_PATROL_GAME_OVER) {
			_bearing = -1000;
			_waterDepth = -1;
			_text.text = subName + " / United States Navy\n"; 
			_text.text += _session.getClockMonth() + "/" + _session.getClockDay() + "/" + _session.getClockYear() + "\n\n" ; 
			_text.text += "Sir,\n"; 

			// Total tonnage sunk on the last patrol, merchant plus warship, for the current
			// difficulty. A value above 0 selects the honouring text rather than the reproachful
			// one.
			int patrolAllSunkenTonnages = 0;
			switch (Preferences._instance._difficulty) {
			case Preferences.Difficulty.EASY:
				patrolAllSunkenTonnages = GameData._instance._sunkenMerchantsTonnageLastPatrolEasy + GameData._instance._sunkenWarshipsTonnageLastPatrolEasy;
				break;
			case Preferences.Difficulty.MEDIUM:
				patrolAllSunkenTonnages = GameData._instance._sunkenMerchantsTonnageLastPatrolMedium + GameData._instance._sunkenWarshipsTonnageLastPatrolMedium;
				break;
			case Preferences.Difficulty.HARD:
				patrolAllSunkenTonnages = GameData._instance._sunkenMerchantsTonnageLastPatrolHard + GameData._instance._sunkenWarshipsTonnageLastPatrolHard;
				break;
			}
			// Checked in priority order: training battle, destroyed submarine, resources
			// exhausted, then the war's end. If none of these matches, only the salutation and the
			// signature appear.
			if (GameData._instance._isTrainingBattle == true) { 
				_text.text += "so you managed to sink your submarine\n";
				_text.text += "in the training battle. No worries,\n";   
				_text.text += "this won't hurt your carrier!\n";   
				_text.text += "Just try again, I am sure you will\n";   
				_text.text += "become a great commander!\n"; 
				_text.text += "\n";  
				_text.text += "\n";   
			}
			else if (_submarine.isDestroyed () == true) { 
				if (patrolAllSunkenTonnages > 0) {
					_text.text += "we are sorry to hear about your loss.\n";
					_text.text += "Your efforts are highly appreciated!\n";   
					_text.text += "We're really proud of your results.\n";   
					_text.text += "You will be always remembered and\n";   
					_text.text += "honored for your bold and heroic\n";   
					_text.text += "performance!\n";   
					_text.text += "\n";   
				}
				else {
					_text.text += "we are sorry to hear about your loss.\n";
					_text.text += "Even though we appreciate your efforts\n";   
					_text.text += "we cannot honor your performance.\n";   
					_text.text += "For the future we expect you to perform\n";   
					_text.text += "better! I hope you have better luck in\n";   
					_text.text += "your next war patrol!\n";   
					_text.text += "\n";   
				}
			}
			else if (_submarine.ranOutOfResources () == true) {
				// A resource below 1 percent counts as exhausted. Fuel is checked first, then
				// battery, then air. The fuel message does not depend on tonnage.
				if (_submarine.getDieselOilPercent () < 1.0f) {
					_text.text += "we've been informed that you've failed\n";
					_text.text += "to plan your fuel consumption ahead.\n";   
					_text.text += "Therefor we cannot honor your\n";   
					_text.text += "performance.\n";   
					_text.text += "For the future we expect you to plan\n";   
					_text.text += "your mission better and hope you have!\n";   
					_text.text += "better luck in your next war patrol!\n";   
				}
				else if (_submarine.getBatteryPercent () < 1.0f) {
					if (patrolAllSunkenTonnages > 0) {
						_text.text += "we are sorry to hear about your loss.\n";
						_text.text += "Your efforts are highly appreciated!\n";   
						_text.text += "We're really proud of your results.\n";   
						_text.text += "You will be always remembered and\n";   
						_text.text += "honored for your bold and heroic\n";   
						_text.text += "performance!\n";   
						_text.text += "\n";   
					}
					else {
						_text.text += "we are sorry to hear about your loss.\n";
						_text.text += "Even though we appreciate your efforts\n";   
						_text.text += "we cannot honor your performance.\n";   
						_text.text += "For the future we expect you to perform\n";   
						_text.text += "better! I hope you have better luck in\n";   
						_text.text += "your next war patrol!\n";   
						_text.text += "\n";   
					}
				}
				else if (_submarine.getAirPercent () < 1.0f) {
					if (patrolAllSunkenTonnages > 0) {
						_text.text += "we are sorry to hear about your loss.\n";
						_text.text += "Your efforts are highly appreciated!\n";   
						_text.text += "We're really proud of your results.\n";   
						_text.text += "You will be always remembered and\n";   
						_text.text += "honored for your bold and heroic\n";   
						_text.text += "performance!\n";   
						_text.text += "\n";   
						_text.text += "\n";   
					}
					else {
						_text.text += "we are sorry to hear about your loss.\n";
						_text.text += "Even though we appreciate your efforts\n";   
						_text.text += "we cannot honor your performance.\n";   
						_text.text += "For the future we expect you to perform\n";   
						_text.text += "better! I hope you have better luck in\n";   
						_text.text += "your next war patrol!\n";   
						_text.text += "\n"; 
						_text.text += "\n";   
					}
				}
			}
		    else if (_session.getClockYear() == 1945 && _session.getClockMonth () == 5) {
		 	    _text.text += "thank you for your continuous journey.\n";
				_text.text += "Your efforts are highly appreciated!\n";   
				_text.text += "The war is over, you did your job in\n";    
				_text.text += "a glorious and brave manner!\n";   
				_text.text += "You will be always remembered and\n";   
				_text.text += "honored for your bold and heroic\n"; 
				_text.text += "performance!\n"; 	
			}
		
			// Every game-over text ends with this signature.
			_text.text += "SIGNED, Base Commander";
						
			_text.Commit();
			gameObject.GetComponent<Renderer>().enabled = true;
		}
		else {		
			// In all other states the log is hidden and the sentinels are reset.
			_bearing = -1000;
			_waterDepth = -1;
			gameObject.GetComponent<Renderer>().enabled = false;
		}
	}
}

/// <summary>
/// Game state that the menu hands to the patrol: how the patrol starts, shells that hit and the
/// sunken tonnage, kept per difficulty.
/// </summary>
public class GameData
{
	public static GameData _instance = new GameData();

	public int _bulletsHit;
	public bool _shallLoadPreviousGame;
	public bool _isTrainingBattle;

	public int _sunkenMerchantsTonnageCurrentAttackEasy;
	public int _sunkenMerchantsTonnageCurrentAttackMedium;
	public int _sunkenMerchantsTonnageCurrentAttackHard;
	public int _sunkenMerchantsTonnageOverallEasy;
	public int _sunkenMerchantsTonnageOverallMedium;
	public int _sunkenMerchantsTonnageOverallHard;
	public int _sunkenMerchantsTonnageLastPatrolEasy;
	public int _sunkenMerchantsTonnageLastPatrolMedium;
	public int _sunkenMerchantsTonnageLastPatrolHard;

	public int _sunkenWarshipsTonnageCurrentAttackEasy;
	public int _sunkenWarshipsTonnageCurrentAttackMedium;
	public int _sunkenWarshipsTonnageCurrentAttackHard;
	public int _sunkenWarshipsTonnageOverallEasy;
	public int _sunkenWarshipsTonnageOverallMedium;
	public int _sunkenWarshipsTonnageOverallHard;
	public int _sunkenWarshipsTonnageLastPatrolEasy;
	public int _sunkenWarshipsTonnageLastPatrolMedium;
	public int _sunkenWarshipsTonnageLastPatrolHard;
}

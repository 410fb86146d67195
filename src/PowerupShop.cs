/*
 * Shows a pre-race power-up shop with the game frozen. Buy buttons are enabled according to saved
 * money, and free boost or magnet grants are applied once and then cleared from PlayerPrefsData.
 */
using UnityEngine;

public class PowerupShop : MonoBehaviour {
    private PlayerPrefsData playerPrefsData;
	public GameObject powerupMenu;
	private int boostCost = 500;
	private int magnetCost = 200;
	public UIButton buyBoost;
	public UIButton buyMagnet;
	public UILabel txtMoney;
	
	private int money;
	
	private bool bCoinMagnet = false;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
        playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
        powerupMenu.SetActive(true);
		Time.timeScale = 0;
		
		money = playerPrefsData.GetTotalMoney();
		txtMoney.text = ""+money;
		
		// With 300 money only the boost button is disabled. With 100 both are disabled, time
		// resumes and the shop closes at once. With 600 both stay enabled.
		if(money < boostCost && money < magnetCost){
			buyBoost.isEnabled = false;
			buyMagnet.isEnabled = false;
			Time.timeScale = 1;
			powerupMenu.SetActive(false);
		}else if(money < boostCost){
			buyBoost.isEnabled = false;
		}else if(money < magnetCost){
			buyMagnet.isEnabled = false;
		}
		
		// A free boost gives the 2x multiplier at no cost and blocks buying one; the flag is
		// cleared so it applies to one race.
		if(playerPrefsData.GetFreePowerBoostStatus())
		{
			GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>().BoostMultiplier(2);
			buyBoost.isEnabled = false;
			playerPrefsData.SetFreePowerBoostStatus(false);
		}
		if(playerPrefsData.GetFreePowerMagnetStatus())
		{
			bCoinMagnet = true;
			buyMagnet.isEnabled = false;
			playerPrefsData.SetFreePowerMagnetStatus(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Deducts from both the local count and the saved total; disabling the button limits this to
	/// one purchase per shop visit.
	/// </summary>
	public void SetBoost2xMultiplier(){
		if(money >= boostCost){
			GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>().BoostMultiplier(2);
			money -= boostCost;
            playerPrefsData.IncrementTotalMoney(-boostCost);
            txtMoney.text = ""+money;
			buyBoost.isEnabled = false;
		}
	}
	
	public void SetCoinMagnet(){
		if(money >= magnetCost){
			bCoinMagnet = true;
			money -= magnetCost;
            playerPrefsData.IncrementTotalMoney(-magnetCost);
            txtMoney.text = ""+money;
			buyMagnet.isEnabled = false;
		}
	}
	
	public void CloseShop(){
		Time.timeScale = 1;
		powerupMenu.SetActive(false);
	}
	
	public bool GetMagnetStatus(){
		return bCoinMagnet;
	}
}

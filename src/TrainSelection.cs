/*
 * Runs the train selection screen. CurIndex is 1-based and indexes AllCars, AllSpecs and
 * TrainPrices at CurIndex-1. Unlock state is kept per train as the string "true" under
 * "TrainUnlocked" plus the index. Every change (arrows, direct pick, purchase, unlock all) ends in
 * UpdateTrains, which refreshes the visible car, specs and buy UI. GotoLevel saves the choice and
 * loads "Loading" only for an unlocked train.
 */
using UnityEngine;
using UnityEngine.UI;
public class TrainSelection : MonoBehaviour {

	public GameObject[] AllCars;
	public GameObject[] AllSpecs;
	public GameObject PricePatch;
	public Text PriceText;
	public Text MoneyAvail;
	public GameObject BuyButton;
	public GameObject PlayButton;
	public GameObject Lock;
	public GameObject Fshare;

	int CurIndex = 1;
	public int[] TrainPrices;
	public GameObject RopeObj;

	public static TrainSelection instance;
	public GameObject[] smallLocks;




	void Start () {
		instance = this;
		if(!PlayerPrefs.HasKey("SelectedTrain")){
			PlayerPrefs.SetInt("SelectedTrain" , 1);
		}
		CurIndex = PlayerPrefs.GetInt("SelectedTrain");

		// Train 1 is marked unlocked each time this screen starts.
		PlayerPrefs.SetString("TrainUnlocked1" , "true");
		UpdateTrains();

		if(AdManager.instance)
			AdManager.instance.RunActions(AdManager.PageType.Upgrade,PlayerPrefs.GetInt("LevelsUnlocked"),0);
	}

	public void CheckCurrentTrain(int indx){
		CurIndex = indx;
		UpdateTrains();
	}

	void Update () {
		
	}

	public void UpdateIndex(bool inc){
		if(inc){
			CurIndex ++;
		}else{
			CurIndex --;
		}
		// The index is held to 1..15, so AllSpecs and TrainPrices need at least 15 entries.
		CurIndex = Mathf.Clamp(CurIndex , 1 , 15);
		UpdateTrains();
	}

	public void UnlockAllTrains(){
		for(int i = 1 ; i < 16 ; i ++){
			PlayerPrefs.SetString("TrainUnlocked" + i , "true");
		}
		UpdateTrains();
	}

	public void UpdateTrains(){
		RopeObj.SetActive(true);

		MoneyAvail.text = PlayerPrefs.GetInt("TotalMoney").ToString();
		
		// Every car is hidden and only the current one re-shown; if CurIndex-1 is past the end of
		// AllCars, none is shown.
		for(int i = 0 ; i < AllCars.Length ; i ++){
			AllCars[i].SetActive(false);

			if(i == CurIndex-1)
				AllCars[CurIndex - 1].SetActive(true);
		}


		if(PlayerPrefs.GetString("TrainUnlocked" + CurIndex) == "true"){
			Lock.SetActive(false);
			BuyButton.SetActive(false);
			PricePatch.SetActive(false);
			Fshare.SetActive(false);

		}else{
			// A locked train shows its price from TrainPrices along with the buy button and price
			// patch.
			PriceText.text = TrainPrices[CurIndex - 1].ToString();
			BuyButton.SetActive(true);
			PricePatch.SetActive(true);
			Fshare.SetActive(false);

		}

		for(int i = 0 ; i < AllSpecs.Length ; i ++){
			AllSpecs[i].SetActive(false);

		}

		AllSpecs[CurIndex - 1 ].SetActive(true);
	}

	public void ShareToUnlock(){
	}
	
	public void BuyTrain(){
		// With 500 money and a price of 300, 200 remains and the train unlocks; with less than the
		// price, menu 3 opens instead.
		if(PlayerPrefs.GetInt("TotalMoney") >= TrainPrices[CurIndex - 1]){
			PlayerPrefs.SetInt("TotalMoney" , PlayerPrefs.GetInt("TotalMoney") - TrainPrices[CurIndex - 1]);
			PlayerPrefs.SetString("TrainUnlocked" + CurIndex , "true");
			UpdateTrains();
		}else{
			MenuManager.instance.ShowMenu(3);
		}
	}

	public void GotoLevel(){

		if(PlayerPrefs.GetString("TrainUnlocked" + CurIndex) == "true"){
			PlayerPrefs.SetInt("SelectedTrain" , CurIndex);
			Application.LoadLevel("Loading");
		}else{
			Debug.Log("Locked");
			AdManager.instance.BuyItem(1,true, null);
		}

	}
}

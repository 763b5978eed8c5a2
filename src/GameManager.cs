using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's hub: the player's train, the stored level and train, the level's state, scores,
/// texts and panels. One in each level scene.
/// </summary>
public class GameManager : MonoBehaviour 
{
	public static GameManager instance;
	public TrainController trainController;

	[HideInInspector]
	public int SelLevel;
	[HideInInspector]
	public int SelTrain;
	[HideInInspector]
	public bool Crashed;
	[HideInInspector]
	public bool BarricadeHit;
	[HideInInspector]
	public bool HornOn;
	[HideInInspector]
	public bool LeftTurn;
	[HideInInspector]
	public float TrainSpeed;
	[HideInInspector]
	public int DistanceTravelled;

	public int CurSpeedLimit;
	public Text SpeedLimitText;
	public int XP;
	public Text XPText;
	public int coinsCollected;
	public Text coinsCollectTxt;
	public Text GoodTextPop;
	public Text BadTextPop;

	public GameObject LifePanel;
	public GameObject StationPanel;
	public GameObject DoorsOpenButton;
	public GameObject LeftIndicator;
	public GameObject RightIndicator;

	[Header("Help")]
	public GameObject CamRotateHelp;
	public GameObject PinchHelp;
	public GameObject CamHelp;
	public GameObject LeftTurnHelp;
	public GameObject HornZoneHelp;
	public GameObject SignalHelp;
	public GameObject BrakeHelpEnd;
	public GameObject AccelHelp;

	void Awake()
	{
		instance = this;
		SelLevel = PlayerPrefs.GetInt("SelectedLevel");
		SelTrain = PlayerPrefs.GetInt("SelectedTrain");
	}

	void Update()
	{
		// The lead cart's speed, forward or backward.
		TrainSpeed = Mathf.Abs(trainController.FirstCart.Speed);
	}

	/// <summary>Held down by the horn button.</summary>
	public void Horn(bool down)
	{
		HornOn = down;
	}

	public void ShowLifePanel(bool show)
	{
		LifePanel.SetActive(show);
	}

	public void AddXP(int amount)
	{
		XP += amount;
		XPText.text = XP.ToString();
	}

	/// <summary>Shows the message on the good or the bad popup and hides the other.</summary>
	public void ShowtextPop(string message, bool good)
	{
		GoodTextPop.gameObject.SetActive(good);
		BadTextPop.gameObject.SetActive(!good);
		(good ? GoodTextPop : BadTextPop).text = message;
	}

	public void ShowLeftTurnIndicator()
	{
		LeftIndicator.SetActive(true);
		RightIndicator.SetActive(false);
	}

	public void ShowRightTurnIndicator()
	{
		LeftIndicator.SetActive(false);
		RightIndicator.SetActive(true);
	}

	public void HideIndicators()
	{
		LeftIndicator.SetActive(false);
		RightIndicator.SetActive(false);
	}

	/// <summary>Called by the turn slider; TrainEngine links the chosen branch.</summary>
	public void TakeTurn(bool left)
	{
		LeftTurn = left;
	}

	/// <summary>Stops the train, shows the station panel and adds the coins to the stored money.</summary>
	public void StationReached()
	{
		trainController.StopTrain();
		StationPanel.SetActive(true);
		PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + coinsCollected);
	}

	public void ShowDoorsOpenButton()
	{
		DoorsOpenButton.SetActive(true);
	}
}

using UnityEngine;

public class TrainEngine : MonoBehaviour 
{
	float refilCount=0;
		
	void OnCollisionEnter(Collision collision)									//code to check collision of player with obstacles
	{
		if(collision.gameObject.tag=="Barricade")
		{
			GameManager.instance.Crashed=true;
			GameManager.instance.BarricadeHit=true;
			GameManager.instance.ShowLifePanel (true);
			// Untagging keeps the same barricade from crashing the train again on later contacts.
			collision.gameObject.tag = "Untagged";
		}
		else if(collision.gameObject.tag=="SpotBarricade")
		{
			GameManager.instance.Crashed = true;
			GameManager.instance.ShowLifePanel(true);
			collision.gameObject.tag = "Untagged";
		}
	}


	void OnTriggerExit(Collider other)
	{
		
		if(other.name=="HornZoneMain")
		{
			// If the horn sounded inside the zone, OnTriggerStay has already paid out and
			// deactivated it.
			if (GameManager.instance.HornOn == false) //Checked if the horn was not used
			{
				other.gameObject.SetActive(false);
				GameManager.instance.AddXP(-50);
				GameManager.instance.ShowtextPop("Missed to horn : -50XP", false);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		//code for collecting coins..
		if(other.gameObject.tag=="coin")				//checked if the object is tagged coin
		{
			// Deactivating the coin means it can be collected only once.
			other.gameObject.SetActive(false);			// turn of the coin
			print("coin collected,increment coin ");  	//debug message

			// Needs a scene object named CoinSound with an AudioSource.
			GameObject.Find ("CoinSound").GetComponent<AudioSource> ().Play ();
			GameManager.instance.coinsCollected++;
			GameManager.instance.coinsCollectTxt.text = GameManager.instance.coinsCollected.ToString ();
		}

		//code to trigger indicators...very important this block controls the indicator lights at left and right corners of trains
		if(other.name=="LeftTurnIndicator")
			{
				GameManager.instance.ShowLeftTurnIndicator();
			}

		else if(other.name=="RightTurnIndicator")
			{
				GameManager.instance.ShowRightTurnIndicator();
			}

		else if(other.name=="HideIndicators")
			{
				GameManager.instance.HideIndicators();
			}
		else if(other.name=="CamerRotateHelp")  //code to check this section sets of the camera help directions 
			{
				GameManager.instance.CamRotateHelp.SetActive (true);
			}
		else if(other.name=="PinchHelp") //code to check this section sets of the camera help directions 
			{
				GameManager.instance.CamRotateHelp.SetActive (false);
				GameManager.instance.PinchHelp.SetActive (true);
			}
		else if(other.name=="CamHelp")
		{
			GameManager.instance.PinchHelp.SetActive (false);
			// A timeScale of 0 pauses the game while the help panel shows; nothing in this class
			// restores it.
			Time.timeScale = 0;
			GameManager.instance.CamHelp.SetActive (true);
		}
		else if(other.name=="LeftTurnHelp")
			{
			// The left-turn help only shows in level 2.
			if (GameManager.instance.SelLevel == 2)
				{
					Time.timeScale = 0;
					GameManager.instance.LeftTurnHelp.SetActive (true);
				}
			}
		else if(other.name=="HornZoneHelp")
			{
				Time.timeScale = 0;
				GameManager.instance.HornZoneHelp.SetActive (true);
			}
		else if(other.name=="SignalHelp")
			{
				Time.timeScale = 0;
				GameManager.instance.SignalHelp.SetActive (true);
			}
		else if(other.name=="BrakeHelpEnd")
			{
				Time.timeScale = 0;
				GameManager.instance.BrakeHelpEnd.SetActive (true);
			}

					//end of indicator code ,.. kind of long and ugly

		//XP triggers ...code to check speed limits and update XP
		else if(other.tag=="XPTrigger")
				{
					// The comparison is strict, so driving exactly at the limit counts as speeding
					// and costs 5 XP.
					if(GameManager.instance.TrainSpeed<GameManager.instance.CurSpeedLimit)  //checked if driver is in correct speed while passing the points
					{
						GameManager.instance.AddXP(10);
					}
					else
					{
						GameManager.instance.AddXP(-5);	//also if the driver passes while speeding means overshoots limits lol  XP points

					}

				}
		else if(other.GetComponent<SignalXPTrigger>())
			{
				if(other.GetComponent<SignalXPTrigger>().MySignal.SignalOn)		//checked if the signal me bypassing is turn ON..Remember i am saying signal =rail lane
				{
					GameManager.instance.ShowtextPop("Signal Jumped: -50XP",false);
					GameManager.instance.AddXP(-50);
				}
				else
				{
					GameManager.instance.AddXP(100);
					GameManager.instance.ShowtextPop("Signal XP : +100XP",true);
				}
				// Deactivated after scoring, so each signal scores only once.
				other.gameObject.SetActive(false);
		}
		//end of XP triggers							
		else if(other.GetComponent<AITrigger>())	 //code to Trigger the AI trains
		{
			// Only StartMovement triggers act here; other types stay active and do nothing.
			if(other.GetComponent<AITrigger>().TriggerType== AITrigger.eTrigger.StartMovement)
				{
					other.GetComponent<AITrigger>().StartAITrain();
					other.gameObject.SetActive(false);						//start the AItrain by invoking its function and disabling the trigger 
					if (GameManager.instance.SelLevel != 2) 
					{
						GameManager.instance.ShowtextPop ("SIGNAL APPROACING", true);
					}
						
				}
			
		}

		else if (other.GetComponent<CharEnabler>())					//It is to enable/disable players according the player..  after selecting the player in options screen..,..this is used to reduce the poly count
		{
			other.GetComponent<CharEnabler>().EnableCharSet();
		}
		else if(other.tag=="SpeedZone")			//sets the speed limits in minimap and Ui
		{
			// A SpeedZone-tagged collider must carry a SpeedZone component.
			GameManager.instance.CurSpeedLimit=other.GetComponent<SpeedZone>().Limit;
			 GameManager.instance.SpeedLimitText.text=GameManager.instance.CurSpeedLimit.ToString();
		}
	}

	void OnTriggerStay(Collider other)							//watever to do when you remain on the track UI stuff like stoppping and refilling fuels 
	{
		if(other.gameObject.tag=="refillTrigger")				//code to refil stuff
		{
			print("refilling ");
			// Grows by 0.01 each physics step spent inside the trigger; this class does not read
			// it.
			refilCount+=0.01f;
			print (refilCount + "refilling ");
		}
		// The switch only changes while the slider is dragged and the lead cart is on the
		// trigger's entry track. LeftTurn picks the branch.
		if(other.GetComponent<TurnTrigger>() && GameManager.instance.trainController.FirstCart.CurrentTrack.TrackIndex == other.GetComponent<TurnTrigger>().EntryTrack.TrackIndex && TurnSlider.Dragging)  //checked for turns with left and right turn buttons in tracks
		{
			if(GameManager.instance.LeftTurn)
			{
				other.GetComponent<TurnTrigger>().EnableLeft();
			}
			else
			{
				other.GetComponent<TurnTrigger>().EnableRight();
			}
		}

		// The station counts only below speed 20 without a crash. The trigger is deactivated so it
		// fires once.
		if(other.tag=="ParkingTrigger" && GameManager.instance.TrainSpeed<20 && !GameManager.instance.Crashed ) //if you are in this track slow enough and not crashed the station is reached
		{	
				other.gameObject.SetActive(false);
				GameManager.instance.StationReached();
		}
		

		else if(other.name=="HornZoneMain" && GameManager.instance.HornOn ==  true ) //code to switch on the Xp circle ...extra points->hits main bulb then hitting horn button gets extra 100 points
		{
			
			// Deactivated on reward so the bonus is paid only once.
			other.gameObject.SetActive(false);
			GameManager.instance.AddXP(100);
			GameManager.instance.ShowtextPop("Horn Zone XP : +100XP",true);
		}
	}
}

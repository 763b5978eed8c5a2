/*
 * Shows the level-one tutorial popups one at a time, for a master role and a student role. On
 * start the level-one instruction root is hidden, then shown only when the saved "SelectedLevel"
 * preference equals 1. Each public step method except MasterWelcomePopUp calls HideAllLevel1
 * first, so only its own popup stays visible. Two steps also reach the GameManager singleton: one
 * shows the doors-open button and sets time scale to 1, another turns on the accelerator help
 * object.
 */
using UnityEngine;
using UnityEngine.UI;


public class DriverInstructions : MonoBehaviour {


    int selLevel;
    public GameObject level1Instruction;

    [Header("Level1Popups")]
    public GameObject welcomeObjMaster;
    public GameObject welcomeObjStudent;
    public GameObject openDoorObjMaster;
    public GameObject openDoorObjStudent;
    public GameObject tapOpenDoorObjMaster;
    public GameObject tapOpenDoorObjStudent;
    public GameObject tapCloseDoorObjMaster;
    public GameObject tapCloseDoorObjStudent;
    public GameObject sliderStartObjMaster;
    public GameObject sliderStartObjStudent;
    public GameObject masterAccObj;
    public GameObject studentFinishObj;


    // Use this for initialization
    void Start () {
        // The root is hidden before the preference is read, so any other level, including a
        // missing key that reads as 0, leaves it off.
        level1Instruction.SetActive(false);
        selLevel = PlayerPrefs.GetInt("SelectedLevel");
        if (selLevel == 1)
        {
            level1Instruction.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike the other steps this does not hide the rest first, so any popup already visible stays
    /// on screen.
    /// </summary>
    public void MasterWelcomePopUp()
    {
        welcomeObjMaster.SetActive(true);
    }

    public void StudentWelcomePopUp()
    {
        HideAllLevel1();
        welcomeObjStudent.SetActive(true);
    }

    /// <summary>
    /// Every popup field must be assigned in the Inspector, because each one is deactivated here
    /// without a null check.
    /// </summary>
    public void HideAllLevel1()
    {
        welcomeObjMaster.SetActive(false);
        welcomeObjStudent.SetActive(false);
        openDoorObjMaster.SetActive(false);
        openDoorObjStudent.SetActive(false);
        tapOpenDoorObjMaster.SetActive(false);
        tapOpenDoorObjStudent.SetActive(false);
        tapCloseDoorObjMaster.SetActive(false);
        tapCloseDoorObjStudent.SetActive(false);
        sliderStartObjMaster.SetActive(false);
        sliderStartObjStudent.SetActive(false);
        masterAccObj.SetActive(false);
        studentFinishObj.SetActive(false);
    }

    public void MasterOpenDoorIns()
    {
        HideAllLevel1();
        openDoorObjMaster.SetActive(true);
    }
    public void StudenOpenDoorIns()
    {
        HideAllLevel1();
        openDoorObjStudent.SetActive(true);
    }
    public void MasterOpenDoorTapIns()
    {
        HideAllLevel1();
        tapOpenDoorObjMaster.SetActive(true);
        GameManager.instance.ShowDoorsOpenButton();
        // Sets game speed back to normal, undoing a time scale of 0 or any other value set before
        // this step.
        Time.timeScale = 1f;
    }
    public void StudenOpenDoorTapIns()
    {
        HideAllLevel1();
        tapOpenDoorObjStudent.SetActive(true);
    }

    public void MasterOpenCloseTapIns()
    {
        HideAllLevel1();
        tapCloseDoorObjMaster.SetActive(true);
    }
    public void StudenCloseDoorTapIns()
    {
        HideAllLevel1();
        tapCloseDoorObjStudent.SetActive(true);
    }

    public void MasterSliderStart()
    {
        HideAllLevel1();
        sliderStartObjMaster.SetActive(true);
    }

    public void StudentSliderStart()
    {
        HideAllLevel1();
        sliderStartObjStudent.SetActive(true);
    }

    public void MasterAccelHelp()
    {
        HideAllLevel1();
        masterAccObj.SetActive(true);
        GameManager.instance.AccelHelp.SetActive(true);

    }

    public void StudenFinish()
    {
        HideAllLevel1();
        studentFinishObj.SetActive(true);
    }

}

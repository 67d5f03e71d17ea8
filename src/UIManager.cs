/*
 * Drives both the menu and the in-game UI from one class, branching on the loaded scene index. In
 * scene 1 it builds the garage: saved car stats, colours, unlocks, purchases, upgrades and sliding
 * between cars. In scenes above 3 it shows the mission briefing, runs the countdown and forwards
 * pedal buttons to CarUserControl. Persistent state lives in PlayerPrefs under the keys in Data,
 * with per-car keys formed by appending the car index, while the static currentCar and M_Start
 * carry the garage choice and the clock switch. GameManager supplies the time limit through
 * setMTimeCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
public class UIManager : MonoBehaviour {

    public GameObject failedTemp;
    public GameObject completedTemp;
    public Text M_Time;
    //  dialog complete
    public GameObject dialogCompleted;
    public Text txtLostCargo;
    public Text txtReceiv;
    public Text txtDeduct;
    public Text txtTotal;
    //  dialog failed
    public GameObject dialogFailed;
    public  Text txtNotify;
    public GameObject dialogInforGame;
    public Text txtNotifyIngame;
    public Text txtPrice;

    //  buy dialog
    public GameObject dialog;
    public GameObject dialog_2;
    public GameObject mLock;
    public Text txtMoney;
    public GameObject chooseColorGroup, upgradeGroup;
    public Transform viewPoint;
    public GameObject mCamera;
    public GameObject[] carForm;

    /// <summary>
    /// Index of the car shown in the garage, held between 0 and 3 by the next and previous buttons;
    /// static, so it outlasts scene loads.
    /// </summary>
    public static int currentCar;
    public GameObject[] carArray;
    public Image proSpeedCentral, proHandlingCentral, proBrakingCentral;
    public Image proSpeed, proHandling, proBraking;
    public Text txtSpeed, txtHandling, txtBraking;

    [SerializeField]
    private CarUserControl carUserControl;
    /// <summary>
    /// True while a slide between cars is running; Update moves the cars each frame until sleep
    /// clears it.
    /// </summary>
    bool condition;
    /// <summary>
    /// Time of the last next or previous press; sleep clears condition only if 2 seconds have
    /// passed since then, so repeated presses keep the slide going.
    /// </summary>
    float mTime;
    /// <summary>
    /// Runtime stats for the four garage cars, filled in Awake of scene 1 from the saved values.
    /// </summary>
    CarInformation[] carInforArr = new CarInformation[4];
    /// <summary>
    /// Direction of the current slide: true after a next press, false after a previous press.
    /// </summary>
    bool isNext = true;

    public static bool M_Start=false;

    /// <summary>
    /// Seconds left on the level clock, set by GameManager through setMTimeCount.
    /// </summary>
    float M_TimeCount;
    /// <summary>
    /// Completion figures for the dialog; they are only computed when the played level equals the
    /// highest unlocked level, and otherwise keep their earlier values.
    /// </summary>
    float deduct, total, receiv;

    void Awake()

    {
            Screen.SetResolution(1280, 800,true);
        
        if(PlayerPrefs.HasKey(Data.tag_selectedCar))
        {
            currentCar = PlayerPrefs.GetInt(Data.tag_selectedCar);
        }
        else
        {
            currentCar = 0;
        }
        // In gameplay scenes the briefing opens at once; TapToContinue hides it and starts the
        // clock.
        if (Application.loadedLevel > 3)
        {
            if (dialogInforGame != null)
            {
                if (dialogInforGame.activeSelf == false)
                {
                    ShowDialogIngame();
                }
            }
        }

        if (Application.loadedLevel == 1)
        {
            
            // Defaults are written first because the loop below reads the Speed, Handling and
            // Braking keys of each car.
            CreateDataBase();
            ResetChooseCar();
            // Each garage car gets a CarInformation built from its saved stats; carInforArr has
            // four slots.
            for (int i = 0; i < carArray.Length; i++)
            {
                carInforArr[i] = CreateCarInfor(carArray[i], PlayerPrefs.GetFloat(Data.tag_speed + i), PlayerPrefs.GetFloat(Data.tag_handling + i), PlayerPrefs.GetFloat(Data.tag_braking + i));
            }
                
        }
       
    }

    // Use this for initialization
    void Start () {
        if(Application.loadedLevel>3)
        {
            // Only gameplay scenes have a Player-tagged car; the pedal methods below use this
            // reference.
            carUserControl = GameObject.FindGameObjectWithTag("Player").GetComponent<CarUserControl>();
        }
        // Cleared on every scene start so the clock waits for TapToContinue.
        M_Start = false;
        if (Application.loadedLevel == 1)
        {
            LoadCarsColor();
            setInformation(currentCar);
        }
	}

    public void setMTimeCount(float timeLimit)
    {
        M_TimeCount = timeLimit;
    }
    // Update is called once per frame
    void Update () {

        if (txtMoney != null)
        {
            // Refreshes the money label every frame from PlayerPrefs, so purchases and rewards
            // show without other calls.
            txtMoney.text = PlayerPrefs.GetFloat(Data.tag_money).ToString();
        }
        // The clock runs only after TapToContinue, while time remains and where a timer label
        // exists.
        if (M_Start && M_TimeCount > 0 && M_Time != null)
        {
            M_TimeCount -= Time.deltaTime;
            
            // Once the count falls between 0.5 and 1 second it is set to 0 and the failure dialog
            // opens; the zero also stops the countdown, since the guard above needs a positive
            // count.
            if(M_TimeCount>0.5f &&M_TimeCount<1)
            {
                M_TimeCount = 0;
                ShowDialogFailed();
            }
            // The f0 format rounds to whole seconds, so 59.6 shows as 60.
            M_Time.text = M_TimeCount.ToString("f0");
        }

        

        if (Application.loadedLevel == 1)
        {
           
            // During a slide each frame moves the old car and pins the new one at viewPoint, and a
            // new sleep coroutine starts every frame; each one clears condition later only if the
            // last press is 2 seconds old.
            if (condition == true)
            {
                
                if (isNext)
                {
                   
                    NextCar();
                    StartCoroutine(sleep());
                }
                if (!isNext)
                {
                        PreCar();
                        StartCoroutine(sleep());
                }
                
            }

            // Lock value 0 means not bought: show the lock and price and hide the colour and
            // upgrade panels. For an unlocked car only the lock is hidden; the panels stay as the
            // buttons last set them.
            if (PlayerPrefs.GetInt(Data.tag_lock + currentCar) == 0)
            {
                mLock.SetActive(true);
                txtPrice.text = Data.mPriceList[currentCar].ToString();
                chooseColorGroup.SetActive(false);
                upgradeGroup.SetActive(false);
            }
            else
            {
                mLock.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears condition once 2 seconds have passed since the last car button press (mTime).
    /// </summary>
    IEnumerator sleep()
    {
        StartCoroutine(sleep2(currentCar));
        yield return new WaitForSeconds(2f);

        if (Time.time >= mTime + 2)
        {
            condition = false;
        }
    }

    /// <summary>
    /// After half a second hides the car the player moved away from: the one below crCar after a
    /// next press, the one above after a previous press. The index is captured when the coroutine
    /// starts.
    /// </summary>
    IEnumerator sleep2(int crCar)
    {
        if(crCar >=0 && crCar<=3)
        {
            yield return new WaitForSeconds(0.5f);
            if (isNext)
            {
                carArray[crCar - 1].SetActive(false);
            }
            else
            {
                carArray[crCar + 1].SetActive(false);

            }
        }
        
    }

    /// <summary>
    /// Closes the briefing and starts the level clock by setting M_Start.
    /// </summary>
    public void TapToContinue()
    {
        M_Start = true;
        dialogInforGame.SetActive(false);
    }    
    
    /// <summary>
    /// Colour buttons save a code under Car plus the car index and repaint at once: 1 white, 2 red,
    /// 3 yellow, 4 green.
    /// </summary>
    public void YellowClick()
    {
        SaveColor(3, currentCar);
        LoadColor(currentCar);
    }
    public void RedClick()
    {
        SaveColor(2, currentCar);
        LoadColor(currentCar);
    }
    public void GreenClick()
    {
        SaveColor(4, currentCar);
        LoadColor(currentCar);

    }    
    
    public void DefaultClick()
    {
        SaveColor(1, currentCar);
        LoadColor(currentCar);

    }


    /// <summary>
    /// Static, so it needs no instance; CreateDataBase uses it to give every car code 1 on first
    /// run.
    /// </summary>
    public static void SaveColor(int colorNumber,int _carNumber)
    {
        PlayerPrefs.SetInt(Data.tag_car + _carNumber, colorNumber);
    }

    /// <summary>
    /// Tints the first material of carForm for that car; codes outside 1–4, including a missing key
    /// read as 0, leave the colour unchanged.
    /// </summary>
    public void LoadColor(int _carNumber)
    {    
        switch(PlayerPrefs.GetInt(Data.tag_car+ _carNumber))
        {
            case 1:
                     carForm[_carNumber].GetComponent<Renderer>().materials[0].color =  Color.white;
                    break;
            case 2:
                     carForm[_carNumber].GetComponent<Renderer>().materials[0].color = Color.red;
                    break;
            case 3:
                     carForm[_carNumber].GetComponent<Renderer>().materials[0].color = Color.yellow;
                    break;
            case 4:
                     carForm[_carNumber].GetComponent<Renderer>().materials[0].color = Color.green;
                    break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Moves to the next car, stopping at 3: past the end the index is put back and nothing else
    /// runs. Otherwise it repaints, refreshes the stat bars and starts a slide toward the new car.
    /// </summary>
    public void btnNextCar()
    {
        currentCar++;

        if(currentCar > 3)
        {
            currentCar = 3;
        }
        else
        {
            LoadColor(currentCar);
            condition = true;
            isNext = true;
            mTime = Time.time;
            setInformation(currentCar);
        }        
    }
    /// <summary>
    /// Mirror of btnNextCar that stops at 0 and slides the other way.
    /// </summary>
    public void btnPreviousCar()
    {
        currentCar--;

        if(currentCar <0)
        {
            currentCar = 0;
        }
        else
        {
            LoadColor(currentCar);
            condition = true;
            isNext = false;
            mTime = Time.time;
            setInformation(currentCar);
        }
        
    }

    public void btnChooseColor()
    {
        upgradeGroup.SetActive(false);
        chooseColorGroup.SetActive(true);
    }

    public void btnUpgrade()
    {
        chooseColorGroup.SetActive(false);
        upgradeGroup.SetActive(true);

    }

    public void btnBuy()
    {
        dialog.SetActive(true);
    }
    
    /// <summary>
    /// Buys the shown car if saved money covers its price: with 60000 money, car 1 at 50000 leaves
    /// 10000 and sets Lock1 to 1. Otherwise the not-enough-money dialog opens. The confirm dialog
    /// closes in both cases.
    /// </summary>
    public void btnYes()
    {
        dialog.SetActive(false);
        if (PlayerPrefs.GetFloat(Data.tag_money) >= Data.mPriceList[currentCar])
        {
            
            float result = PlayerPrefs.GetFloat(Data.tag_money) - Data.mPriceList[currentCar];
            txtMoney.text = result.ToString();
            PlayerPrefs.SetFloat(Data.tag_money, result);
            PlayerPrefs.SetInt(Data.tag_lock + currentCar, 1);
        }
        else
        {
            dialog_2.SetActive(true);
        }
        
    }   

    public void btnNo()
    {
        dialog.SetActive(false);
    }

    public void btnOk()
    {
        dialog_2.SetActive(false);
    }

    public void btnBack()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    /// <summary>
    /// Only an unlocked car can be chosen; it is saved as the selected car and the next scene in
    /// build order loads.
    /// </summary>
    public void btnPlay()
    {
        if (PlayerPrefs.GetInt(Data.tag_lock + currentCar) == 1)
        {
            PlayerPrefs.SetInt(Data.tag_selectedCar, currentCar);
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    /// <summary>
    /// Each bar is the stat divided by its Data.mMaxValue entry: car 1 shows a speed limit bar of
    /// 400 / 1000 = 0.4 and its current speed on the same scale. The parameter hides the static
    /// currentCar.
    /// </summary>
    public  void setInformation(int currentCar)
    {
        proSpeedCentral.fillAmount = Data.mSpeedListLimit[currentCar] / Data.mMaxValue[0];
        proHandlingCentral.fillAmount = Data.mHandlingListLimit[currentCar] / Data.mMaxValue[1];
        proBrakingCentral.fillAmount = Data.mBrakingListLimit[currentCar] / Data.mMaxValue[2];
        proSpeed.fillAmount = carInforArr[currentCar].getSpeed() / Data.mMaxValue[0];
        proHandling.fillAmount = carInforArr[currentCar].getHandling() / Data.mMaxValue[1];
        proBraking.fillAmount = carInforArr[currentCar].getBraking() / Data.mMaxValue[2];
        txtSpeed.text = carInforArr[currentCar].getSpeed().ToString();
        txtHandling.text = carInforArr[currentCar].getHandling().ToString();
        txtBraking.text = carInforArr[currentCar].getBraking().ToString();

    }

    private CarInformation CreateCarInfor(GameObject _mCar,float _mSpeed,float _mHandling,float _mBraking)
    {
        return new CarInformation(_mCar, _mSpeed, _mHandling, _mBraking);
    }
    
    /// <summary>
    /// Called every frame of a next-slide: pushes the previous car left relative to the camera at
    /// 70 units per second and keeps the new car pinned at viewPoint, activating it if needed.
    /// Needs currentCar of at least 1.
    /// </summary>
    public void NextCar()
    {
        carArray[currentCar - 1].transform.Translate(-Time.deltaTime * 70, 0, 0, mCamera.transform);
        if (carArray[currentCar].activeSelf == false)
        {
            carArray[currentCar].SetActive(true);

        }
        carArray[currentCar].transform.position = viewPoint.transform.position;
    }
    /// <summary>
    /// Same as NextCar in the other direction, moving the car above currentCar to the right.
    /// </summary>
    public void PreCar()
    {
        carArray[currentCar + 1].transform.Translate(Time.deltaTime * 70, 0, 0, mCamera.transform);
        if (carArray[currentCar].activeSelf == false)
        {
            carArray[currentCar].SetActive(true);

        }
        carArray[currentCar].transform.position = viewPoint.transform.position;
    }

    /// <summary>
    /// Each purchase costs 500 and adds a quarter of this car's base-to-limit gap: car 2 speed
    /// gains (600 - 300) * 0.25 = 75, so 300 becomes 375. The new value is saved under Speed plus
    /// the car index, and the label, bar and money update immediately.
    /// </summary>
    public void btnPlusSpeed()
    {
        if (carInforArr[currentCar].getSpeed() < Data.mSpeedListLimit[currentCar] && PlayerPrefs.GetFloat(Data.tag_money) >= 500)
        {
            float result = carInforArr[currentCar].getSpeed() + (Data.mSpeedListLimit[currentCar] - Data.mSpeedList[currentCar]) * Data.plus;
            carInforArr[currentCar].setSpeed(result);
            txtSpeed.text = result.ToString();
            proSpeed.fillAmount = result / Data.mMaxValue[0];
            PlayerPrefs.SetFloat(Data.tag_speed + currentCar, result);
            txtMoney.text = (PlayerPrefs.GetFloat(Data.tag_money) - 500).ToString();
            PlayerPrefs.SetFloat(Data.tag_money, PlayerPrefs.GetFloat(Data.tag_money) - 500);
        }

    }
    /// <summary>
    /// Same scheme for handling: car 0 goes 10, 15, 20, 25, 30.
    /// </summary>
    public void btnPlusHandling()
    {
        if (carInforArr[currentCar].getHandling() < Data.mHandlingListLimit[currentCar] && PlayerPrefs.GetFloat(Data.tag_money) >= 500)
        {
            float result = carInforArr[currentCar].getHandling() + (Data.mHandlingListLimit[currentCar] - Data.mHandlingList[currentCar]) * Data.plus;
            carInforArr[currentCar].setHandling(result);
            txtHandling.text = result.ToString();
            proHandling.fillAmount = result / Data.mMaxValue[1];
            PlayerPrefs.SetFloat(Data.tag_handling + currentCar, result);
            txtMoney.text = (PlayerPrefs.GetFloat(Data.tag_money) - 500).ToString();
            PlayerPrefs.SetFloat(Data.tag_money, PlayerPrefs.GetFloat(Data.tag_money) - 500);
        }

    }
    /// <summary>
    /// Same scheme for braking: car 3 steps by (80 - 60) * 0.25 = 5.
    /// </summary>
    public void btnPlusBraking()
    {
        if (carInforArr[currentCar].getBraking() < Data.mBrakingListLimit[currentCar] && PlayerPrefs.GetFloat(Data.tag_money) >= 500)
        {
            float result = carInforArr[currentCar].getBraking() + (Data.mBrakingListLimit[currentCar] - Data.mBrakingList[currentCar]) * Data.plus;
            carInforArr[currentCar].setBraking(result);
            txtBraking.text = result.ToString();
            proBraking.fillAmount = result / Data.mMaxValue[2];

            PlayerPrefs.SetFloat(Data.tag_braking + currentCar, result);
            txtMoney.text = (PlayerPrefs.GetFloat(Data.tag_money) - 500).ToString();
            PlayerPrefs.SetFloat(Data.tag_money, PlayerPrefs.GetFloat(Data.tag_money) - 500);
        }


    }

    /// <summary>
    /// Writes first-run defaults only where a key is missing, so saved upgrades, colours and
    /// unlocks survive each visit to scene 1. Car 0 is set unlocked every time; cars 1–3 start
    /// locked and money starts at 0.
    /// </summary>
    private void CreateDataBase()
    {
        for (int i = 0; i < 4; i++)
        {
            if (!PlayerPrefs.HasKey(Data.tag_speed + i))
            {
                PlayerPrefs.SetFloat(Data.tag_speed + i, Data.mSpeedList[i]);
            }

            if (!PlayerPrefs.HasKey(Data.tag_handling + i))
            {
                PlayerPrefs.SetFloat(Data.tag_handling + i, Data.mHandlingList[i]);
            }

            if (!PlayerPrefs.HasKey(Data.tag_braking + i))
            {
                PlayerPrefs.SetFloat(Data.tag_braking + i, Data.mBrakingList[i]);
            }
        }
        if (!PlayerPrefs.HasKey(Data.tag_selectedCar))
        {
            PlayerPrefs.SetInt(Data.tag_selectedCar,0);
        }
        if (!PlayerPrefs.HasKey(Data.tag_money))
        {
            PlayerPrefs.SetFloat(Data.tag_money, 0);
        }
        PlayerPrefs.SetInt(Data.tag_lock + "0", 1);
        for (int i = 1; i < 4; i++)
        {
            if (!PlayerPrefs.HasKey(Data.tag_lock + i))
            {
                PlayerPrefs.SetInt(Data.tag_lock + i, 0);
            }
        }

        for (int i = 0; i < 4; i++)
        {
            if (!PlayerPrefs.HasKey(Data.tag_car + i))
            {
                SaveColor(1, i);
            }
        }

    }

    public void LoadCarsColor()
    {
        for (int i = 0; i < 4; i++)//car
        {
            LoadColor(i);
        }

    }

    /// <summary>
    /// Stops the clock, brakes the car and shows the level's briefing text as the failure message.
    /// </summary>
    public void ShowDialogFailed()
    {
        M_Start = false;
        Brake();
        dialogFailed.SetActive(true);
        txtNotify.text = Data.MissionInfor[PlayerPrefs.GetInt(Data.tag_currentLevel)];
    }

    /// <summary>
    /// Pays only when the played level is the highest unlocked one: the payout is the level's money
    /// minus 500 per lost cargo item from cargoCollision.countLost. With 2000 level money and 3
    /// items lost, 2000 - 1500 = 500 is added and the next level unlocks. A payout of 0 or less
    /// still unlocks the level but adds nothing.
    /// </summary>
    public void ShowDialogCompleted()
    {
        M_Start = false;
        Brake();
        if (PlayerPrefs.GetInt(Data.tag_currentLevel) == PlayerPrefs.GetInt(Data.tag_level))
        {
            deduct = cargoCollision.countLost * 500;
            total = PlayerPrefs.GetFloat(Data.tag_levelMoney);
            receiv = total - deduct;
        }
        dialogCompleted.SetActive(true);
        txtLostCargo.text = cargoCollision.countLost.ToString();
        txtDeduct.text = deduct.ToString();
        txtTotal.text = total.ToString();
        txtReceiv.text = receiv.ToString();
        if (PlayerPrefs.GetInt(Data.tag_currentLevel) == PlayerPrefs.GetInt(Data.tag_level))
        {
            PlayerPrefs.SetInt(Data.tag_level, PlayerPrefs.GetInt(Data.tag_level) + 1);
            if (receiv > 0)
            {
                PlayerPrefs.SetFloat(Data.tag_money, PlayerPrefs.GetFloat(Data.tag_money) + receiv);
            }
        }
    }

    /// <summary>
    /// Hides every garage car and shows only the saved selection at viewPoint, so scene 1 opens on
    /// the last chosen car.
    /// </summary>
    public void ResetChooseCar()
    {
        foreach(GameObject go in carArray)
        {
            go.SetActive(false);
        }
        carArray[PlayerPrefs.GetInt(Data.tag_selectedCar)].SetActive(true);
        carArray[PlayerPrefs.GetInt(Data.tag_selectedCar)].transform.position = viewPoint.position;
    }

    /// <summary>
    /// Shows the briefing for the current level; level 0 shows the locked-level message.
    /// </summary>
    public void ShowDialogIngame()
    {
        dialogInforGame.SetActive(true);
        txtNotifyIngame.text = Data.MissionInfor[PlayerPrefs.GetInt(Data.tag_currentLevel)];

    }

    public void clickPlayNow()
    {
        Application.LoadLevel(1);
    }
    public void clickHowToPlay()
    {
        Application.LoadLevel(7);
    }
    public void clickWebsite()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=TorraBex&hl=en");
    }
    public void clickMoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=TorraBex&hl=en");
    }
    /// <summary>
    /// Proceeds only once a level button has stored a level above 0; the -1 written on map load and
    /// the 0 of a locked level both block it.
    /// </summary>
    public void clickRace()
    {
        if (PlayerPrefs.GetInt(Data.tag_currentLevel) > 0)
        {
            Application.LoadLevel(Application.loadedLevel+1);
        }
    }
    /// <summary>
    /// Pedal buttons forward to CarUserControl, which Start assigns only in gameplay scenes.
    /// </summary>
    public void Throttle()
    {
        carUserControl.Throttle();
    }
    public void Brake()
    {
        carUserControl.Brake();
    }
    public void UnThrottle()
    {
        carUserControl.UnThrottle();
    }
    public void UnBrake()
    {

        carUserControl.UnBrake();
    }

    public void btnExit()
    {
        Application.LoadLevel(2);
    }

    public void btnTryAgain()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void btnOKdialogCompleted()
    {
        Application.LoadLevel(2);
    }
    /// <summary>
    /// Returns to scene 1 and calls ADS on the AdsMode component of this same GameObject.
    /// </summary>
    public void btnExitGame()
    {
        Application.LoadLevel(1);
        gameObject.GetComponent<AdsMode>().ADS();
    }

    /// <summary>
    /// Toggles pause; any time scale other than 1 switches back to 1.
    /// </summary>
    public void btnPause()
    {
        Time.timeScale = Time.timeScale == 1 ? 0 : 1;      
    }
}

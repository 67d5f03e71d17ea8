/*
 * Sets up a gameplay scene from saved choices. On Awake it reads the chosen level and car from
 * PlayerPrefs, activates the matching car and cargo, moves the checkpoint to that level's end
 * point, hands the level's time limit to UIManager and tints the car body with its saved colour.
 * Start then hides the object tagged loading in scenes above index 3. The inspector arrays are
 * read by position, so they must be filled in level and car order.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Target moved onto the current level's end_position entry in EnableCargo.
    /// </summary>
    public Transform checkpoint;
    /// <summary>
    /// One cargo object per level at index level - 1; only the current level's entry is activated.
    /// </summary>
    public GameObject[] cargo;
    /// <summary>
    /// Playable cars by car index 0–3; EnableCar activates the selected one.
    /// </summary>
    public GameObject[] carArr;
    /// <summary>
    /// Renderers, by car index, whose first material receives the saved colour.
    /// </summary>
    public GameObject[] carFormArr;
    public Transform[] end_position;
    public UIManager mUIManager;
    int currentLV;
    void Awake()
    {
        currentLV = PlayerPrefs.GetInt(Data.tag_currentLevel);
        EnableCar();
        EnableCargo();
        // Uses the same saved car index as EnableCar, so the tinted body belongs to the car that
        // was activated.
        LoadColor(PlayerPrefs.GetInt(Data.tag_selectedCar));
    }

    // Use this for initialization
    void Start () {
        // Scenes above index 3 are the gameplay scenes that LoadingProcess loads (4, 5 or 6).
        if (Application.loadedLevel > 3)
        {
            if(GameObject.FindWithTag("loading").activeSelf==true)
            {
                GameObject.FindWithTag("loading").SetActive(false);
            }
        }
    }
    
    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Activates carArr[n] for a saved car 0–3; any other value leaves every car inactive. A
    /// missing key reads as 0 and selects the first car.
    /// </summary>
    void EnableCar()
    {
        switch (PlayerPrefs.GetInt(Data.tag_selectedCar))
        {
            case 0:
                carArr[0].SetActive(true);
                break;
            case 1:
                carArr[1].SetActive(true);
                break;
            case 2:
                carArr[2].SetActive(true);
                break;
            case 3:
                carArr[3].SetActive(true);
                break;
            default:
                break;
        }
    }

    void EnableCargo()
    {
        // Level n uses index n - 1 in end_position, cargo and Data.mTimeList; level 3, for
        // example, moves the checkpoint to end_position[2], activates cargo[2] and sets a
        // 60-second limit. Values outside 1–10, including 0 and the -1 written by Level.Awake,
        // change nothing.
        switch (PlayerPrefs.GetInt(Data.tag_currentLevel))
        {
            case 1:
                checkpoint.position = end_position[0].position;
                cargo[0].SetActive(true);
                mUIManager.setMTimeCount(Data.mTimeList[0]);
                break;
            case 2:
                checkpoint.position = end_position[1].position;
                cargo[1].SetActive(true);
                mUIManager.setMTimeCount(Data.mTimeList[1]);
                break;
            case 3:
                checkpoint.position = end_position[2].position;
                cargo[2].SetActive(true);
                mUIManager.setMTimeCount(Data.mTimeList[2]);
                break;
            case 4:
                checkpoint.position = end_position[3].position;
                cargo[3].SetActive(true);
                mUIManager.setMTimeCount(Data.mTimeList[3]);
                break;
            case 5:
                checkpoint.position = end_position[4].position;
                cargo[4].SetActive(true);
                mUIManager.setMTimeCount(Data.mTimeList[4]);
                break;
            case 6:
                checkpoint.position = end_position[5].position;
                cargo[5].SetActive(true);
                mUIManager.setMTimeCount(Data.mTimeList[5]);
                break;
            case 7:
                checkpoint.position = end_position[6].position;
                cargo[6].SetActive(true);
                mUIManager.setMTimeCount(Data.mTimeList[6]);
                break;
            case 8:
                checkpoint.position = end_position[7].position;
                cargo[7].SetActive(true);
                mUIManager.setMTimeCount(Data.mTimeList[7]);
                break;
            case 9:
                checkpoint.position = end_position[8].position;
                cargo[8].SetActive(true);
                mUIManager.setMTimeCount(Data.mTimeList[8]);
                break;
            case 10:
                checkpoint.position = end_position[9].position;
                cargo[9].SetActive(true);
                mUIManager.setMTimeCount(Data.mTimeList[9]);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Colour codes match UIManager.LoadColor: 1 white, 2 red, 3 yellow, 4 green, stored under Car
    /// plus the car index. Any other code keeps the material's current colour, and only the
    /// renderer's first material is tinted.
    /// </summary>
    public void LoadColor(int _carNumber)
    {
        switch (PlayerPrefs.GetInt(Data.tag_car + _carNumber))
        {
            case 1:
                carFormArr[_carNumber].GetComponent<Renderer>().materials[0].color = Color.white;
                break;
            case 2:
                carFormArr[_carNumber].GetComponent<Renderer>().materials[0].color = Color.red;
                break;
            case 3:
                carFormArr[_carNumber].GetComponent<Renderer>().materials[0].color = Color.yellow;
                break;
            case 4:
                carFormArr[_carNumber].GetComponent<Renderer>().materials[0].color = Color.green;
                break;
            default:
                break;
        }
    }

}

/*
 * Runs a four-step control tutorial in a dialog. Each Next click moves an index forward, shows
 * that step's text and changes which control object is visible. Awake fills the text array before
 * Start opens the dialog and loads step 0. Finish hides the dialog and the steering object, then
 * starts a countdown that Update lowers each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayTutorial : MonoBehaviour {
    [SerializeField]
    private GameObject btnNext;
    [SerializeField]
    private GameObject btnFinish;
    [SerializeField]
    private GameObject dialog;
    [SerializeField]
    private Text txtTutorial;
    [SerializeField]
    private Text txtTimeContrain;
    [SerializeField]
    private GameObject steering;
    [SerializeField]
    private GameObject brake;
    [SerializeField]
    private GameObject throttle;
    [SerializeField]
    private GameObject gear;

    private string[] tutorialText;
    private int currentTutorial;
    private bool isCount;

    /// <summary>
    /// Awake overwrites this with 250 before any Update runs.
    /// </summary>
    private float timeCount = 120;

    void Start()
    {
        dialog.SetActive(true);
        loadTutorial();
    }
	void Awake () {
        setTutorialText();
        isCount = false;
        timeCount = 250;
	}
	
	void Update ()
    {
        if (isCount)
        {
            timeCount -= Time.deltaTime;
            // Clamps at zero instead of going negative; for example, 0.01 left minus a 0.02 frame
            // gives 0.
            if (timeCount < 0)
            {
                timeCount = 0;
            }
        }
	}
    public void NextClick()
    {
        currentTutorial ++;
        // Index 3 is the last of the four texts, so reaching it swaps Next for Finish. Any further
        // click is clamped back to 3, which keeps tutorialText[currentTutorial] in range.
        if (currentTutorial == 3)
        {
            btnNext.SetActive(false);
            btnFinish.SetActive(true);
        }
        if (currentTutorial>3)
        {
            currentTutorial = 3;
        }

        loadTutorial();
    }

    public void FinishClick()
    {
        dialog.SetActive(false);
        steering.SetActive(false);
        isCount = true;

    }

    public void btnExit()
    {
        Application.LoadLevel(0);
    }

    public void loadTutorial()
    {
        txtTutorial.text = tutorialText[currentTutorial];
        switch (currentTutorial)
        {
            case 0:
                {
                    throttle.SetActive(true);
                    break;
                }
            case 1:
                {
                    throttle.SetActive(false);
                    brake.SetActive(true);
                    break;
                }
            case 2:
                {
                    brake.SetActive(false);
                    gear.SetActive(true);
                    break;
                }
            // Each case hides the previous step's control and shows the current one, so the
            // visibility stays right only when steps run in order from 0 to 3.
            case 3:
                {
                    gear.SetActive(false);
                    steering.SetActive(true);
                    break;
                }
            default:
                break;
        }        
    }

    public void setTutorialText()
    {
        string s1 = "Throttle: Touch to move your truck, touch and hold as long as you can if you want to move faster. Because the gear is automatic.";
        string s2 = "Brake: Firstly, move your truck and then touch on this button to slow your truck. If you want, hold it until your truck was stopped.";
        string s3 = "GearBox: You can touch to change the movement of orientation, forward or backward, and then touch on Throttle to test.";
        string s4 = "Steering Wheel: Spinning to change steering angle, but firstly, you need to touch Throttle button to have a better looking";

        tutorialText = new string[] { s1, s2, s3, s4 };
    }
}

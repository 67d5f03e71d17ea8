/*
 * Counts contacts for a cargo piece and opens the failure dialog through the canvas's UIManager,
 * using a threshold that depends on the current level read from PlayerPrefs. countLost is static,
 * so all cargo pieces add to one shared count of pieces that have hit the terrain, and each
 * instance's Start resets it to zero.
 */
using UnityEngine;

public class cargoCollision : MonoBehaviour {
	private bool isDroped; 
	public static int countLost;
	public UIManager mUIManager;
    private int currentLV;
    private int countCollision;
    public GameObject fire;

	void Start () {
        currentLV = PlayerPrefs.GetInt(Data.tag_currentLevel);
		countLost = 0;
        countCollision = 0;
        isDroped = false;
		mUIManager = GameObject.FindWithTag ("canvas").GetComponent<UIManager> ();
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnCollisionEnter(Collision col){
        countCollision++;
		// isDroped lets each piece add to countLost only on its first terrain hit.
		if(col.gameObject.tag.Equals("terrain") &&!isDroped) {
            countLost++;

            isDroped = true;
            
            // Each level has its own threshold: on level 4 the seventh piece to land fails the
            // level, while on level 7 the second one does.
            if ((currentLV >= 1 && currentLV <= 3) && countLost >= 6)
            {
                mUIManager.ShowDialogFailed();
            }
            else if (currentLV == 4 && countLost >= 7)
            {
                mUIManager.ShowDialogFailed();
            }
            else if (currentLV == 5 && countLost >= 6)
            {
                mUIManager.ShowDialogFailed();
            }
            else if (currentLV == 6 && countLost >= 8)
            {
                mUIManager.ShowDialogFailed();
            }
            else if (currentLV == 7 && countLost >= 2)
            {
                mUIManager.ShowDialogFailed();
            }

            //Mission 10 : Knock Some Item
            else if (currentLV == 10 && countLost >= 2)
            {
                mUIManager.ShowDialogFailed();
            }

		}

        // countCollision counts every contact of this piece, whatever the tag. Levels 8 and 10
        // fail on this count, and level 10 fails only when a fire object is assigned.
        if (currentLV == 8 && countCollision >= 8)
        { 
            mUIManager.ShowDialogFailed();
        }

        if (currentLV == 10 && countCollision >= 20)
        {
            if (fire)
            {
                fire.SetActive(true);
                mUIManager.ShowDialogFailed();
            }
        }
	}
}

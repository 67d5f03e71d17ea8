/*
 * Opens the completed dialog when the truck enters an "end" trigger. On level 9, the sixth
 * collision with anything other than checkpoint, cargo or terrain objects opens the failed dialog.
 */
using UnityEngine;

public class truckCollision : MonoBehaviour {
	private int countCollision;
	UIManager mUIManager;

	void Awake(){
		mUIManager = GameObject.FindWithTag ("canvas").GetComponent<UIManager> ();
		countCollision = 0;
	}

	
	void Update () {
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag.Equals ("end")) {
			mUIManager.ShowDialogCompleted();		
		}
	}
	void OnCollisionEnter(Collision col){
        if (col.gameObject.tag.Equals("checkpoint") || col.gameObject.tag.Equals("cargo") || col.gameObject.tag.Equals("terrain")) { }
        else
        {
            countCollision++;

            if (PlayerPrefs.GetInt (Data.tag_currentLevel) == 9 && countCollision >= 6) {
                mUIManager.ShowDialogFailed();				
            }
        }
	}
}

using UnityEngine;
using UnityEngine.UI;

public class updateMissionInfor : MonoBehaviour {
	public Text theMission;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The saved level is used as the index into MissionInfor. A negative level leaves the text
		// unchanged.
		if (PlayerPrefs.GetInt(Data.tag_currentLevel) > 0) {
			theMission.text = Data.MissionInfor[PlayerPrefs.GetInt(Data.tag_currentLevel)];
		} else if (PlayerPrefs.GetInt(Data.tag_currentLevel) == 0) {
			theMission.text = Data.MissionInfor[0];
		} 

	}
}

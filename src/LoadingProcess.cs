/*
 * Shows a loading bar and, after 1.5 seconds, loads the gameplay scene for the chosen level: scene
 * 4 for levels 1–4, 5 for levels 5–7 and 6 for levels 8–10. DontDestroyOnLoad keeps this object
 * alive across that scene change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingProcess : MonoBehaviour {
    [SerializeField]
    private Image process;
    private float M_Percent = 0;
    int currentLV;
    // Use this for initialization
    void Start () {
        currentLV = PlayerPrefs.GetInt(Data.tag_currentLevel);
        StartCoroutine(Gaming());
        DontDestroyOnLoad(this.gameObject);
    }

    IEnumerator Gaming()
    {
        yield return new WaitForSeconds(1.5f);

        if (PlayerPrefs.HasKey(Data.tag_currentLevel)) // Has the game been played before?
        {
            if (currentLV >= 1 && currentLV <= 4)
            {
                Application.LoadLevel(4);
            }
            if (currentLV >= 5 && currentLV <= 7)
            {
                Application.LoadLevel(5);
            }
            if (currentLV >= 8 && currentLV <= 10)
            {
                Application.LoadLevel(6);
            }
        }
    }

    // Update is called once per frame
    void Update () {
        if (M_Percent >= 100f)
        {
            return;
        }
        if (M_Percent < 97)
        {
            // Fills at 70 percent per second up to 97, about 1.4 seconds; the jump to 100 happens
            // only once no object named bgSound is found.
            M_Percent += Time.deltaTime *70;
            process.fillAmount = M_Percent / 100;
        }
        if(!GameObject.Find("bgSound"))
        {
            M_Percent = 100;
            process.fillAmount = M_Percent / 100;

        }
        if(M_Percent>=100)
        {
            M_Percent =100;
        }

    }
}

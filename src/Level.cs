/*
 * Backs one level button on the level map: it hides its lock once the saved highest level reaches
 * it, and on selection records the level and reward for the next scene.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    [SerializeField]
    private int mission;
    [SerializeField]
    private int level;
    [SerializeField]
    private float money;
    [SerializeField]
    private int star;
    [SerializeField]
    private GameObject lockObj;

    private void Awake()
    {
        if(PlayerPrefs.HasKey(Data.tag_level) == false)
        {
            PlayerPrefs.SetInt(Data.tag_level, 1);
        }
        // Reset to -1 on each map load, so clickRace stays blocked until a button stores a level
        // above 0.
        PlayerPrefs.SetInt(Data.tag_currentLevel, -1);
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so a level unlocked elsewhere shows as open without reloading.
        if (level <=PlayerPrefs.GetInt(Data.tag_level))
        {
            lockObj.SetActive(false);
        }
    }
    public void CurrentLevel()
    {
        if(level > PlayerPrefs.GetInt(Data.tag_level))
        {
            // A locked level stores 0, which clickRace rejects and which selects the locked-level
            // briefing.
            PlayerPrefs.SetInt(Data.tag_currentLevel,0);
            PlayerPrefs.SetFloat(Data.tag_levelMoney, 0);
        }
        else
        {
            PlayerPrefs.SetInt(Data.tag_currentLevel,level);
            PlayerPrefs.SetFloat(Data.tag_levelMoney,money);   
        }
    }
}

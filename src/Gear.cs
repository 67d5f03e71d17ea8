/*
 * Toggles the player car between forward and reverse, swapping the gear icon and passing 1 or -1
 * to CarUserControl.ChangeGear.
 */
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine;

public class Gear : MonoBehaviour {
    
    [SerializeField]
    private Sprite[] gearSprite;
    [SerializeField]
    private CarUserControl carUserControl;   
    [SerializeField]
    private Image m_GearBox;
    

    int currentGear = 1;

	// Use this for initialization
	void Start () {
        carUserControl = GameObject.FindGameObjectWithTag("Player").GetComponent<CarUserControl>();
    }
	public void ChangeGear()
    {
        // Flips between 1 and -1; sprite 1 marks reverse and sprite 0 forward.
        currentGear = currentGear == -1 ? 1 : -1;
        m_GearBox.sprite = gearSprite[currentGear == -1 ? 1 : 0];
        
        carUserControl.ChangeGear(currentGear);
    }
}

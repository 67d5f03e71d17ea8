// Stand-in for the ad service's component: ADS() only says that an ad shows now.
using System;
using UnityEngine;

public class AdsMode : MonoBehaviour
{
    public void ADS()
    {
        Console.WriteLine("An ad shows now.");
    }
}

using UnityEngine;

/// <summary>
/// Speed, handling and braking of one garage car. UIManager keeps one per car and writes each
/// upgrade through it.
/// </summary>
public class CarInformation {

    private GameObject mCar;
    private float mSpeed;
    private float mHandling;
    private float mBraking;

    public CarInformation(GameObject _mCar, float _mSpeed, float _mHandling, float _mBraking)
    {
        mCar = _mCar;
        mSpeed = _mSpeed;
        mHandling = _mHandling;
        mBraking = _mBraking;
    }

    public float getSpeed()
    {
        return mSpeed;
    }

    public void setSpeed(float _mSpeed)
    {
        mSpeed = _mSpeed;
    }

    public float getHandling()
    {
        return mHandling;
    }

    public void setHandling(float _mHandling)
    {
        mHandling = _mHandling;
    }

    public float getBraking()
    {
        return mBraking;
    }

    public void setBraking(float _mBraking)
    {
        mBraking = _mBraking;
    }
}

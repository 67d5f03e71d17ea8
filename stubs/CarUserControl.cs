// Stand-in for CarUserControl of Unity's standard vehicle asset, with the five members that the game
// added to it. It drives plainly, with no physics: while the throttle is held the speed rises, the
// brake brings it down to 0, and each frame the car moves along its forward axis by
// gear x speed x deltaTime.
using System;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarUserControl : MonoBehaviour
    {
        const float acceleration = 10, deceleration = 30;
        float speed;
        int gear = 1;
        bool throttle, brake;

        public void Throttle() { throttle = true; }
        public void UnThrottle() { throttle = false; }
        public void Brake() { brake = true; }
        public void UnBrake() { brake = false; }
        public void ChangeGear(int gear) { this.gear = gear; }

        void Update()
        {
            if (throttle) speed += acceleration * Time.deltaTime;
            if (brake) speed = Math.Max(0, speed - deceleration * Time.deltaTime);
            transform.position += transform.rotation * new Vector3(0, 0, gear * speed * Time.deltaTime);
        }
    }
}

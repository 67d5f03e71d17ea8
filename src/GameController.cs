/*
 * Spawns the player's car from a prefab list at a start point and keeps its speed, turn, brake and
 * status values in a private struct. Each frame after that, it points a follow camera at the
 * spawned car's "focus" child. The camera gets a target only once Start has run SetInfo and the
 * car exists.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    public enum GameStatus
    {
        Ready, Start, Over, Pause, Restart, Resume
    }

    public enum CarStatus
    {
        isForward, isBrake, isLeftMove, isRightMove
    }

    struct Car
    {
        public GameObject car;
        public float moveSpeed;
        public float turnSpeed;
        public bool brake;
        public CarStatus status;
    }

    [SerializeField]
    GameObject[] m_CarList;
    [SerializeField]
    Transform m_StartPosition;
    [SerializeField]
    FollowCamera m_FollowCamera;

    GameStatus sys_GameStatus;
    Car m_MyCar;
    Car[] m_AICar;

    int m_CurrentCar;
    // Use this for initialization
    void Start ()
    {
        m_CurrentCar = 0;
        m_MyCar = new Car();
        SetInfo(ref m_MyCar, 0, 0, false, CarStatus.isForward);

        sys_GameStatus = GameStatus.Ready;
    }

    void LateUpdate()
    {
        if (m_MyCar.car)
        {
            m_FollowCamera.SetTarget(m_MyCar.car.transform.FindChild("focus"));
        }
    }

    void SetInfo(ref Car m_Car, float _moveSpeed, float _turnSpeed, bool _brake, CarStatus _status)
    {
        // The prefab is picked by m_CurrentCar, so that index must be set first; Start sets it to
        // 0, which gives the first prefab.
        m_Car.car = Instantiate(m_CarList[m_CurrentCar], m_StartPosition.position, m_StartPosition.rotation) as GameObject;
        m_Car.moveSpeed = _moveSpeed;
        m_Car.turnSpeed = _turnSpeed;
        m_Car.brake = _brake;
        m_Car.status = _status;
    }

    public GameStatus GetGameStatus()
    {
        return sys_GameStatus;
    }
}

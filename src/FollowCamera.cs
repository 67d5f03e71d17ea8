using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed offset from its target, which GameController sets each frame.
/// </summary>
public class FollowCamera : MonoBehaviour {

    [SerializeField]
    private Vector3 offset;

    private Transform target;

    public void SetTarget(Transform _target)
    {
        target = _target;
    }

    void LateUpdate()
    {
        // Nothing to follow until a target is set.
        if (target)
        {
            transform.position = target.position + offset;
        }
    }
}

/*
 * Orbits target's position about world up at 30 degrees each second.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public Transform target;

    void FixedUpdate()
    {
        transform.RotateAround(target.position, Vector3.up, 30 * Time.deltaTime);
    }

}

/*
 * Keeps a static reference to the last bike woken and moves its transform onto the checkpoint's
 * position and rotation.
 */
using UnityEngine;

public class BikeControl : MonoBehaviour
{
    public static BikeControl intance;
    public Transform checkPoint;

    void Awake()
    {
        intance = this;
    }

    public void resetCar_at_CheckPoint()
    {
        transform.position = checkPoint.position;
        transform.rotation = checkPoint.rotation;
    }
}

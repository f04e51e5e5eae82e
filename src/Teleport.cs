/*
 * Shifts the player's parent object by a fixed offset: once on entering the trigger, or, when
 * detectRotation is set, on every stay frame while its yaw lies within a range.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public Vector3 teleportTo;
    public bool detectRotation;
    public float rotation1;
    public float rotation2;

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !detectRotation)
        {
            other.transform.parent.position += teleportTo;
            Debug.Log("TP");
        }
    }

    public void OnTriggerStay(Collider other)
    {
        
        if (other.CompareTag("Player") && detectRotation)
        {
            Vector3 eulerRotation = other.transform.parent.eulerAngles;
            // Example: with bounds 90 and 180, a yaw of 135 shifts the body; eulerAngles.y is read
            // in degrees from 0 to 360.
            if(eulerRotation.y >= rotation1 && eulerRotation.y <= rotation2)
            {
                other.transform.parent.position += teleportTo;
                Debug.Log("TP_RT");
            }
        }
    }

}

/*
 * A player touch raises the shared win flag that PlayerMovement handles.
 */
using UnityEngine;

public class WINcakeTouch : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerMovement.WIN = true;
        }
    }
}

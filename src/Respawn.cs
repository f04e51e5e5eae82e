/*
 * Moves the touching player's parent object to the target point, two units above it.
 */
using UnityEngine;

public class Respawn : MonoBehaviour
{
	public Transform teleportTo;

	public void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			other.transform.parent.position = teleportTo.position + new Vector3(0,2,0);
			Debug.Log("RESPAWN");
		}
	}
}

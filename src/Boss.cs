/*
 * Each time the player enters this trigger, raises the boss animator's "level" integer by one and
 * plays the attached audio.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public Animator boss;

    private void OnTriggerEnter(Collider other) 
    {
        if (other.CompareTag("Player"))
        {
            boss.SetInteger("level", boss.GetInteger("level")+1);
            transform.GetComponent<AudioSource>().Play();
        }       
    }
}

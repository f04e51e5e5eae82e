/*
 * Plays a random footstep from the run or walk set, chosen by whether Fire1 is held, and only
 * while the player is grounded.
 */
using UnityEngine;

public class StepPlay : MonoBehaviour
{
    public AudioSource[] StepA;
    public AudioSource[] RunA;
    public bool Run;

    public void PlayWalkSound()
    {
        if (PlayerMovement.Grounded)
        {
            int this_step = 0;
            if (Run)
            {
                // Random.Range with ints excludes the upper bound, so any index of a non-empty
                // array can be picked.
                this_step = Random.Range(0, RunA.Length);
                RunA[this_step].Play();

            }
            else
            {
                this_step = Random.Range(0, StepA.Length);
                StepA[this_step].Play();
                      
            }
        }
    }

    
    
    private void Update()
    {
        if (Input.GetButton("Fire1"))
        {
            Run = true;
        }
        else
        {
            Run = false;
        }
    }
}

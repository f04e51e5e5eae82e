/*
 * Drives the player body with physics-based walking, sprinting, jumping and extra gravity, and
 * runs the pause, start and credits screens. Grounded is static so StepPlay can read it, and WIN
 * is static so WINcakeTouch can set it for FixedUpdate to pick up. While IsPaused is true, the
 * body is pinned to PausePos on every physics step, so each screen method sets PausePos together
 * with IsPaused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody PlayerRB;
    public float Speed = 2.0f;
    public float JumpH = 10.0f;
    public float AddGravity = 5.0f;
    public static bool Grounded = true;
    public static bool WIN = false;
    public Animator WalkWob;
    public Animator Boss;

    /// <summary>
    /// Starts true, so the player stays frozen until StartGame is called.
    /// </summary>
    public bool IsPaused = true;
    public bool CanPause;
    public Animator ScreenAnim;
    public Vector3 PausePos;

    public AudioSource JumpA;
    public AudioSource FallA;
    public AudioSource Welc;
    public AudioSource Cant;
    /// <summary>
    /// Set by a jump and cleared on the next wall landing, so landing sounds play after a jump but
    /// not after walking off an edge.
    /// </summary>
    public bool JumpDetect;

    public GameObject pauseMenu;

    public AudioSource click;

    private void OnCollisionEnter(Collision collision)
    {
        // Only colliders whose parent is tagged wall count as ground.
        if (collision.transform.parent.CompareTag("wall"))
        {
            Grounded = true;
            if(JumpDetect)
            {
                FallA.Play();
                JumpA.Play();
                JumpDetect = false;
            }
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (collision.transform.parent.CompareTag("wall"))
        {
            // Restores grounding when one wall's exit cleared Grounded while another wall is still
            // touched.
            if (!Grounded)
            {
                Grounded = true;
            }
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.transform.parent.CompareTag("wall"))
        {
            Grounded = false;
            
        }
    }

    private void Update()
    {
        if(!IsPaused)
        {
            // Jump is read in Update because GetButtonDown is true only for the frame the button
            // went down, which can fall between fixed steps.
            if (Input.GetButtonDown("Jump") && Grounded)
            {
                PlayerRB.AddRelativeForce(0, JumpH, 0, ForceMode.Impulse);
                JumpA.Play();
                JumpDetect = true;
            }
        }

        // Cancel toggles pause only once StartGame has set CanPause, and no longer after a win
        // clears it.
        if (Input.GetButtonDown("Cancel") && CanPause)
        {
            if(IsPaused)
            {
                UnPauseGame();
            }
            else
            {
                PauseTheGame();
            }
        }
    }

    private void FixedUpdate()
    {
        if (!IsPaused)
        {
            if (Input.GetKey("w"))
            {
                WalkWob.SetBool("walk", true);
                if (Input.GetButton("Fire1"))
                {
                    // Holding Fire1 sprints with 1.5 times the force, for example 3 instead of 2
                    // with the default Speed, and a 1.5 animation speed.
                    PlayerRB.AddRelativeForce(0, 0, Speed * 1.5f, ForceMode.Force);
                    WalkWob.SetFloat("speed", 1.5f);


                }
                else
                {
                    PlayerRB.AddRelativeForce(0, 0, Speed, ForceMode.Force);
                    WalkWob.SetFloat("speed", 1f);
                }



            }
            else
            {
                WalkWob.SetBool("walk", false);
                WalkWob.SetFloat("speed", 0);
            }
            // Extra downward acceleration in the body's local frame, applied on every unpaused
            // physics step.
            PlayerRB.AddRelativeForce(0, -AddGravity, 0, ForceMode.Acceleration);
        }
        else
        {
            // Overwriting the position on every physics step holds the body in place while paused.
            transform.position = PausePos;
        }

        if(WIN)
        {
            // Cleared first so the win sequence starts only once; unpausing lets the body move for
            // two seconds until WINgame resets the boss and CreditTrigger pauses it again.
            WIN = false;

            StartCoroutine(WINgame());

            CanPause = false;
            UnPauseGame();

        }
    }

    private void LockCursor()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void PauseTheGame()
    {
        IsPaused = true;
        // Stores the current position so FixedUpdate keeps the body there.
        PausePos = transform.position;
        pauseMenu.SetActive(true);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    public void UnPauseGame()
    {
        IsPaused = false;
        PausePos = Vector3.zero;
        pauseMenu.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }


    public IEnumerator WINgame()
    {
        

        yield return new WaitForSeconds(2);

        Boss.SetTrigger("reset");
        Boss.SetInteger("level", 1);
        

        CreditTrigger();
    }

    public IEnumerator GameStart()
    {


        // Welc plays 5 seconds after StartGame, and Cant plays 15 seconds after that.
        yield return new WaitForSeconds(5);

        Welc.Play();

        yield return new WaitForSeconds(15);

        Cant.Play();
    }

    public void CreditTrigger()
    {
        click.Play();
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        ScreenAnim.SetTrigger("credits");
        IsPaused = true;
        // Pins the body at this point while the credits screen shows.
        PausePos = new Vector3(90, 0, 0);
    }

    public void StartGame()
    {
        click.Play();
        CanPause = true;
        LockCursor();
        Cursor.visible = false;
        ScreenAnim.SetTrigger("play");
        IsPaused = false;
        PausePos = Vector3.zero;
        StartCoroutine(GameStart());
    }

    public void ExitGame()
    {
        Application.Quit();
        click.Play();
    }

    public void Twitter()
    {
        Application.OpenURL("https://twitter.com/SampleStudio");
    }
}

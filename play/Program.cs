/*
 * Runs the game without a window, driven by typed lines. The top-level loop hands each line to one
 * Scene. The Scene turns the line's words into input, trigger messages and a frame count, then
 * runs those frames. It prints one status line with the body's pose, pause and cursor state,
 * grounding and animator values. The Scene builds every object once, fills the scripts' fields and
 * keeps a table of objects by name for "touch". Input is static and cleared after each frame, so a
 * line's keys and mouse movement reach only its first frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

var scene = new Scene();
string line;
// Stops at end of input, or once Application.isPlaying is false, as after "exit".
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
    scene.Line(line);
}

// Does the engine's part for this game: builds the scene, fills the scripts' fields and runs a frame a typed line.
public class Scene
{
    public readonly PlayerMovement player;
    public readonly CamMovement look;
    public readonly StepPlay steps;
    public readonly Animator walkWob, boss, screen;
    public readonly Collider playerCollider;
    public readonly Dictionary<string, GameObject> objects = new();
    readonly Collision ground = new();
    bool grounded;

    public Scene()
    {
        SceneManager.LoadScene();
        var body = new GameObject("Player");
        player = body.AddComponent<PlayerMovement>();
        player.PlayerRB = body.AddComponent<Rigidbody>();
        player.WalkWob = walkWob = Add<Animator>("Model");
        player.Boss = boss = Add<Animator>("Boss");
        player.ScreenAnim = screen = Add<Animator>("Screen");
        player.JumpA = Add<AudioSource>("JumpA");
        player.FallA = Add<AudioSource>("FallA");
        player.Welc = Add<AudioSource>("Welc");
        player.Cant = Add<AudioSource>("Cant");
        player.click = Add<AudioSource>("click");
        player.pauseMenu = new GameObject("PauseMenu");
        player.pauseMenu.SetActive(false);
        // The collider carries the "Player" tag and hangs under the body. The tests show that
        // triggers ignore a collider without this tag.
        playerCollider = Add<Collider>("PlayerCollider");
        playerCollider.gameObject.tag = "Player";
        playerCollider.transform.parent = body.transform;

        look = Add<CamMovement>("Camera");
        look.mouseXInputName = "Mouse X";
        look.mouseYInputName = "Mouse Y";
        look.mouseSensitivity = 100;
        look.playerBody = body.transform;

        // The footstep player sits on the same object as the walk animator.
        steps = walkWob.gameObject.AddComponent<StepPlay>();
        steps.StepA = new[] { Add<AudioSource>("Step1"), Add<AudioSource>("Step2"), Add<AudioSource>("Step3") };
        steps.RunA = new[] { Add<AudioSource>("Run1"), Add<AudioSource>("Run2") };

        Add<Boss>("boss").boss = boss;
        // The boss trigger gets its own audio source, which the tests hear as "sound: boss" on
        // each touch.
        objects["boss"].AddComponent<AudioSource>();
        var respawn = Add<Respawn>("respawn");
        // The target sits at (0, 5, -10). The tests expect a touch to leave the body at z = -10
        // and about y = 7.
        respawn.teleportTo = new GameObject("RespawnPoint").transform;
        respawn.teleportTo.position = new Vector3(0, 5, -10);
        Add<Teleport>("teleport").teleportTo = new Vector3(10, 0, 0);
        // This teleport also checks yaw. The tests show it firing at yaw 90, inside 90 to 180, and
        // not at yaw 0.
        var turn = Add<Teleport>("turn");
        turn.teleportTo = new Vector3(0, 0, 10);
        turn.detectRotation = true;
        turn.rotation1 = 90;
        turn.rotation2 = 180;
        Add<WINcakeTouch>("cake");

        var wall = new GameObject("Walls") { tag = "wall" };
        // The ground hangs under an object tagged "wall". Every collision message Frame sends
        // passes this ground.
        ground.transform = new GameObject("Ground").transform;
        ground.transform.parent = wall.transform;
    }

    /// <summary>
    /// Adds T to a new object under the given name. Reusing a name replaces the earlier entry in
    /// objects.
    /// </summary>
    T Add<T>(string name) where T : Component, new()
    {
        var component = new GameObject(name).AddComponent<T>();
        objects[name] = component.gameObject;
        return component;
    }

    public void Line(string line)
    {
        // Reads the words left to right. "mouse", "sens" and "wait" take the next one or two words
        // as numbers. A missing word makes the index run past the array, and a word that is not a
        // number makes float.Parse throw.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        bool step = false;
        for (int i = 0; i < words.Length; i++)
        {
            switch (words[i])
            {
                case "w":
                case "Fire1": Input.held.Add(words[i]); break;
                case "Jump":
                case "Cancel": Input.down.Add(words[i]); break;
                case "mouse":
                    Input.axes["Mouse X"] = float.Parse(words[++i]);
                    Input.axes["Mouse Y"] = float.Parse(words[++i]);
                    break;
                case "start": player.StartGame(); break;
                case "exit": player.ExitGame(); break;
                case "twitter": player.Twitter(); break;
                case "sens": look.ChangeSens(float.Parse(words[++i])); break;
                case "step": step = true; break;
                // Matches only when the next word names a known object. Otherwise "touch" falls to
                // default as an unknown word, and the name after it is read as a word too.
                case "touch" when i + 1 < words.Length && objects.TryGetValue(words[i + 1], out var trigger):
                    trigger.SendMessage("OnTriggerEnter", playerCollider);
                    trigger.SendMessage("OnTriggerStay", playerCollider);
                    i++;
                    break;
                // Turns seconds into frames. With a delta time of 0.02, "wait 2" gives 100 frames.
                // The last "wait" in a line wins, and "wait 0" runs no frame but still prints the
                // status.
                case "wait": frames = (int)Math.Round(float.Parse(words[++i]) / Time.deltaTime); break;
                default: Console.WriteLine("unknown word: " + words[i]); break;
            }
        }
        for (int f = 0; f < frames; f++)
        {
            Frame();
        }
        // The footstep plays once, after all of the line's frames.
        if (step)
        {
            steps.PlayWalkSound();
        }
        var body = player.transform;
        Console.WriteLine($"t={Time.time:0.00} pos={body.position} yaw={body.eulerAngles.y:0.##} pitch={look.transform.eulerAngles.x:0.##}"
            + $" paused={player.IsPaused} menu={player.pauseMenu.activeSelf} cursor={Cursor.lockState} visible={Cursor.visible}"
            + $" grounded={PlayerMovement.Grounded} {Values(walkWob)} {Values(boss)} {Values(screen)}");
    }

    // The ground at y = 0 holds the body and tells it of the contact.
    void Frame()
    {
        GameObject.Frame();
        Input.held.Clear();
        Input.down.Clear();
        Input.axes.Clear();
        var body = player.transform;
        bool touching = body.position.y <= 0;
        if (touching)
        {
            // The ground clamps the body to y = 0 and removes only downward speed, so a jump's
            // upward speed survives.
            body.position.y = 0;
            player.PlayerRB.velocity.y = Math.Max(player.PlayerRB.velocity.y, 0);
        }
        if (touching || grounded)
        {
            // Touching and grounded sends Stay. Touching alone sends Enter. Grounded alone means
            // the body just left the ground, so it sends Exit. Neither sends nothing.
            player.gameObject.SendMessage(!touching ? "OnCollisionExit" : grounded ? "OnCollisionStay" : "OnCollisionEnter", ground);
        }
        grounded = touching;
    }

    static string Values(Animator animator)
    {
        // Prints an animator like "Model[speed=1 walk=False]", its name followed by each stored
        // value.
        return animator.gameObject.name + "[" + string.Join(" ", animator.values.Select(v => v.Key + "=" + v.Value)) + "]";
    }
}

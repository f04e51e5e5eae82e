/*
 * Turns mouse input into first-person look: vertical movement pitches this camera, horizontal
 * movement turns the player body, and pitch is held within 90 degrees either way.
 */
using UnityEngine;

public class CamMovement : MonoBehaviour
{
    public void ChangeSens(float sens)
    {
        mouseSensitivity = sens;
    }

    public string mouseXInputName;
    public string mouseYInputName;
    public float mouseSensitivity;

    public Transform playerBody;

    /// <summary>
    /// Running total of applied pitch input, kept between -90 and 90 degrees.
    /// </summary>
    private float xAxisClamp;

    private void Awake()
    {
        xAxisClamp = 0.0f;
    }

    private void LockCursor()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    private void Update()
    {
        CameraRotation();
    }

    private void CameraRotation()
    {
        // Scaling by deltaTime keeps turn speed per second the same at any frame rate.
        float mouseX = Input.GetAxis(mouseXInputName) * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis(mouseYInputName) * mouseSensitivity * Time.deltaTime;

        xAxisClamp += mouseY;

        // Example: a total of 88 plus input 5 gives 93, so the total becomes 90, this frame's
        // pitch is dropped and the camera's x angle is set to 270.
        if (xAxisClamp > 90.0f)
        {
            xAxisClamp = 90.0f;
            mouseY = 0.0f;
            ClampXAxisRotationToValue(270.0f);
        }
        else if (xAxisClamp < -90.0f)
        {
            xAxisClamp = -90.0f;
            mouseY = 0.0f;
            ClampXAxisRotationToValue(90.0f);
        }

        transform.Rotate(Vector3.left * mouseY);
        playerBody.Rotate(Vector3.up * mouseX);

        
    }

    private void ClampXAxisRotationToValue(float value)
    {
        Vector3 eulerRotation = transform.eulerAngles;
        eulerRotation.x = value;
        transform.eulerAngles = eulerRotation;
    }
}

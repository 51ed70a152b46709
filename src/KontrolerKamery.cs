/*
 * Mouse-look: each frame adds scaled mouse movement to the stored yaw and pitch, clamps pitch to
 * ±90 degrees and turns the camera by both. nogiTransform receives only the yaw, so it follows
 * horizontal turning without tilting.
 */
using UnityEngine;

public class KontrolerKamery : MonoBehaviour
{
    float sensX = 400, sensY = 400;
    float xRot, yRot;

    public Transform nogiTransform;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        Rotacja();
    }

    void Rotacja()
    {
        // Scaling by deltaTime and a sensitivity of 400 turns a raw axis value of 1 at 60 fps into
        // about 6.7 degrees.
        float mouseX = Input.GetAxisRaw("Mouse X") * Time.deltaTime * sensX;
        float mouseY = Input.GetAxisRaw("Mouse Y") * Time.deltaTime * sensY;

        yRot += mouseX;
        xRot -= mouseY;

        xRot = Mathf.Clamp(xRot, -90f, 90f);

        transform.rotation = Quaternion.Euler(xRot, yRot, 0);
        nogiTransform.rotation = Quaternion.Euler(0, yRot, 0);
    }
}

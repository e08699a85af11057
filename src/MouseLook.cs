/*
 * Turns the object about its vertical axis by horizontal mouse movement each frame, scaled by
 * sensitivityX, with axes choosing how the turn is applied.
 */
using UnityEngine;

/// MouseLook rotates the transform based on the mouse delta.
[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {
    public enum RotationAxes {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2,
    }
    public RotationAxes axes;
    public float sensitivityX = 15F;
    public float minimumX = -360F;
    public float maximumX = 360F;
    private float rotationY = 0F;
    void Update() {
        if (axes == RotationAxes.MouseXAndY) {
            float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
            // Sets all three angles at once: pitch from rotationY, roll zero, yaw accumulated.
            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
        else if (axes == RotationAxes.MouseX) {
            // Adds yaw on top of the current rotation, keeping any tilt.
            transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
        }
    }
}

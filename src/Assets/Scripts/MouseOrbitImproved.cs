/*
 * Orbits a camera around a target at a set distance, turning yaw and pitch from touch drags and
 * clamping the pitch between yMinLimit and yMaxLimit. In game it finds the target by tag and picks
 * the touch to read so that the steering-wheel finger is skipped; outside the game any touch turns
 * it. Dragging needs FG_Object_Rotating._isRotating, and camera_state 1 in game fixes the pitch at
 * yMaxLimit.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class MouseOrbitImproved : MonoBehaviour
{

    public Transform target;
    public float distance = 5.0f;
    public float xSpeed = 120.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    public float distanceMin = 0.5f;
    public float distanceMax = 15f;

    private float x = 0.0f;
    private float y = 0.0f;
    public float yDefault;

    private Rigidbody rigidbody;

    public bool inGame;
    public GameObject free_camera_arrows;

    // Use this for initialization
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        // The pitch read from the transform is replaced by yDefault, so the starting pitch comes
        // from the inspector.
        y = yDefault;

        rigidbody = GetComponent<Rigidbody>();

        // Make the rigid body not change rotation
        if (rigidbody != null)
        {
            // Freezing rotation stops physics from turning a Rigidbody that this script rotates
            // directly.
            rigidbody.freezeRotation = true;
        }
    }

    void LateUpdate()
    {
        if (target == null && inGame == true)
        {
            target = GameObject.FindWithTag("FreeCameraTarget").transform;
        }

        if (target)
        {
            // Index into Input.touches for the drag, or -1 for none; with two touches and the
            // wheel holding touch id 0, the second touch (index 1) turns the camera.
            int touch_actived = -1;

            if (Input.touchCount == 0)
            {
                touch_actived = -1;
            }

            else if(Input.touchCount == 1)
            {
                if (FG_Steering_Wheel.touch_id == 0)
                {
                    touch_actived = -1;
                }

                else
                {
                    touch_actived = 0;
                }
            }


            else if (Input.touchCount == 2)
            {

                if (FG_Steering_Wheel.touch_id == 0)
                {
                    touch_actived = 1;
                    
                }

                else
                {
                    touch_actived = 0;
                }
                
            }

            else
            {
                touch_actived = -1;
            }
            

            if (inGame == false)
            {
                if (Input.touchCount > 0)
                {
                    touch_actived = 0;
                }
            }





            if (FG_Object_Rotating._isRotating == true && touch_actived != -1)
            {

                if (inGame == true && free_camera_arrows.activeInHierarchy == true)
                {
                    free_camera_arrows.SetActive(false);
                }
                
                // Yaw speed grows with distance and pitch speed does not; the 0.02 factor scales
                // the per-frame finger movement.
                x += Input.touches[touch_actived].deltaPosition.x * xSpeed * distance * 0.02f;
                y -= Input.touches[touch_actived].deltaPosition.y * ySpeed * 0.02f;
            }

            y = ClampAngle(y, yMinLimit, yMaxLimit);
            // Camera Direction System
            Quaternion rotation = Quaternion.Euler(inGame && FG_UIFunctions_Game.camera_state == 1 ? yMaxLimit : y, x, 0);

            // Objective Distance System
            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
            // Places the camera distance units behind the target along the rotation; with no
            // rotation, a target at the origin and distance 5 the camera sits at (0, 0, -5).
            Vector3 position = rotation * negDistance + target.position;

            // Direction And Distance Applying
            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Wraps the angle by at most one 360 step and then clamps it, so 400 becomes 40 before
    /// Mathf.Clamp applies.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
        {
            angle += 360;
        }

        if (angle > 360)
        {
            angle -= 360;
        }

        return Mathf.Clamp(angle, min, max);
    }
}

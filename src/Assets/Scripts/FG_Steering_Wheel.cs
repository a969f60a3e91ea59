/*
 * Turns a horizontal drag on the wheel's half of the screen into a steering value from -1 to 1,
 * which FG_Car_Controller reads in the same frame. Each Update picks the first touch on the
 * wheel's side, adds its horizontal delta to an angle clamped to ±max_angle, and turns the wheel
 * image by that angle. The angle snaps back to 0 in any frame with no such touch. While hide is
 * set, the image is disabled and touches are ignored; Start clears hide for each new scene.
 */
using UnityEngine;
using UnityEngine.UI;

// ========================================================================================
// FG_Steering_Wheel
// ========================================================================================

public class FG_Steering_Wheel : MonoBehaviour
{
    // ----------------------------------------------------------------------------------------
    // State (hide: pause and end of level, touch_id: the wheel's finger in Input.touches)
    // ----------------------------------------------------------------------------------------
    public static bool hide = false;
    /// <summary>
    /// Reset to -1 every Update, so it names a finger only for the current frame.
    /// </summary>
    public static int touch_id = -1;

    // ----------------------------------------------------------------------------------------
    // Steering handed on to FG_Car_Controller (-1 full left, 1 full right)
    // ----------------------------------------------------------------------------------------
    public static float steering = 0.0f;

    public float max_angle = 450.0f;
    /// <summary>
    /// The wheel's turn in degrees, kept across frames while the same side is touched; one unit of
    /// drag adds one degree.
    /// </summary>
    float angle = 0.0f;

    // ========================================================================================
    // Start
    // ========================================================================================
    void Start()
    {
        hide = false;
    }

    // ========================================================================================
    // Update
    // ========================================================================================
    void Update()
    {
        GetComponent<Image>().enabled = !hide;
        touch_id = -1;

        // The wheel's half of the screen: left in control mode 0, right in control mode 1
        for (int i = 0; i < Input.touchCount && hide == false; i++)
        {
            if ((Input.touches[i].position.x < Screen.width / 2) == (FG_UIFunctions.control_mode == 0))
            {
                touch_id = i;
                break;
            }
        }

        if (touch_id != -1)
        {
            // At 400 degrees, a drag of 80 gives 480, which is clamped to 450, so steering becomes
            // 1.
            angle = Mathf.Clamp(angle + Input.touches[touch_id].deltaPosition.x, -max_angle, max_angle);
        }

        else
        {
            angle = 0.0f;
        }

        // For example, 225 / 450 gives 0.5, half steering to the right.
        steering = angle / max_angle;
        transform.eulerAngles = new Vector3(0.0f, 0.0f, -angle);
    }
}

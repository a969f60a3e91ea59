/*
 * Drives the player's car forward along its heading while a pedal touch is held and the level's
 * game_state is 0. It steers by FG_Steering_Wheel.steering and scales both the step and the turn
 * by FG_UIFunctions_Game.gear. The pedal is any touch on the half of the screen that
 * FG_UIFunctions.control_mode does not give to the wheel. While the car overlaps a trigger, the
 * static fields report whether the car lies wholly inside it and how far its rotation is from the
 * trigger's. Any collision sets game_state to 2, which stops the driving in Update.
 */
using UnityEngine;

// ========================================================================================
// FG_Car_Controller
// ========================================================================================

public class FG_Car_Controller : MonoBehaviour
{
    // ----------------------------------------------------------------------------------------
    // Parking (finish_state: the car stands in the spot, successful_angle: degrees off its heading)
    // ----------------------------------------------------------------------------------------
    public static bool finish_state = false;
    /// <summary>
    /// Leaving the trigger clears only finish_state, so this keeps the last angle measured.
    /// </summary>
    public static float successful_angle = 0.0f;

    public float speed = 5.0f;
    public float turn_speed = 60.0f;

    // ========================================================================================
    // Start
    // ========================================================================================
    void Start()
    {
        // Statics outlive a scene load, so without this reset a new level would begin with the
        // previous level's finish.
        finish_state = false;
    }

    // ========================================================================================
    // Update
    // ========================================================================================
    void Update()
    {
        if (FG_UIFunctions_Game.game_state == 0 && Pedal_Pressed() == true)
        {
            // With gear 1 and deltaTime 0.02, way is 0.02: the car moves 0.1 units and turns 1.2
            // degrees at full steering. A negative gear would reverse both the step and the turn.
            float way = FG_UIFunctions_Game.gear * Time.deltaTime;

            // Rebuilding the angles with x and z at zero keeps the car level, so only its heading
            // changes.
            transform.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y + FG_Steering_Wheel.steering * turn_speed * way, 0.0f);
            // forward is read after the turn, so each step follows the new heading.
            transform.position = transform.position + transform.forward * (speed * way);
        }
    }

    // The pedals' half of the screen: the half without the wheel
    bool Pedal_Pressed()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Mode 1 puts the pedals on the left, where x < width/2 (640 at 1280 wide). Mode 0
            // puts them on the right, where both sides compare false.
            if ((Input.touches[i].position.x < Screen.width / 2) == (FG_UIFunctions.control_mode == 1))
            {
                return true;
            }
        }

        return false;
    }

    // ========================================================================================
    // Parking Spot & Crash
    // ========================================================================================
    void OnTriggerStay(Collider other)
    {
        float distance = Vector3.Distance(transform.position, other.transform.position);

        // This needs both colliders to be SphereColliders. With a car of radius 1 and a spot of
        // radius 2.5, finish_state is true only while the centres are at most 1.5 apart.
        finish_state = distance + GetComponent<SphereCollider>().radius <= ((SphereCollider)other).radius;
        // This is measured against the trigger's rotation, in degrees from 0 to 180: a car turned
        // 30 degrees from a spot at 0 gives 30.
        successful_angle = Quaternion.Angle(transform.rotation, other.transform.rotation);
    }

    void OnTriggerExit(Collider other)
    {
        finish_state = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Any collision, with anything, ends the drive, because Update moves the car only in state
        // 0.
        FG_UIFunctions_Game.game_state = 2;
    }
}

// Stands in for the player's car control: each physics step it drives the car's Rigidbody in the control
// mode chosen in GamePlayValues.
using UnityEngine;

public class CarUserControl : MonoBehaviour
{
    const float Speed = 15, TurnSpeed = 60;
    public bool b;                     // the brake, held by the brake button
    public UINController uiController; // the on-screen driving buttons
    Rigidbody body;

    void Awake() => body = GetComponent<Rigidbody>();

    void FixedUpdate()
    {
        float steer, drive;
        if (GamePlayValues.isSteeringControl)
        {
            steer = CrossPlatformInput.GetAxis("Horizontal");
            drive = CrossPlatformInput.GetAxis("Vertical");
        }
        else
        {
            steer = GamePlayValues.isAccelerometerControl ? Input.acceleration.x
                : (uiController.isMoveRight ? 1 : 0) - (uiController.isMoveLeft ? 1 : 0);
            drive = (uiController.isMoveForward ? 1 : 0) - (uiController.isMoveBackward ? 1 : 0);
        }
        if (body.isKinematic) return;
        if (b) { body.velocity = Vector3.zero; return; }
        transform.Rotate(Vector3.up * steer * TurnSpeed * Time.deltaTime);
        body.velocity = transform.forward * drive * Speed;
    }
}

using UnityEngine;


    /// <summary>
    /// Reads input every frame and passes a camera-relative move direction and the jump state to
    /// Ball on each physics step.
    /// </summary>
    public class BallUserControl : MonoBehaviour
    {
        private   Ball ball;                         // Reference to the ball controller.
        private   Vector3 move;                             // the world-relative desired move direction, calculated from the joystick/keyboard and what the camera is looking at.
        private   Transform cam;                            // A reference to the main camera in the scenes transform
        private   Vector3 camForward;                       // The current forward direction of the camera
        private bool jump;                                 // whether the jump button is currently pressed


        private void Awake() {
            //Set up the reference.
            ball = GetComponent<Ball>();

            // get the transform of the main camera
            if (Camera.main != null) {
            cam = Camera.main.transform;
            } else {
            Debug.LogWarning(
                "Warning: no main camera found. Ball needs a Camera tagged \"MainCamera\", for camera-relative controls.");
            }
        }


        /// <summary>
        /// Input is read here and used only in FixedUpdate, so the last values read before a
        /// physics step are the ones applied.
        /// </summary>
        private void Update()
        {
            // Get the axis and jump input.
            jump = CrossPlatformInput.GetButton ("Jump");


            float h = CrossPlatformInput.GetAxis ("Horizontal");
            float v = CrossPlatformInput.GetAxis ("Vertical");

            // calculate move direction
            if (cam != null) {
            // calculate camera relative direction to move:
            camForward = Vector3.Scale(cam.forward, new Vector3(1, 0, 1)).normalized;
            // camForward is flattened onto the ground, so camera tilt does not shrink forward
            // input. Normalizing keeps diagonal input at unit length, and zero input stays zero.
            move = (v*camForward + h*cam.right).normalized;
            } else {
            // we use world-relative directions in the case of no main camera
            move = (v*Vector3.forward + h*Vector3.right).normalized;
            }



        }


        // Fixed update is called in sync with physics
        private void FixedUpdate()
        {

            // Call the Move function of the ball controller
            ball.Move(move, jump);


        }


    }

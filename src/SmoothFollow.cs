using System;
using UnityEngine;

    /// <summary>
    /// Camera that follows behind a target with damped rotation and height
    /// </summary>

    public class SmoothFollow : MonoBehaviour
    {



        public  Transform target;
        public  float distance = 10.0f;
        public  float height = 5.0f;
        public  float heightDamping = 2.0f;
        public  float rotationDamping = 3.0f;
        /// <summary>
        /// Extra yaw in degrees added to the target's heading. 0 keeps the camera directly behind,
        /// and 52.29 swings it round toward the side.
        /// </summary>
        public float angle;


        [AddComponentMenu("Camera-Control/Smooth Follow")]
        void LateUpdate () {
            // Early out if we don't have a target
            if (!target) return;
			
            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            // height is an offset above the target, not an absolute height.
            float wantedHeight = target.position.y + height;
			
            // LerpAngle wraps through 0/360, so going from 350 to 10 turns 20 degrees, not 340.
            // With rotationDamping 3 at 50 fps, each frame closes about 6% of the gap.
            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle+ angle, rotationDamping * Time.deltaTime);			
			
            // Damp the height
            currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			
            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
			
            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Only yaw and height are damped. The x-z distance is rebuilt from the target every
            // frame, so the camera never trails in distance.
            transform.position -= currentRotation * Vector3.forward * distance;
			
            // Set the height of the camera
            transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
			
            // Always look at the target
            transform.LookAt (target);
        }
    }

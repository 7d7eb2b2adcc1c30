/*
 * Detects when the player's vehicle sits fully inside a parking spot by tracking four trigger
 * flags, then runs a timed hand-off: the body is frozen and the camera moves to a higher, angled
 * view, and seven seconds later control returns, the arrow points at the criminal car and the
 * timer starts. A parking message is shown at that point and hidden three seconds later. Update
 * starts both coroutines by watching the flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



    public class Parking : MonoBehaviour
    {
        public bool isFront, isBack, isRight, isLeft, isParked;
        public Text parkingText;
        public SmoothFollow                  sm;
        public GameObject                    parking;
        public Rigidbody                     rb;
        public GameObject                    criminalCar;
        public ArrowScript                   arrow;
        public GameObject                    timeController;
        public GameObject                    timertext;
        public bool                          isToAvoidExecutions;

        void Start()
        {
    
        }

        void Update()
        {


               
                // All four sides must be inside at once; isToAvoidExecutions is never cleared in
                // this code, so the sequence starts only once.
                if (isFront && isBack & isRight && isLeft && !isToAvoidExecutions)
                {
                isToAvoidExecutions  = true;
                rb.isKinematic      = true;
                criminalCar.gameObject.SetActive(true);
                sm.height           = 4.8f;
                sm.distance         = 8.91f;
                sm.angle            = 52.29f;
                StartCoroutine(ParkingWait());


         
                }

                if (isParked)
                {
                // Cleared before starting Wait so the three-second hide starts once, not every
                // frame.
                isParked = false;
                StartCoroutine(Wait());
                }

        }

        /// <summary>
        /// Trigger colliders named Front, Back, Right and Left each set their own flag; other names
        /// are ignored.
        /// </summary>
        void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.name == "Front")
            {
                isFront = true;

            }
            if (collider.gameObject.name == "Back")
            {
                isBack = true;

            }
            if (collider.gameObject.name == "Right")
            {
                isRight = true;
        
            }
            if (collider.gameObject.name == "Left")
            {
                isLeft = true;
     
            }


        }

        void OnTriggerExit(Collider collider)
        {
            if (collider.gameObject.name == "Front")
            {
                isFront = false;
            }

            if (collider.gameObject.name == "Back")
            {
                isBack = false;

     
            }

            if (collider.gameObject.name == "Right")
            {
                isRight = false;
        
            }
            if (collider.gameObject.name == "Left")
            {
                isLeft = false;
     
            }
        }

        //*  for isParked Setactive Text true
        IEnumerator ParkingWait()
        {
            // The camera and the frozen body hold for seven seconds before play resumes.
            yield return new WaitForSeconds(7);

            parkingText.gameObject.SetActive(true);
            parking.gameObject.SetActive(false);
            rb.isKinematic              = false;
            sm.height                   = 4.09f;
            sm.angle                    = 0;
            sm.distance                 = 7.53f;
            arrow.target                = criminalCar.transform;
            timeController.gameObject.SetActive(true);
            timertext.gameObject.SetActive(true);
            // Only front and back are cleared here; right and left keep their values until their
            // triggers exit.
            isFront                     = false;
            isBack                      = false;
            isParked                    = true;
        }
        //* hide the parking text after a delay
        IEnumerator Wait()
        {
            yield return new WaitForSeconds(3);
            parkingText.gameObject.SetActive(false);
        }
    }

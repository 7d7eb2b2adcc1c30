using UnityEngine;
using UnityEngine.UI;

    /// <summary>
    /// Counts down minutes and seconds and marks the level failed once the countdown reaches 0:0.
    /// </summary>
    public class TimeController : MonoBehaviour
    {
        public Text timerText;
        public float secondsRemaining;
        public float minuites;
        public bool isLvlfld;

    // Use this for initialization
    void Start ()
        {
            // First decrement after 1 second, then one every second.
            InvokeRepeating("secondsTimeRemaining",1,1);
        }
    
        // Update is called once per frame
        void Update ()
        {
            //if seconds ramaining is zero and it reached the minuites with out executing class Then method will excute
            if (secondsRemaining == 0 && minuites!=0)
            {

                // Borrows a minute when the seconds reach zero, so 2 : 0 becomes 1 : 59.
                minuites--;
                secondsRemaining = 59;

            }

            // when timer reaches zero and not executed another method then method will escute once
            if(minuites == 0 && secondsRemaining == 0 && !isLvlfld)
            {
                Debug.Log("time end");
                GamePlayValues.isLevelFailed = true;
                timerText.gameObject.SetActive(false);
                // Stops this block from running again on later frames.
                isLvlfld = true;
            }
            // Values are not zero-padded, for example "1 : 5".
            timerText.text = "Time Remaining " + minuites +" : " + secondsRemaining;  //*  to show text after time remaining
        }


    //base on invoken method every second
    void secondsTimeRemaining()
    {
        secondsRemaining -- ;
    }

}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CriminalScript : MonoBehaviour {

    public SmoothFollow sm; //Import camera script
    public Rigidbody rb1; //Import player's rigidbody
    public Rigidbody rb2; //Import criminal's rigidbody
    // Use this for initialization
    void Start () {

    }
	
    // Update is called once per frame
    void Update () {
		
    }

    void OnCollisionEnter(Collision collision) //Function that will be called when anyone does a collision
    {
        // Only objects tagged "Player" complete the level. Other hits are ignored.
        if (collision.gameObject.tag == "Player")
        {
            sm.height = 4.8f;
            sm.distance = 8.91f;
            sm.angle = 70.29f;
            Debug.Log("Level Completed");

            // Kinematic bodies are no longer moved by physics, so both cars stay where they met.
            rb1.isKinematic = true; //Player and Criminal becomes motionless for 2 seconds
            rb2.isKinematic = true;

            StartCoroutine(Wait()); //Enters into Wait Function
           

            

        }
    }

    IEnumerator Wait()
    {
       
        yield return new WaitForSeconds(2);
        // WaitForSeconds runs on scaled time, so the game must pause only after the wait ends.
        Time.timeScale = 0; //Pauses the game after 2 seconds
        GamePlayValues.islevelCompleted = true; //setting variable to true, when the gameplay is complete
        // A missing score reads as 0, so the first win stores 1000, and 2500 becomes 3500.
        PlayerPrefs.SetInt("GameScore", PlayerPrefs.GetInt("GameScore") + 1000); //Add one thousand into player's total score
    }

}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScene : MonoBehaviour {

    public GameObject parkingtext; //Import the text which tells the player about Happy Parking
    public CarAIControl cai; //To import carAIControl script for the baddie cars
    public GameObject red; //Red light of siren'
    public GameObject blue; //Blue light of siren
    public GameObject cube; //Invisible wall in middle of the scene
    public AudioSource siren; //Sound of the siren
    // Use this for initialization
    void Start () {
		
    }
	
    // Update is called once per frame
    void Update () {
		
    }

    void OnTriggerEnter(Collider collider) //Tells when the player starts the Happy Parking
    {
        // Only an object tagged "CarBlack" starts the chase sequence.
        if (collider.gameObject.tag == "CarBlack")
        {
            parkingtext.gameObject.SetActive(true); //Show happy parking text on screen for 3 secs
            StartCoroutine(Wait()); //Enter in IEnumerator Wait

        }
    }

    IEnumerator Wait() 
    {
        // This delay uses scaled time, so it never ends while Time.timeScale is 0.
        yield return new WaitForSeconds(3);
        // The wall comes down in the same frame the AI is enabled, so the chased cars can leave at
        // once.
        cube.gameObject.SetActive(false); //Deactivate the invisible wall
        cai.enabled = true; //Enable car AI control
        siren.enabled = true; //Enable AudioClip of siren
        parkingtext.gameObject.SetActive(false);
        blue.gameObject.SetActive(true); //Activate blue light
        red.gameObject.SetActive(true); //Activate red light
    }
}

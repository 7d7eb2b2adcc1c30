using UnityEngine;

public class ArrowMovement : MonoBehaviour {
    //Use this script for the arrows appearing above cops if they exceed their speed in cross road
    public GameObject arrow;
    public float minPosition;
    public float maxPosition;
    
    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
        if (arrow.transform.localPosition.y >= minPosition)
        {
            // Moves y from one end to the other and back, a second each way. X and z are reset to zero.
            arrow.transform.localPosition = new Vector3(0, Mathf.Lerp(minPosition, maxPosition, Mathf.PingPong(Time.time, 1)), 0);
            
        }
        else if (arrow.transform.localPosition.y <= maxPosition)
        {
            
            arrow.transform.localPosition = new Vector3(0, Mathf.Lerp(maxPosition, minPosition, Time.deltaTime), 0);

        }

    }
}

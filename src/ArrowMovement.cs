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
            // Sets y to a fraction of the way from one end to the other equal to the frame time;
            // at 60 fps that is about 1.7% of the span. X and z are reset to zero.
            arrow.transform.localPosition = new Vector3(0, Mathf.Lerp(minPosition, maxPosition, Time.deltaTime), 0);
            
        }
        else if (arrow.transform.localPosition.y <= maxPosition)
        {
            
            arrow.transform.localPosition = new Vector3(0, Mathf.Lerp(maxPosition, minPosition, Time.deltaTime), 0);

        }

    }
}

using UnityEngine;

public class ArrowScript : MonoBehaviour {
    public Transform target;
    // Use this for initialization
    void Start () {
		
    }
	
    // Update is called once per frame
    void Update () {
        // Re-aims every frame, so the arrow keeps pointing at a moving target.
        transform.LookAt(target);
    }
}

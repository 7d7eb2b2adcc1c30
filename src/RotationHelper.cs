using UnityEngine;

public class RotationHelper : MonoBehaviour {

    public float multiplier = 1;

    // Update is called once per frame
    void Update () {
        // Turns multiplier × 10 degrees per second around the local x axis. At 1 a full turn takes
        // 36 seconds.
        transform.Rotate(Vector3.right * (multiplier * 10) * Time.deltaTime);
    }
}

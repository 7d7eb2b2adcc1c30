// Stands in for the rolling ball's controller: Move rolls its Rigidbody, with an upward push while jump is held.
using UnityEngine;

public class Ball : MonoBehaviour
{
    const float MovePower = 5, JumpPower = 2;

    public void Move(Vector3 moveDirection, bool jump)
    {
        var body = GetComponent<Rigidbody>();
        body.velocity = body.velocity + moveDirection * MovePower * Time.deltaTime;
        if (jump) body.velocity = body.velocity + Vector3.up * JumpPower;
    }
}

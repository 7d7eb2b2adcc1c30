// Stands in for a car's AI driver: while enabled and given a target, it turns to the target and drives toward it.
using UnityEngine;

public class CarAIControl : MonoBehaviour
{
    const float Speed = 10, ArrivedDistance = 1;
    Transform target;

    public void SetTarget(Transform target) => this.target = target;

    void FixedUpdate()
    {
        if (!target) return;
        var body = GetComponent<Rigidbody>();
        if (body && body.isKinematic) return;
        var goal = new Vector3(target.position.x, transform.position.y, target.position.z);
        var velocity = Vector3.zero;
        if ((goal - transform.position).magnitude > ArrivedDistance)
        {
            transform.LookAt(goal);
            velocity = transform.forward * Speed;
        }
        if (body) body.velocity = velocity;
        else transform.position += velocity * Time.deltaTime;
    }
}

// Stand-in for AIFollow, the follower script of a pathfinding package that no registry serves:
// no path search; while enabled it turns toward the target and walks straight at it at speed.
using System;
using UnityEngine;

public class AIFollow : MonoBehaviour
{
    public Transform target;
    public float speed = 3;

    public virtual void Update()
    {
        if (!target) return;
        Vector3 to = target.position - transform.position;
        to.y = 0;
        if (to.magnitude < 0.01f) return;
        transform.rotation = Quaternion.LookRotation(to, Vector3.up);
        transform.position += to.normalized * Math.Min(speed * Time.deltaTime, to.magnitude);
    }
}

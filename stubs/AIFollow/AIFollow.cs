// Stand-in for the A* Pathfinding Project's AIFollow: walks straight towards the target on the
// ground plane, no path finding.
using UnityEngine;

public class AIFollow : MonoBehaviour
{
    /// <summary>
    /// Where none is set, the object tagged "Player" is followed.
    /// </summary>
    public Transform target;
    public float speed = 3f;
    public float stopDistance = 1.5f;

    void Update()
    {
        Transform goal = target;
        if (goal == null)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player == null)
            {
                return;
            }
            goal = player.transform;
        }

        // The walk keeps this object's height.
        Vector3 position = transform.position;
        Vector3 aim = new Vector3(goal.position.x, position.y, goal.position.z);
        Vector3 offset = aim - position;
        float distance = offset.magnitude;
        if (distance <= 0f)
        {
            return;
        }

        transform.LookAt(aim);
        if (distance <= stopDistance)
        {
            return;
        }

        float step = Mathf.Min(speed * Time.deltaTime, distance - stopDistance);
        transform.position = position + offset * (step / distance);
    }
}

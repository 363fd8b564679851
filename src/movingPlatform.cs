using UnityEngine;

/// <summary>
/// A moving platform or lift: left is its current travel direction (up for a lift), lift marks a
/// vertical mover, and ChangeDirection reverses it. It sets out from where it stands and goes back
/// and forth over travel units at speed units per second, along its own right axis (or its up axis
/// for a lift), turning round at each end.
/// </summary>
public class movingPlatform : MonoBehaviour
{
    public bool left;
    public bool lift;
    public float travel = 10f;
    public float speed = 2f;

    // The end it heads for while left is set, and the one while it is not.
    Vector3 leftEnd;
    Vector3 rightEnd;

    void Start()
    {
        // Left runs against the right axis for a platform and up the up axis for a lift.
        Vector3 leftWay = lift ? transform.up : -transform.right;
        if (left)
        {
            rightEnd = transform.position;
            leftEnd = transform.position + leftWay * travel;
        }
        else
        {
            leftEnd = transform.position;
            rightEnd = transform.position - leftWay * travel;
        }
    }

    void Update()
    {
        Vector3 end = left ? leftEnd : rightEnd;
        transform.position = Vector3.MoveTowards(transform.position, end, speed * Time.deltaTime);
        // MoveTowards lands exactly on the end, so it turns round there.
        if (transform.position == end)
        {
            left = !left;
        }
    }

    public void ChangeDirection()
    {
        left = !left;
    }
}

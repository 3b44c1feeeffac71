/*
 * Moves an object back and forth along one of its own axes, between its start position and a point
 * distance units away, at speed units per second. At each end it reverses and then waits for the
 * time the shared thrower reports from its current position, plus reactionTimeInterval, before it
 * moves again.
 */
using UnityEngine;

public class LerpPos : MonoBehaviour
{
    public enum Direction { Up, Right, Forward };

    public Direction direction = Direction.Right;
    public float speed = 5f;
    public float distance = 10f;

    [Tooltip("How much longer should object wait than the time it takes for projectile to reach it")]
    public float reactionTimeInterval = .5f;

    private Vector3 originalPos;
    private ThrowObject thrower;
    private Vector3 dir;
    private Vector3 pos1;
    private Vector3 pos2;
    private float sign;
    private float waitTimer;

    private Vector3 GetDirVector()
    {
        switch (direction)
        {
            case Direction.Up: return transform.up;
            case Direction.Right: return transform.right;
            case Direction.Forward: return transform.forward;
            default: return transform.up;
        }
    }

    private bool IsTimeToSwitch()
    {
        Vector3 pos = transform.position;
        switch (direction)
        {
            // The dot product's sign shows whether an end has been passed: outward when beyond
            // pos2, inward when behind pos1. Example: dir (1,0,0), start x=0, distance 10, so at
            // x=10.2 the dot is 0.2 > 0 and the object reverses.
            case Direction.Up: return sign > 0 ? Vector3.Dot(pos - pos2, dir) > 0 : Vector3.Dot(pos - pos1, dir) < 0;
            case Direction.Right: return sign > 0 ? Vector3.Dot(pos - pos2, dir) > 0 : Vector3.Dot(pos - pos1, dir) < 0;
            case Direction.Forward: return sign > 0 ? Vector3.Dot(pos - pos2, dir) > 0 : Vector3.Dot(pos - pos1, dir) < 0;
            default: return false;
        }
    }

    void Start()
    {
        originalPos = transform.position;
        thrower = Singleton<Manager>.Instance.thrower;

        // The axis is read once, so rotating the object later does not change its path.
        dir = GetDirVector();
        pos1 = originalPos;
        pos2 = originalPos + dir * distance;
        sign = 1;
    }

    void Update()
    {
        if (IsTimeToSwitch())
        {
            sign *= -1;
            // After the sign flips, the check tests the opposite end and is false at this end, so
            // the next frames count the timer down instead of reversing again.
            waitTimer = thrower.SecondsFromPosition(transform.position) + reactionTimeInterval;
        }
        else if (waitTimer > 0)
        {
            waitTimer -= Time.deltaTime;
        }
        else
        {
            // dir is already a world vector, so the translation is applied in world space.
            transform.Translate(speed * sign * dir * Time.deltaTime, Space.World);
        }
    }

}

/*
 * Static movement helpers. One reports whether a navigation agent has arrived. Two coroutines
 * glide a transform toward another transform or a fixed point, one step per frame, and speed up
 * when the gap grows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.AI;

public class UtilityScripts : MonoBehaviour
{
    public static bool NavAgentPathComplete(NavMeshAgent agent)
    {
        // Both checks must pass: the agent is within stopping distance, and it has no path or is
        // standing still. With stoppingDistance 0.5, a gap of 0.4 and a stopped agent, this
        // returns true.
        if ((Vector3.Distance(agent.destination, agent.transform.position) <= agent.stoppingDistance))
        {
            if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f)
            {
                return true;
            }
        }
        return false;
    }

    //moves toLerp position towards target
    public static IEnumerator LerpTransform(Transform toLerp, Transform target, float speed)
    {
        float dist = float.MaxValue;
        float lastDist = dist;
        float speedMod = 1.0f;

        // Stops once the gap measured before the last step fits in one frame's step, for example
        // 0.04 at speed 2 and 0.02 s per frame. Starting at float.MaxValue forces at least one
        // step.
        while (lastDist > (speed * speedMod) * Time.deltaTime)
        {
            dist = Vector3.Distance(toLerp.position, target.position);
            //speed up if the object moved away from the target
            if (dist > lastDist) speedMod += (dist - lastDist);
            Vector3 dir = (target.position - toLerp.position).normalized * speed * speedMod;
            toLerp.Translate(dir * Time.deltaTime, Space.World);
            lastDist = dist;
            yield return new WaitForEndOfFrame();
        }
    }

    //moves toLerp position towards target position
    public static IEnumerator LerpTransform(Transform toLerp, Vector3 target, float speed)
    {
        float dist = float.MaxValue;
        float lastDist = dist;
        float speedMod = 1.0f;

        while (lastDist > (speed * speedMod) * Time.deltaTime)
        {
            dist = Vector3.Distance(toLerp.position, target);
            //speed up if the object moved away from the target
            if (dist > lastDist) speedMod += (dist - lastDist);
            Vector3 dir = (target - toLerp.position).normalized * speed * speedMod;
            toLerp.Translate(dir * Time.deltaTime, Space.World);
            lastDist = dist;
            yield return new WaitForEndOfFrame();
        }
        // Snaps exactly onto the point at the end. The transform overload leaves the small
        // remaining gap.
        toLerp.position = target;
    }
}

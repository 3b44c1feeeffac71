/*
 * Feeds the Animator each frame with the NavMeshAgent's horizontal speed and the talking flag.
 */
using UnityEngine;

public class AnansiAnimControl : MonoBehaviour {
    public bool talking;
    public Animator anim;
    private UnityEngine.AI.NavMeshAgent agent;
    public bool is_talking = false;
    public float move_speed;

    // Use this for initialization
    void Start() {
        anim = GetComponentInChildren<Animator>();
        if (!anim) {
            // Removes only this component when no child Animator is found; the GameObject stays.
            Destroy(this);
            Debug.Log("failed");
        }
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    // Update is called once per frame
    void Update() {
        Vector3 velocity = agent.velocity;
        velocity.y = 0;
        float speed = velocity.magnitude;
        // Standing still still reports 0.1, for example 0 becomes 0.1 and 15 becomes 10.
        speed = Mathf.Clamp(speed, 0.1f, 10f);
        anim.SetFloat("Speed", speed);

        anim.SetBool("Talking", talking);
    }
}

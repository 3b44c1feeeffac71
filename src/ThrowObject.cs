/*
 * Picks up, drops and throws objects for the player, and jiggles yams. With empty hands, interact
 * sphere-casts from the screen centre, and a Yam hit starts a short rattle. With something held,
 * interact launches it on an arc at the Targeter's current target or at a point ahead set by
 * camera pitch, and drop lets it fall. The public GrabObject parents an object to the hand and
 * makes it kinematic; LaunchSpud and DropSpud undo that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThrowObject : MonoBehaviour
{
    public Transform heldObject;

    private bool initialized;

    [SerializeField]
    private LayerMask
        targetLayer = (1 << 9) | (1 << 11);

    Targeter targeter;
    Camera cam;
    Vector3 originOfRay;
    TPRBController player;
    AncestorHand hand;
    Transform holdPos;
    AudioSource aud;

    [SerializeField]
    private float maxGrabDistance = 10f;

    public float MaxGrabDistance
    {
        get { return maxGrabDistance; }
    }

    private void Awake() {
        Singleton<Manager>.Instance.thrower = this;
    }
    private void Start()
    {
        cam = Camera.main;
        player = Singleton<Manager>.Instance.player;
        hand = Singleton<Manager>.Instance.hand;
        targeter = Singleton<Manager>.Instance.targeter;
        originOfRay = new Vector3(0.5f, 0.5f, cam.nearClipPlane);
        holdPos = GameObject.Find("SpiritHoldPos").transform;
    }


    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        bool interact = Input.GetButtonDown("Fire2") || Input.GetAxis("MaskInteract") > 0f;
        bool drop = Input.GetButtonDown("Drop") || Input.GetMouseButtonDown(1);

        if (!heldObject && interact && Physics.SphereCast(
                cam.ViewportToWorldPoint(originOfRay), 
                2f, 
                cam.transform.forward, 
                out hit, 
                player.CamDistance + maxGrabDistance,
                (int)targetLayer))
        {
            // A rattle starts only when no lock-on is active and no rattle is already running. The
            // rattling flag keeps rattles from overlapping.
            if (hit.transform.CompareTag("Yam") && !targeter.currentTarget && !rattling)
            {
                StartCoroutine(RattleYam(hit.transform));
            }
        }
        else
        {
            // This branch is also reached with empty hands when the cast misses or interact was
            // not pressed, which is why it returns early.
            if (!heldObject)
            {
                return;
            }

            if (interact && targeter.currentTarget)
            {
                LaunchSpud(targeter.currentTarget.position);
            }
            else if (interact)
            {

                // Throw distance comes from camera pitch. Pitch is clamped to 0.1..1.5 and mapped
                // to about 0.07..1, giving 1.8 to 20.5 units ahead; a pitch of 0.75 gives d 0.5
                // and a range of 10.5.
                float d = Mathf.Clamp(player.CamPitch, 0.1f, 1.5f);
                d /= 1.5f;
                float range = d * 20f + 0.5f;

                LaunchSpud(transform.position + transform.forward * range);
            }
            else if (drop)
            {
                DropSpud();
            }
        }
    }

    [Tooltip("Maximum height reached above target")]
    public float maxHeight = 0f;

    void LaunchSpud(Vector3 targPos)
    {
        heldObject.parent = null;

        // From https://forum.unity.com/threads/throwing-objects-so-that-they-land-at-target.447758/
        Vector3 toTarget = (targPos - heldObject.position);
        // h is the rise from the hold point to an apex maxHeight above the target. If the target
        // is so low that h would be negative, the object gets no upward speed and falls the whole
        // height difference.
        float h = toTarget.y + maxHeight;
        float modifiedMaxHeight = maxHeight;
        if(h < 0f)
        {
            h = 0f;
            modifiedMaxHeight = heldObject.position.y - targPos.y;
        }
        float gravity = -Physics.gravity.y;
        Vector3 directionY = new Vector3(toTarget.x, 0f, toTarget.z); // The Y will force downward for some reason
        float distY = Mathf.Abs(directionY.magnitude);
        float vy = Mathf.Sqrt(2f * gravity * h);
        float tUp = Mathf.Sqrt((2f * h) / gravity);
        float tDown = Mathf.Sqrt((2f * modifiedMaxHeight) / gravity);
        // Horizontal speed covers the ground distance in the rise time plus the fall time. With g
        // 9.81, maxHeight 2, and a target 1 higher and 10 away: h is 3, vy 7.67, tUp 0.78, tDown
        // 0.64 and vx about 7.04.
        float vx = distY / (tUp + tDown);
        // by now we are all calculated and should have correct variables

        Rigidbody spudRB = heldObject.GetComponent<Rigidbody>();
        spudRB.isKinematic = false;
        spudRB.velocity = directionY.normalized * vx + Vector3.up * vy;
        heldObject.GetComponent<Collider>().enabled = true;
        heldObject = null;

        hand.StartCoroutine(hand.moveMask(holdPos));
        hand.onBack = false;
    }

    public void GrabObject(Transform toGrab)
    {
        // Throw out old one if there was one
        if(heldObject)
        {
            DropSpud();
        }

        // Make it grabbable
        Rigidbody spudRB = toGrab.GetComponent<Rigidbody>();
        if(!spudRB)
        {
            spudRB = toGrab.gameObject.AddComponent<Rigidbody>();
        }

        // Objects moving faster than 9 units per second cannot be caught. Any previously held
        // object has already been dropped by this point.
        if(Mathf.Abs(spudRB.velocity.magnitude) > 9f)
        {
            return;
        }

        // Grab target
        if (targeter.currentTarget == toGrab)
        {
            targeter.ClearTarget();
        }

        heldObject = toGrab;
        // While held, the collider is off and the body is kinematic, so physics neither moves the
        // object nor lets it collide.
        heldObject.GetComponent<Collider>().enabled = false;
        heldObject.transform.position = hand.transform.position;
        heldObject.transform.parent = hand.transform;
        spudRB.isKinematic = true;
    }

    void DropSpud()
    {
        heldObject.parent = null;
        heldObject.GetComponent<Collider>().enabled = true;
        heldObject.GetComponent<Rigidbody>().isKinematic = false;
        heldObject = null;
    }

    public float SecondsFromPosition(Vector3 targPos)
    {
        // Uses the same timing as LaunchSpud but measures from this transform rather than the held
        // object.
        Vector3 toTarget = (targPos - transform.position);
        float h = toTarget.y + maxHeight;
        float modifiedMaxHeight = maxHeight;
        if (h < 0f)
        {
            h = 0f;
            modifiedMaxHeight = transform.position.y - targPos.y;
        }
        float gravity = -Physics.gravity.y;
        return Mathf.Sqrt((2f * h) / gravity) + Mathf.Sqrt((2f * modifiedMaxHeight) / gravity);
    }

    private bool rattling = false;
    public bool Rattling
    {
        get { return rattling; }
    }

    IEnumerator RattleYam(Transform yam)
    {
        rattling = true;

        // Raises the yam 0.1 units, then lowers it by the same amount from where the first move
        // left it. Each move is awaited before the next starts.
        yield return StartCoroutine(UtilityScripts.LerpTransform(yam, yam.position + Vector3.up * 0.1f, 1));
        yield return StartCoroutine(UtilityScripts.LerpTransform(yam, yam.position - Vector3.up * 0.1f, 2));

        rattling = false;
    }
}

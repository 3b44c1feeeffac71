/*
 * Controls a floating mask that is pinned to a hold pose, or to a back pose once it carries
 * something. On E or Fire2 it flies to the targeted object and acts on it by tag. A Bridge gets
 * its plank hooked, a Grabbable is picked up and handed to the thrower, and a Yam is harvested and
 * burst into grabbable pieces. The lerping flag passes control from the per-frame pinning to these
 * coroutines, each of which sets it at the start and clears it at the end. Interaction needs the
 * dust emission enabled and the thrower's hands empty.
 */
using UnityEngine;
using System.Collections;

public class AncestorHand : MonoBehaviour {
    /// <summary>
    /// Gates only the R key visibility toggle.
    /// </summary>
    public bool unlocked = true;
    public float speed = 5;

    Targeter targeter;
    ThrowObject thrower;
    Transform holdPos, backPos, transPos, target;
    YamSpawner spawner;
    bool isMoving;
    ParticleSystem.EmissionModule emiss, emiss2;
    Renderer model;
    float hookedDist;
    bool hookingBridge = false, justHooked = false;
    bool lerping = false;
    /// <summary>
    /// Within this class only GrabYam sets this, which switches the pinning to backPos.
    /// </summary>
    public bool onBack = false;

    void Awake() {
        Manager.Instance.hand = this;

        GameObject mask = transform.Find("AnanseMask").gameObject;
        ParticleSystem dust = mask.transform.Find("Magic Dust").GetComponent<ParticleSystem>(), gDust = mask.transform.Find("Green Magic Dust").GetComponent<ParticleSystem>();
        emiss = mask.transform.Find("Magic Dust").GetComponent<ParticleSystem>().emission;
        emiss2 = mask.transform.Find("Green Magic Dust").GetComponent<ParticleSystem>().emission;
        model = transform.GetComponentInChildren<SkinnedMeshRenderer>();
    }

    // Use this for initialization
    void Start() {
        targeter = Manager.Instance.targeter;
        thrower = Manager.Instance.thrower;
        holdPos = GameObject.Find("SpiritHoldPos").transform;
        backPos = GameObject.Find("SpiritBackPos").transform;
        transPos = GameObject.Find("SpiritTransPos").transform;
        spawner = Manager.Instance.spawner;
    }

    /// <summary>
    /// Null gives false. Only the tags Bridge, Grabbable and Yam count as interactable.
    /// </summary>
    bool IsInteractable(Transform t) {
        if (t == null)
            return false;
        return t.CompareTag("Bridge") || t.CompareTag("Grabbable") ||
            t.CompareTag("Yam");
    }

    // Update is called once per frame
    void Update() {
        // The same pinning runs in FixedUpdate as well, so the mask follows both frame and physics
        // steps while idle.
        if (!lerping && !onBack) {
            transform.position = holdPos.position;
            transform.rotation = holdPos.rotation;
        } else if (!lerping) {
            transform.position = backPos.position;
            transform.rotation = backPos.rotation;
        }
        // Toggle mask visibility
        if (Input.GetKeyDown(KeyCode.R) && unlocked)
            ToggleActive();

        // Tween towards a pickup if possible
        if (!lerping && (Input.GetKeyDown(KeyCode.E) || Input.GetButtonDown("Fire2"))) {
            if (targeter.currentTarget && emiss.enabled && IsInteractable(targeter.currentTarget)) {
                lerping = true;
                target = targeter.currentTarget;
                if (targeter.targetLookingTowards) {
                    target = targeter.targetLookingTowards;
                }
                if (targeter.targetLookingTowards != null) {
                    target = targeter.targetLookingTowards;
                }
                if (target.CompareTag("Bridge") && thrower && !thrower.heldObject)
                    StartCoroutine(HookBridge(target));
                else if (target.CompareTag("Grabbable") && thrower && !thrower.heldObject)
                    StartCoroutine(GrabYam(target));
                else if (target.CompareTag("Yam") && thrower && !thrower.heldObject)
                    StartCoroutine(HarvestYam(target));
                else
                    lerping = false;
            }
        }
        // This second attempt runs only if the first started nothing, for example when
        // currentTarget is null, and uses targetLookingTowards alone.
        if (!lerping && (Input.GetKeyDown(KeyCode.E) || Input.GetButtonDown("Fire2"))) {
            if (targeter.targetLookingTowards && emiss.enabled && IsInteractable(targeter.targetLookingTowards)) {
                lerping = true;
                target = targeter.targetLookingTowards;
                if (target.CompareTag("Bridge") && thrower && !thrower.heldObject)
                    StartCoroutine(HookBridge(target));
                else if (target.CompareTag("Grabbable") && thrower && !thrower.heldObject)
                    StartCoroutine(GrabYam(target));
                else if (target.CompareTag("Yam") && thrower && !thrower.heldObject)
                    StartCoroutine(HarvestYam(target));
                else
                    lerping = false;

            }
        }
    }

    void FixedUpdate() {
        if (!lerping && !onBack) {
            transform.position = holdPos.position;
            transform.rotation = holdPos.rotation;
        } else if (!lerping) {
            transform.position = backPos.position;
            transform.rotation = backPos.rotation;
        }
    }


    public void ToggleActive() {
        bool active = !model.enabled;
        model.enabled = active;
    }
    public void ToggleActive(bool active) {
        emiss.enabled = active;
        emiss2.enabled = active;
        model.enabled = active;
    }
    public bool IsActive() {
        return model.enabled;
    }

    public IEnumerator moveMask(Transform obj) {
        lerping = true;

        // Travels through transPos on the way back to the hold pose.
        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, transPos, speed));
        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, holdPos, speed));

        lerping = false;
    }
    IEnumerator GrabYam(Transform yam) {
        lerping = true;

        transform.LookAt(yam);
        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, yam, speed));
        yam.SetParent(transform);

        Rigidbody yamRB = yam.GetComponent<Rigidbody>();
        // Kinematic while carried, so physics does not pull the yam away from the hand.
        if (yamRB)
            yamRB.isKinematic = true;

        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, holdPos, speed));

        if (yamRB)
            yamRB.isKinematic = false;
        else
            yam.gameObject.AddComponent<Rigidbody>();

        if (yam.position == transform.position)
            Debug.Log("Correct");

        if (thrower) {
            thrower.GrabObject(yam);
        } else {
            yam.parent = null;
        }

        // The yam is then parented under holdPos at a fixed local pose, and the mask flies to its
        // back pose.
        yam.SetParent(holdPos);
        yam.localPosition = new Vector3(0.054f, -0.084f, -0.008f);
        yam.localRotation = Quaternion.Euler(194f,16f,90f);
        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, backPos, speed));
        onBack = true;


        lerping = false;
    }

    IEnumerator HookBridge(Transform hit) {
        lerping = true;

        // The hit collider is a child of the bridge, so Hook and HookPlank are found among its
        // siblings.
        Transform bridge = hit.parent;
        Transform hook = bridge.Find("Hook"), hookPlank = bridge.Find("HookPlank");

        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, hookPlank, speed));
        hookPlank.GetComponent<Rigidbody>().isKinematic = true;
        hookPlank.SetParent(transform);

        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, hook, speed));

        // The plank goes back under the bridge and moves onto the hook by itself while the mask
        // waits there.
        hookPlank.SetParent(bridge);
        yield return StartCoroutine(UtilityScripts.LerpTransform(hookPlank, hook, speed));

        // Position is frozen but the plank stays non-kinematic, so physics can still rotate it.
        hookPlank.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
        hookPlank.GetComponent<Rigidbody>().isKinematic = false;

        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, holdPos, speed));

        if (targeter.currentTarget == hit)
            targeter.ClearTarget();

        // Layer 0 is Unity's Default layer.
        hit.gameObject.layer = 0;

        lerping = false;
    }

    IEnumerator HarvestYam(Transform yam) {
        lerping = true;

        Transform pickupSpot = yam.Find("PickupSpot");
        // The pickup spot is detached first so it stays put while the yam is carried to it.
        pickupSpot.SetParent(null);
        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, yam, speed));
        yam.SetParent(transform);
        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, pickupSpot, speed));
        Destroy(pickupSpot.gameObject);

        if (targeter.currentTarget == yam)
            targeter.ClearTarget();

        yam.gameObject.layer = 0;
        // Started without yield, so the burst plays while the mask returns to the hold pose.
        StartCoroutine(ExplodeYam(yam));
        yield return StartCoroutine(UtilityScripts.LerpTransform(transform, holdPos, speed));


        lerping = false;
    }
    IEnumerator ExplodeYam(Transform yam) {
        // Unparenting lets the yam stay behind when the mask flies back.
        yam.parent = null;
        Transform vines = yam.Find("Yam_Vines"), top = yam.Find("Yam_Top");
        ParticleSystem ps = yam.GetComponent<ParticleSystem>();
        AudioSource yamAud = yam.GetComponent<AudioSource>();

        YamSplatter[] yams = top.GetComponentsInChildren<YamSplatter>();

        yamAud.Play();
        ps.Play();
        // The vines go at half the particle duration, when the pieces are released.
        yield return new WaitForSeconds(ps.duration / 2);
        Destroy(vines.gameObject);

        for (int i = 0; i < yams.Length; i++) {
            yams[i].gameObject.GetComponent<Rigidbody>().isKinematic = false;
            yams[i].gameObject.layer = LayerMask.NameToLayer("Grabbable");
            // The Grabbable tag and layer make the pieces pass IsInteractable and go to GrabYam.
            yams[i].gameObject.tag = "Grabbable";
            spawner.AddYam(yams[i]);
        }
        Destroy(top.gameObject);
        // The two waits add up to the duration plus the particle lifetime. For example, a duration
        // of 2 and a lifetime of 1 wait 1 s, then 2 s.
        yield return new WaitForSeconds(ps.duration / 2 + ps.startLifetime);

        // The particle system sits on the yam itself, so this removes the yam object.
        Destroy(ps.gameObject);
    }
}

/*
 * Drives the lock-on reticle and reports what the camera is aimed at. Every frame, even while
 * unlocked is false, a sphere cast from the screen centre fills targetLookingTowards. Releasing
 * the Target button picks the nearest on-screen object on the target layer that has not yet been
 * chosen in this cycle. Holding the button past tabClearInterval drops the lock. LateUpdate pins
 * the reticle image over currentTarget, which ThrowObject uses as its aim point and clears when it
 * picks that object up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Targeter : MonoBehaviour
{

    [SerializeField] private float maxTargetRange = 30f;

    private float
        minReticleSize = 25f,
        maxReticleSize = 100f;

    private List<Transform> targets = new List<Transform>();
    /// <summary>
    /// Instance IDs already chosen in the current tab cycle, so repeated taps step through the
    /// targets instead of picking the nearest again. ClearTarget empties it, and so does the scan
    /// once every candidate has been visited.
    /// </summary>
    private HashSet<int> recentTargets = new HashSet<int>();

    /// <summary>
    /// Fixed buffer for OverlapSphereNonAlloc: colliders beyond the first 40 in range are not
    /// returned.
    /// </summary>
    private Collider[] nearbyColliders = new Collider[40];
    private int targetLayer = 1 << 9; // 1 << (Target)

    public bool unlocked = true;

    [SerializeField, Tooltip("How long should I hold down tab to clear the target?")]
    private float tabClearInterval = 1.25f;

    public GameObject arrow;

    [SerializeField] public LayerMask allInteractibleLayers;

    public Transform currentTarget = null;
    public Transform targetLookingTowards = null; // null is valid -- we are looking at nothing
    private Renderer targetRenderer;
    private Vector3 originOfRay;

    private Transform tform;

    private RectTransform reticle;
    private Image reticleImage;

    private Camera cam;

    private TPRBController player;
    private ThrowObject thrower;

    AudioPlayer ref_playerAudio;

    private void Awake() {
        Singleton<Manager>.Instance.targeter = this;
    }

    private void Start()
    {
        Object.Instantiate(arrow);
        tform = transform;

        cam = Camera.main;
        player = Singleton<Manager>.Instance.player;
        thrower = Singleton<Manager>.Instance.thrower;

        originOfRay = new Vector3(0.5f, 0.5f, cam.nearClipPlane);

        var ret = GameObject.Find("TargetReticle");

        if (ret)
        {
            reticle = ret.GetComponent<RectTransform>();
            reticleImage = ret.GetComponent<Image>();

            if (reticleImage)
            {
                reticleImage.enabled = false;
            }
            else
            {
                Debug.Log("Couldn't find Image attached to TargetReticle. Did you alter it?");
            }

        }
        else
        {
            Debug.Log("Couldn't find target reticle. Destroying Targeter script");
            Destroy(this);
        }

        ref_playerAudio = GetComponent<AudioPlayer>();
    }

    

    /// <summary>
    /// Seconds the Target button has been held. LateUpdate also uses it to shrink the reticle.
    /// </summary>
    private float escTimer = 0f;

    private void Update()
    {
        UpdateLookTarget();

        if (!unlocked)
        {
            return;
        } 

        if (Input.GetButton("Target")) {
            escTimer += Time.deltaTime;
        } else {
            escTimer = 0f;
        }


        // With the default of 1.25 s, a 1.3 s hold clears the lock, and ignoreTab stops the
        // release that follows from tabbing straight back on. ClearTarget zeroes the timer, so
        // keeping the button down clears again after each interval.
        if (escTimer > tabClearInterval) {
            ClearTarget();
            ignoreTab = true;
        } else if (Input.GetButtonUp("Target")) {
            if (ignoreTab) {
                ignoreTab = false;
            } else {
                TabForward();
            }

            if(ref_playerAudio) {
                ref_playerAudio.PlaySoundAtIndex(0);
            }
        }

        
    }

    private bool ignoreTab = false;

    public void TabForward()
    {
        targets.Clear();

        int count = Physics.OverlapSphereNonAlloc(tform.position, maxTargetRange, nearbyColliders, targetLayer);

        // get nearby...
        for (int i = 0; i < count; i++)
        {
            var coll = nearbyColliders[i];

            // that I'm actually looking at (not behind)
            if(Vector3.Dot(Vector3.forward, transform.InverseTransformPoint(coll.transform.position)) <= 0f) {
                continue;
            }

            // that are within sight (screen, not occlusion)
            Vector3 coords = cam.WorldToScreenPoint(coll.transform.position);
            // The point must fall inside the camera's pixel rect and be more than half a unit in
            // front of the camera. Occlusion is not tested.
            if (coords.x >= 0f && coords.x <= cam.pixelWidth && coords.y >= 0f && coords.y <= cam.pixelHeight && coords.z > 0.5f)
            {
                targets.Add(coll.transform);
            }

        }

        // find the closepst
        int minDistIdx = -1;
        float minDist = float.MaxValue;

        for (int i = 0; i < targets.Count; i++)
        {
            if (recentTargets.Contains(targets[i].GetInstanceID()))
            {
                // If all are taken, don't advance -- reset instead
                if (i == targets.Count - 1 && minDistIdx < 0)
                {
                    recentTargets.Clear();
                    i = 0;
                }
                else
                {
                    continue;
                }
            }

            float dist = Vector3.Distance(cam.transform.position, targets[i].position);
            // The object that ThrowObject is holding is never chosen.
            if (dist < minDist && thrower.heldObject != targets[i])
            {
                minDistIdx = i;
                minDist = dist;
            }
        }

        // if found any, set it as target
        if (minDistIdx >= 0)
        {
            reticle.gameObject.SetActive(true);
            currentTarget = targets[minDistIdx].transform;
            targetRenderer = currentTarget.GetComponent<Renderer>();

            recentTargets.Add(currentTarget.GetInstanceID());
        }
        else
        {
            ClearTarget();
        }

    }

    void LateUpdate()
    {
        if(!unlocked) {
            return;
        }

        if (currentTarget && targetRenderer.isVisible)
        {
            reticleImage.enabled = true;

            reticle.position = cam.WorldToScreenPoint(currentTarget.position);

            var dist = Vector3.Magnitude(currentTarget.position - tform.position);

            // A distance of 5 or less gives f 0 and size 100, and 30 or more gives 25; at 17.5, f
            // is 0.5 and the size is 62.5. The sine then pulses the size by up to 10 percent. When
            // escTimer equals tabClearInterval the divisor is 3, which cuts the size to a third.
            float f = Mathf.Clamp01((dist - 5f) / (maxTargetRange - 5f));
            float size = Mathf.Lerp(minReticleSize, maxReticleSize, 1 - f);

            reticle.Rotate(Vector3.forward, 50f * Time.deltaTime);
            size += Mathf.Sin(Time.time * 4f) * size * 0.1f;

            size /= ( 1f + 2f * (escTimer / tabClearInterval));

            reticle.sizeDelta = new Vector2(size, size);
        }
        else
        {
            reticleImage.enabled = false;
        }
    }

    public void ClearTarget()
    {
        escTimer = 0f;
        currentTarget = null;
        targetRenderer = null;
        reticleImage.enabled = false;
        recentTargets.Clear();
    }

    void UpdateLookTarget()
    {
        targetLookingTowards = null;
        
        RaycastHit hit;
        
        if(Physics.SphereCast(
            cam.ViewportToWorldPoint(originOfRay), 
            2f,
            cam.transform.forward, 
            out hit,
            player.CamDistance + 5f, 
            (int) allInteractibleLayers) )
        {
            targetLookingTowards = hit.transform;
        }
    }
}

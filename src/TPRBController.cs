using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// A third person, rigidbody based character controller
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class TPRBController : MonoBehaviour {
	#region serialized fields
	[SerializeField] private AudioClip[] m_FootstepSounds;    // An array of footstep sounds that will be randomly selected from.
	[SerializeField] private AudioClip[] m_JumpSound;           // An array of jump sounds that will be randomly selected from.
	[SerializeField] private AudioClip[] m_LandSound;           // An array of landing sounds that will be randomly selected from.
    private AudioSource m_AudioSource;
    private float stepSoundTimer = 0;

    #region variables for managing states
    private float curSpeed = 0.0f; // Current maximum horizontal speed
    private const float turnRate = 0.2f; // Higher is faster, interpolation value for Quaternion.Lerp
	private bool grounded; // Is the player grounded this frame
	private bool lastGrounded; // Was the player grounded last frame
	private bool jumping; // Is the player mid jump
	private bool anyInput; // Is the player inputting any WASD keys
	private bool camLerping; // Is the camera currently lerping, scripted camera pan
	private const float comeToRestTime = 0.5f;
	private float jumpSpeed;
    private bool beeInfoShown = false;
    #endregion

    [SerializeField] private float walkSpeed = 7.0f; // Walking speed
	[SerializeField] private float runSpeed = 14.0f; // Running speed
	[SerializeField] private float jumpHeight = 3.0f; // Height of player's in-game jump

    [SerializeField] private bool canSprint = true; // Player's ability to sprint (or not sprint)
    [SerializeField] private bool canJump = true; // Player's abilty to jump (or not jump)

    [SerializeField, Tooltip("Prevent sliding down slopes by setting rigidbody to kinematic under certain conditions, disable this if needed")]
	private bool slidePrevention = true; // Prevent player sliding down slopes

	[SerializeField, Range(0f, 1f), Tooltip("How much control player has while in air\n(0.0 being none and 1.0 being equal to on ground")]
	private float airControl = 0.25f; // Control player has in air, 0.0 being none and 1.0 equal to on ground
	[SerializeField, Range(1, 90)] private float steepnessThreshold = 45f; // Maximum angle (in degrees) player can walk up
	[SerializeField, Range(1, 10)] private float mouseSensitivity = 5f; // Mouse senstivity for camera movement.
	[SerializeField] private float maxCameraDistance = 120f; // Pretty self explanatory, the maximum distance the camera can go away from the player
	private float timeSinceGrounded = 1f; // keep track of time since player was grounded
	private float timeSinceHitJump = 1f; // keep track of time since player hit jump button
	private float timeTillRest = comeToRestTime; // keep track of when to turn on and off slidePrevention
	private float camYaw = 0.2f; // Our current camera yaw in radians, leave as is	
	private float camPitch = 1.5f; // Our current camera pitch in radians, leave as is
	private float camDistance = 12f; // How far the camera is from the player, can be changed with mouse scrollwheel
	private bool canMove = true; // false for cutscene, etc
	[SerializeField] private int cameraCollisionLayer = 8; // The layer of things that the camera will collide with
	private Vector3 averageHitNormal; // Averaged normal of the ground below the player
	private const int normalCount = 10;
    private Animator myAnim;
    private Rigidbody myrb; // Player's rigidbody
	private List<Vector3> hitNormals = new List<Vector3>();
	private RaycastHit[] hitInfo = new RaycastHit[normalCount];
	private Transform cam; // Main camera in scene
	private Transform tform; // Our transform for easy reference
	private Transform model; // Player model object
	private NavMeshAgent agent; // AI Component, used for boss fight
	public bool running;
	private bool hittingBees = false;
    public bool canLook = true;

    public float CamDistance
    {
        get
        {
            return camDistance;
        }

        private set
        {
            camDistance = value;
        }
    }

    public float CamPitch
    {
        get
        {
            return camPitch;
        }
    }

    public bool CamLerping
    {
        get
        {
            return camLerping;
        }
    }

    [SerializeField] private bool drawDebugRays = false; // toggle debug raycast drawing
    private void Awake()
    {
        Singleton<Manager>.Instance.player = this;
    }
    #endregion
    // Use this for initialization
    void Start()
		{
		jumpSpeed = Mathf.Sqrt(2f * Physics.gravity.magnitude * jumpHeight); // jump speaed is based on gravity
		tform = transform; // cache transform
		cam = Camera.main.transform; // cache camera
		myrb = GetComponent<Rigidbody> (); // cache rigidbody comp
		myrb.freezeRotation = true; // freezeRotation to prevent tipping over, force of jumps

		model = tform.Find ("Model"); // get model object
        myAnim = model.GetComponent<Animator>();
        Cursor.lockState = CursorLockMode.Locked; // lock cursor
		Cursor.visible = false; // make cursor invisible
        UnityEngine.EventSystems.EventSystem.current.GetComponent<InputModuleManager>().SetCursorShouldBeVisible(Cursor.visible);
        agent = GetComponent<NavMeshAgent>(); // cache agent
        m_AudioSource = GetComponent<AudioSource>();

    }


    /// <summary>
    /// Handle camera movement, updated every frame for smooth movement
    /// </summary>
    void LateUpdate()
		{
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D) )
        {
            running = true;
        }
        else
        {
            running = false;
        }
            //Update camera yaw pitch
            if ( !camLerping && canLook)
        {
            if (ControllerActive())
            {
                camYaw -= Input.GetAxis("RightJoystickX") * mouseSensitivity / 50.0f;

                camPitch += Input.GetAxis("RightJoystickY") * mouseSensitivity / 50.0f;
            } else
            {

                camYaw -= Input.GetAxis("Mouse X") * mouseSensitivity / 50.0f;

                camPitch += Input.GetAxis("Mouse Y") * mouseSensitivity / 50.0f;
            }
            camPitch = Mathf.Clamp(camPitch, 0.1f, Mathf.PI - 0.5f);
				camDistance -= Input.GetAxis ("Mouse ScrollWheel") * 1.0f;
			camDistance = 6; // let's keep it a fixed depth for this project
			

        } 
			
		// camera indepedent transformations
		Vector3 camOffset = new Vector3(Mathf.Sin(camPitch) * Mathf.Cos(camYaw), 
				Mathf.Cos(camPitch),
				Mathf.Sin(camPitch) * Mathf.Sin(camYaw));
		
		Vector3 targetLook = tform.position;
			targetLook.y += 1.5f;
		cam.position = camOffset * camDistance + targetLook;
		cam.LookAt (targetLook);
		
		// check for camera collision
		RaycastHit hit;
		if (Physics.Raycast (targetLook, -cam.forward, out hit, camDistance + 1.0f, 1 << cameraCollisionLayer))
		{
			cam.position = hit.point + cam.forward;
		}

		Vector3 vel = myrb.velocity;
		if (agent.enabled) {
			vel = agent.velocity;
		}

		vel.y = 0.0f; // set vertical movement to 0
		float animSpeed = vel.magnitude;
			animSpeed = Mathf.Clamp(animSpeed, 0.1f, 10f);
		myAnim.SetFloat ("Speed", animSpeed); // used for blend tree on animator
		
		// move player, etc
		if (!canMove)
		{
				
			myAnim.SetBool ("Jumping", false);
			myAnim.SetBool ("AboutToLand", false);
			return; // don't do any movement stuff if canMove == false 
		}
		
		if (drawDebugRays)
		{
			Debug.DrawRay (targetLook, -cam.forward * camDistance, Color.cyan);
		}

		timeSinceHitJump += Time.deltaTime; // keep track of time since jump button

		if (Input.GetButtonDown ("Jump") && canJump) {
                PlayJumpSound();
			timeSinceHitJump = 0.0f;
		}
			
		// camera dependent transformations
		float inputX = Input.GetAxisRaw ("Horizontal");
		float inputZ= Input.GetAxisRaw ("Vertical");
		
		anyInput = Mathf.Abs (inputX) >= float.Epsilon || Mathf.Abs (inputZ) >= float.Epsilon; // check if no movement this frame
		
		if (anyInput) {
			anyInput = true;
				
			Vector3 newTan = cam.TransformDirection (new Vector3 (inputX, 0.0f, inputZ)).normalized;
				newTan.y = 0.0f;

			// set player movement orientation and rotation relative to camera
			Quaternion newRot = Quaternion.LookRotation (newTan);
			Quaternion newModelRot = model.rotation;
			tform.rotation = newRot;
			model.rotation = newModelRot;
			
			if (grounded) { // different behavior on and off the ground
                    bool sprinting = Input.GetKey ( KeyCode.LeftShift) && canSprint;
                    curSpeed = (sprinting)? runSpeed : walkSpeed;
                    stepSoundTimer -= Time.deltaTime;
                    if (stepSoundTimer < 0f && !m_AudioSource.isPlaying)
                    {
                        PlayFootStepAudio();
                        stepSoundTimer = sprinting? 0.3f : 0.5f;
                    }
			}
                else
                {
                    stepSoundTimer = 0f;
                }
			
		}
		model.rotation = Quaternion.Lerp (model.rotation, tform.rotation, turnRate); // slow reorientation of model towards movement direction

        // Landing preparation logic
        RaycastHit landingHit;
        Vector3 colliderCenter = tform.position + Vector3.up * 0.5f;
        bool landingPrepCheck = Physics.SphereCast(colliderCenter, 0.4f, Vector3.down, out landingHit, 2f);
        if (landingPrepCheck && myrb.velocity.y < -0.1f)
        {
                myAnim.SetBool("AboutToLand", true);
        }
        else
        {
                myAnim.SetBool("AboutToLand", false);
        }
    }

   

    /// <summary>
    /// All rigidbody related physics updates
    /// </summary>
    void FixedUpdate()
		{
		if (!canMove) { return; }
		
		// store last update frame's ground status to compare this frame
		lastGrounded = grounded;
			
		Vector3 colliderCenter = tform.position + Vector3.up * 0.5f;
		int hitNum = Physics.SphereCastNonAlloc (colliderCenter, 0.4f, Vector3.down, hitInfo, 0.2f);
		grounded = hitNum > 0;
		timeSinceGrounded += Time.deltaTime; // keep track of ground time
		
		if (grounded) // grounded	
		{						
			for (int i = 0; i < hitNum; i++)
			{
				hitNormals.Add (hitInfo[i].normal);
			}
				
			while (hitNormals.Count > normalCount) { hitNormals.RemoveAt (0); } // keep size limited
			averageHitNormal = Vector3.zero; // compute average
			for (int i = 0; i < hitNormals.Count; i++)
			{
				averageHitNormal += hitNormals [i];
			}
			averageHitNormal /= normalCount - 1; // final "average" normal
			if (!lastGrounded) { // fresh landing this frame
				if (jumping) {
                        PlayLandingSound();
					}
				jumping = false;
				myAnim.SetBool ("Jumping", false);
				} 
			timeSinceGrounded = 0.0f;
			if (Vector3.Angle (Vector3.up, averageHitNormal) > steepnessThreshold) { // player on too steep of ground, act as ungrounded
				timeSinceGrounded = 1.0f;
					if (drawDebugRays)
					{
						Debug.DrawRay (tform.position, averageHitNormal, Color.red, 10.0f);
					}
				return;
			} else {
					if (drawDebugRays)
					{
						Debug.DrawRay (tform.position, averageHitNormal, Color.green, 10.0f);
                }
            }
			} 
        
            if (grounded && lastGrounded) {
			timeTillRest -= Time.deltaTime; // keep track of when to rest
		}
			
		if (anyInput) { // if player has any horizontal input
			myrb.isKinematic = false; // ensure non-kinematic
			timeTillRest = comeToRestTime; // rejuvenate restTimer
			Vector3 accel = Vector3.zero;
				accel += tform.forward * (grounded ? 1 : airControl); // set accel direction (player's forward)
			myrb.AddForce (accel, ForceMode.VelocityChange); // accelerate player
			Vector3 vel = myrb.velocity; // limit velocity of player from forces and gravity
			myrb.velocity = Vector3.ClampMagnitude (new Vector3(vel.x, 0.0f, vel.z), curSpeed)
				+ new Vector3 (0.0f, vel.y, 0.0f);
			} else if (!hittingBees) // player NOT inputting anything, almost at rest, use kinematics
		{
			// decelerate player proportional to time form last input (time not held input)
			float lerper = grounded ? Mathf.Max(timeTillRest * 2, 0f) : 0.95f; // don't use timeSinceInput in air
			Vector3 velo = myrb.velocity;
            myrb.velocity = new Vector3(velo.x * lerper, velo.y, velo.z * lerper);
			
			// explicit use of kinematic rigidbody:
			// player almost at rest, and grounded, no need to do raycasts to check for sliding to prevent (extra performance)
			if (timeTillRest <= 0.0f && slidePrevention) { // prevent sliding down slopes
				myrb.isKinematic = true;
			}
		}


		// jump for real, also player is NOT hitjumping against something -> wall jumping
		if (timeSinceHitJump < 0.2f && timeSinceGrounded < 0.2f && GetComponent<Targeter> ().targetLookingTowards == null) {
			jumping = true;
			myAnim.SetBool ("Jumping", true);
				PlayJumpSound();
				myrb.isKinematic = false; // ensure player not kinematic any more
			timeTillRest = comeToRestTime; // rejuvenate restTimer

			// jump force integrated
			Vector3 vel = myrb.velocity;
				myrb.velocity = new Vector3 (vel.x, jumpSpeed, vel.z);
			// memory reset
			timeSinceHitJump = 1.0f;
			timeSinceGrounded = 1.0f;
			hitNormals.Clear ();
            

        }

		if (!jumping && lastGrounded) {
			myrb.velocity = Vector3.ProjectOnPlane (myrb.velocity, averageHitNormal); // slope edge case checking
		}
		hittingBees = false;
	}

	/// <summary>
	/// used for bees, etc. launches player in a given direction
	/// </summary>
	/// <param name="force">velocity in a direction</param>
	public void addForce(Vector3 force) {
		hittingBees = true; // prevent slidePrevention, amongst other things
		myrb.AddForce (force, ForceMode.VelocityChange);

        if (!beeInfoShown)
        {
            ShowInformationPanel((int)InformationPanelManager.InformationType.HORNETS, "HORNETS_INFORMATION_PAGE1");
            beeInfoShown = true;
        }
        
	}

    /// <summary>
    /// Used for states like boss intro scene, PAUSING CAN'T BE CALLED WITH THIS!
    /// </summary>
    /// <param name="b"></param>
	public void setCanMove(bool b) {
		canMove = b;
		myrb.isKinematic = !canMove;
	}
		

	/// <summary>
	/// Use this for cutscenes, etc. (in dialogue for instance)
	/// </summary>
	/// <param name="yaw">Yaw in world space, from 0 to 2PI rad</param>
	/// <param name="lerpSpeed">Lerping speed, leave to 0.0 (or any value less than 0.0) for instant transition</param>
	/// <param name="pitch">Pitch in radians</param>
	/// <param name="distance">Distance from target</param>
	public void setCameraLook(float yaw, float lerpSpeed = 0.0f, float pitch = -1f, float distance = -1f)
	{
		// convert yaw to local space
		yaw -= tform.rotation.eulerAngles.y + 90.0f; // accomodate for angle from player to camera
		yaw *= Mathf.Deg2Rad;
		pitch = (pitch < 0) ? camPitch : Mathf.Clamp (pitch * Mathf.Deg2Rad, 0.1f, Mathf.PI - 0.5f);
		distance = (distance < 0) ? camDistance : Mathf.Clamp(distance, 5.0f, maxCameraDistance);

		// if cameraLerpRoutine already running
		if (cameraLerpRoutine != null)
		{
			StopCoroutine (cameraLerpRoutine);
			cameraLerpRoutine = null;
		}

		// no lerping needed
		if (lerpSpeed <= 0.0f)
		{
			camYaw = yaw;
			camPitch = pitch;
			camDistance = distance;
			camLerping = false;
			return;
		}

		// lerping
		camLerping = true;
		cameraLerpRoutine = setCameraLookRoutine (yaw, pitch, distance, lerpSpeed);
		StartCoroutine (cameraLerpRoutine);
	}

	#region camera functions
	private IEnumerator cameraLerpRoutine;
	private IEnumerator setCameraLookRoutine(float yaw, float pitch, float distance, float lerpSpeed)
	{
		
		float startYaw = camYaw; 
		float startPitch = camPitch;
		float startDist = camDistance;

		float time = 0.0f;
		while (time < lerpSpeed)
		{
			// set t equation for yaw, monster hit is more complex (dynamic destination)
			float t = smootherstep (time / lerpSpeed);
				camYaw = Mathf.Lerp (startYaw, yaw, t);
				camPitch = Mathf.Lerp (startPitch, pitch, t);
				camDistance = Mathf.Lerp (startDist, distance, t);

			time += Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
		camYaw = yaw;
		camPitch = pitch;
		camDistance = distance;
		camLerping = false;
	}

		

	#endregion
	
	
	#region helper functions
	// Smoother Step, gets lerp input T value
	private float smootherstep(float t)
	{
		return t * t * t *(t * (t * 6.0f - 15.0f) + 10.0f);
	}
	
	
	#endregion




	//AUDIO
	private void PlayLandingSound()
    {

        int n = Random.Range(1, m_LandSound.Length);
        m_AudioSource.clip = m_LandSound[n];
        m_AudioSource.PlayOneShot(m_AudioSource.clip);
        m_LandSound[n] = m_LandSound[0];
        m_LandSound[0] = m_AudioSource.clip;
    }
    private void PlayJumpSound()
    {

        int n = Random.Range(1, m_JumpSound.Length);
        m_AudioSource.clip = m_JumpSound[n];
        m_AudioSource.PlayOneShot(m_AudioSource.clip);

        // Move picked sound to index 0 so it's not picked next time
        m_JumpSound[n] = m_JumpSound[0];
        m_JumpSound[0] = m_AudioSource.clip;
    }
    private void PlayFootStepAudio()
    {

        // pick & play a random footstep sound from the array,
        // excluding sound at index 0
        int n = Random.Range(1, m_FootstepSounds.Length);
        m_AudioSource.clip = m_FootstepSounds[n];
        m_AudioSource.PlayOneShot(m_AudioSource.clip);
        // move picked sound to index 0 so it's not picked next time
        m_FootstepSounds[n] = m_FootstepSounds[0];
        m_FootstepSounds[0] = m_AudioSource.clip;
    }


    private bool ControllerActive()
    {
        string[] names = Input.GetJoystickNames();
        for (int x = 0; x < names.Length; x++)
        {
            if (names[x] != string.Empty)
            {
                return true;
            }
        }
        return false;
    }

    private void ShowInformationPanel(int InfoType, string TextToShow)
    {
        // Called when we want to turn on the information panel and set its type/text
        GameObject infoMenu = GameObject.Find("InformationMenu");
        if (infoMenu != null && infoMenu.GetComponent<InformationPanelManager>() != null)
        {
            infoMenu.GetComponent<InformationPanelManager>().SetInformationType(InfoType);
            infoMenu.GetComponent<InformationPanelManager>().SetInformationText(TextToShow);
            if (infoMenu.GetComponent<InformationPanelMenu>() != null)
            {
                infoMenu.GetComponent<InformationPanelMenu>().ToggleActive();
            }
        }

        // type 0 = tutorial
        // type 1 = item pickup
        // type 2 = ability reference
    }
    
}

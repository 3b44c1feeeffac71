/*
 * Acts as an EventSystem input module that moves a cursor object with the left stick and turns the
 * Interact button into a submit event on the UI element underneath. Each Process call moves and
 * clamps the cursor, then raycasts from its screen point using pointer 0. It drops hits on the
 * cursor's own graphics, sends move events, and then handles a press or clears the press state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CursorController: PointerInputModule {

	public EventSystem eventSystem;
	public Canvas CurrentCanvas;
	public GameObject CursorObject;
	public float CursorSpeed = 10.0f;

	private Vector2 auxVec2;
	private PointerEventData pointer; 

	protected override void Start()
	{
		base.Start();

		// Process needs all three references, so the object removes itself if any is missing.
		if (CursorObject == null || eventSystem == null || CurrentCanvas == null)
		{
			Destroy(gameObject);
		}
	}

		public override void Process()
		{
			// A locked cursor suspends all pointer handling.
			if (Cursor.lockState == CursorLockMode.Locked)
			{
				return;
			}

		GetPointerData(0, out pointer, true);

		// Only x and y are overwritten with the stick offset, so the addition moves the cursor up
		// to CursorSpeed units per call along each axis. The y axis is inverted.
		Vector3 newpos = new Vector3(CursorObject.transform.position.x, CursorObject.transform.position.y, 0);
		newpos.x = Input.GetAxis("LeftJoystickX") * CursorSpeed;
		newpos.y = -Input.GetAxis("LeftJoystickY") * CursorSpeed;

		CursorObject.transform.position += newpos;

		if (CursorObject.transform.position.x < 0) {
			Vector3 v = CursorObject.transform.position;
			v.x = 0;
			CursorObject.transform.position = v;
		}

		if (CursorObject.transform.position.x > Screen.width) {
			Vector3 v = CursorObject.transform.position;
			v.x = Screen.width;
			CursorObject.transform.position = v;
		}

		if (CursorObject.transform.position.y < 0) {
			Vector3 v = CursorObject.transform.position;
			v.y = 0;
			CursorObject.transform.position = v;
		}

		if (CursorObject.transform.position.y > Screen.height) {
			Vector3 v = CursorObject.transform.position;
			v.y = Screen.height;
			CursorObject.transform.position = v;
		}

		// With a null camera, the position maps directly to screen coordinates.
		var temp = RectTransformUtility.WorldToScreenPoint(null, CursorObject.transform.position);
		auxVec2.x = temp.x;
		auxVec2.y = temp.y;
		pointer.position = auxVec2;

		eventSystem.RaycastAll(pointer, m_RaycastResultCache);

		for (int i = 0; i < m_RaycastResultCache.Count; i++)
		{
			if (m_RaycastResultCache[i].gameObject.name == "Cursor" || m_RaycastResultCache[i].gameObject.name == "CursorObject")
			{
				// Decrementing i keeps the element after a removed one from being skipped.
				m_RaycastResultCache.RemoveAt(i--);
			}
		}

		RaycastResult worldObjectRaycast = FindFirstRaycast(m_RaycastResultCache);

		pointer.pointerCurrentRaycast = worldObjectRaycast;

		ProcessMove(pointer);

		pointer.clickCount = 0;

		if (Input.GetButtonDown("Interact"))
		{
			pointer.pressPosition = auxVec2;
			pointer.clickTime = Time.unscaledTime;
			pointer.pointerPressRaycast = worldObjectRaycast;
			pointer.clickCount = 1;

			if (m_RaycastResultCache.Count > 0)
			{
				pointer.selectedObject = worldObjectRaycast.gameObject;
				// Submit goes to the nearest handler up the hit object's hierarchy, and that
				// handler becomes pointerPress.
				pointer.pointerPress = ExecuteEvents.ExecuteHierarchy(worldObjectRaycast.gameObject, pointer, ExecuteEvents.submitHandler);
				pointer.rawPointerPress = worldObjectRaycast.gameObject;
			}
			else
			{
				pointer.selectedObject = null;
				pointer.pointerPress = null;
				pointer.rawPointerPress = null;
			}
		}
		else
		{
			pointer.clickCount = 0;
			pointer.eligibleForClick = false;
			pointer.pointerPress = null;
			pointer.rawPointerPress = null;
		}
	}
}

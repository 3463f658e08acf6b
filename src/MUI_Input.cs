using UnityEngine;

public class MUI_Input:MonoBehaviour
{																	// Add RequireComponent(MUI_Input) to GameObject that handles the Input
	private	int	dragTreshold = 4;						// dragTreshold = squared 1/20 of the screen height
	public	static	KeyCode	backKeyCode = KeyCode.Escape;
	
	public		static	bool		drag = false;
	public		static	bool		zoom = false;
	public		static	float		zoomVal = 0f;
	public		static	LayerMask	layerMask = 0;		// Layers from 3D world to be hitted and stored in hitPoint and hitObject
	private		static	Camera		muiCamera = null;		// Main Camera for MUI
	private		static	Camera		worldCamera = null;	// Alternative Camera to hit world stored in hitPoint and hitObject

	private		static	bool		lastUpdateClickDown = false;
	public		static	Vector2		dragStart;
	public		static	Vector2		vDrag;
	public		static	bool		moveSlider = false;

	private static	LayerMask		MUIlayerMask = 0;

	public static Vector3 hitPointMUI;
	public static Vector3 hitPoint;
	public static GameObject hitObject;
	public static GameObject MUIObject = null;	// Pointer to Object UI that is actually being touched

	public static int blockZoom = 0;

	private Vector2 tapPos;
	private bool tap;

	public string[]	initLayers;
	public Camera cam;

	private void Awake()
	{
		MUIlayerMask	= LayerMask.GetMask("MUI");
		// A Camera is required on this GameObject; CastRay uses it every time.
		muiCamera 		= GetComponent<Camera>();
		worldCamera 	= muiCamera;
		dragTreshold	= MUI_Screen.height / 20;
		// Squared because it is compared with sqrMagnitude. A 1080-pixel screen gives 54, stored
		// as 2916. The floor of 4 keeps small screens at a 2-pixel minimum.
		dragTreshold	= Mathf.Max (dragTreshold * dragTreshold, 4);
		if (initLayers != null && initLayers.Length > 0)
			foreach (string l in initLayers)
				AddLayer(l);
		if (cam != null)
			SetCamera(cam);
	}

	public static LayerMask	GetMUIlayerMask()
	{
		return MUIlayerMask;
	}

	public static Camera GetCamera()
	{
		return muiCamera;
	}

	public static void SetCamera(Camera c)
	{
		if (!c)
			worldCamera = muiCamera;
		else
			worldCamera = c;
	}
	
	public static void ClearLayerMask()
	{
		layerMask = 0;
	}

	public static bool WasNowClickDown()
	{
		return lastUpdateClickDown;
	}

	public static void AddLayer(string layer)
	{
		layerMask = layerMask | LayerMask.GetMask(layer);
	}
	
	public static void RemoveLayer(string layer)
	{
		LayerMask toRemove = LayerMask.GetMask(layer);
		// The check stops subtraction of a bit that is not set, which would corrupt other layers.
		// An unknown name gives 0 and changes nothing.
		if ((layerMask & toRemove) > 0)
			layerMask -= toRemove;
	}

	// Zoom Input From Mouse ScrollWheel or Two Fingers
	private	void Zoom()
	{
		zoom = false;

		// Ignore if we are blocking zoom (otherwise camera will shake)
		if (blockZoom > 0)
		{
			// blockZoom counts frames: each frame spent here consumes one and skips zoom input.
			--blockZoom;
			return;
		}

		// Mouse ScrollWheel
		zoomVal	= Input.GetAxis("Mouse ScrollWheel") * 2.5f;
		if (Mathf.Abs(zoomVal) > 0.1)
			zoom = true;
		else
		// Two Fingers
		if (Input.touchCount == 2)
		{
			Touch t1 = Input.GetTouch(0);
			if (t1.phase == TouchPhase.Moved)
			{
				Touch t2 = Input.GetTouch(1);
				if (t2.phase == TouchPhase.Moved)
				{
					Vector2 cur  =  Input.GetTouch(0).position             - Input.GetTouch(1).position;
					// Finger distance in the previous frame, rebuilt by subtracting each touch's
					// deltaPosition.
					Vector2 prev = (Input.GetTouch(0).position             - Input.GetTouch(0).deltaPosition) -
								   (Input.GetTouch(1).position			   - Input.GetTouch(1).deltaPosition);
					// Scaled by screen height so a pinch gives the same zoomVal at any resolution.
					// For example, a 20-pixel spread on a 1000-pixel screen gives 1.
					zoomVal = (cur.magnitude - prev.magnitude) * 50f / Screen.height;
					zoom = true;
				}
			}
		}
	}

	// Drag Input from Mouse or One Finger
	private	void Drag()
	{
		// One Finger Down, Remember Position
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			dragStart	= Input.GetTouch(0).position;
		}
		else
		// More than one Finger, no Drag
		if (Input.touchCount > 1)
		{
			// A negative x marks "no valid drag start". The move branches require x >= 0, so a
			// finger left over from a multi-touch cannot start a drag.
			dragStart.x	= -1f;
			if (drag)
				drag	= false;
		}
		else
		// Mouse Down, Remember Position
		if (Input.GetMouseButtonDown(0))
		{
			dragStart	= Input.mousePosition;
		}
		else
		if (Input.touchCount == 1)
		{
			// One Finger Moving
			if (Input.GetTouch(0).phase == TouchPhase.Moved && dragStart.x >= 0f)
			{
				vDrag		= Input.GetTouch(0).position - dragStart;
				if (!drag)
				{
					int threshold = dragTreshold;
					// With no scroll active, or while a slider is held, any movement of one pixel
					// or more starts a drag.
					if (!MUI_Scroll.IsAnyScrollActive() || moveSlider)
						threshold = 1;
					if (vDrag.sqrMagnitude >= threshold)
					{
						drag        = true;
						// Cleared so the first drag frame does not jump by the whole threshold
						// distance.
						vDrag		= Vector2.zero;
						// send Up Because Scrolling has started before we had the time to start dragging
						if (MUIObject != null && !moveSlider && IsChildOfScroll(MUIObject))
						{
							MUIObject.SendMessage("Up", SendMessageOptions.DontRequireReceiver);
							MUIObject	= null;
						}
					}
				}
				if (drag)
				{
					// Restarting from the current position each frame makes vDrag a per-frame
					// delta while dragging.
					dragStart	= Input.GetTouch(0).position;
				}
			}
			else
			// One Finger Still Down but not moving
			if (Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
				vDrag		= Vector2.zero;
				if (drag)
				{
					dragStart	= Input.GetTouch(0).position;
				}
			}
		}
		else
		// Mouse Moving
		if (Input.GetMouseButton(0) && dragStart.x >= 0f)
		{
			vDrag		= (Vector2)Input.mousePosition - dragStart;
			if (!drag)
			{
				int threshold = dragTreshold;
				if (!MUI_Scroll.IsAnyScrollActive() || moveSlider)
					threshold = 1;
				if (vDrag.sqrMagnitude >= threshold)
				{
					drag        = true;
					vDrag		= Vector2.zero;
					// send Up Because Scrolling has started before we had the time to start dragging
					if (MUIObject != null && !moveSlider && IsChildOfScroll(MUIObject))
					{
						MUIObject.SendMessage("Up", SendMessageOptions.DontRequireReceiver);
						MUIObject	= null;
					}
				}
			}
			if (drag)
				dragStart	= Input.mousePosition;
		}
		else
		// Button Released, not drag
		if (drag)
		{
			drag	= false;
		}
	}

	// Finger Down (include first finger down)
	private bool FingerDown()
	{
		if (Input.touchCount > 0)
		{
			// Only the first touch that began this frame is used.
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch t	= Input.GetTouch(i);
				if (t.phase == TouchPhase.Began)
				{
					tapPos	= Input.GetTouch(i).position;
					return true;
				}
			}
		}
		else
		if (Input.GetMouseButtonDown(0))
		{
			tapPos	= Input.mousePosition;
			return true;
		}
		return false;
	}

	// Finger Up (wait for all up to accept)
	private bool FingerUp()
	{
		if (Input.GetMouseButtonUp(0))
		{
			tapPos	= Input.mousePosition;
			return true;
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t	= Input.GetTouch(i);
			if (t.phase == TouchPhase.Ended)
			{
				tapPos	= Input.GetTouch(i).position;
				return true;
			}
		}
		return false;
	}

	// Per Frame Input
	void Update()
	{
		hitObject = null;
		// Reset every frame, so hitObject and WasNowClickDown hold only for the frame of the
		// press.
		lastUpdateClickDown	= false;

		// Two Fingers Up
		if (Input.touchCount > 1 && MUIObject && blockZoom == 0)
		{
			MUIObject.SendMessage("Up", SendMessageOptions.DontRequireReceiver);
			MUIObject	= null;
		}

		// Zoom Camera
		Zoom();
		// Zoom frames also skip drag, press and release handling.
		if (zoom)				// If we are zooming (with the mousewheel or 2 touches) we process no further input
			return;

		// Drag (Can become a scroll or move a slide)
		Drag();
		if (moveSlider && drag)
		{
			tapPos	= Input.mousePosition;
			CastRay(false, false, true);
		}

		// One Finger Down, Remember Position
		if (FingerDown())
		{
			lastUpdateClickDown = true;
			CastRay(true, false, false);
		}
		else
		// One Finger Up, Remember Position
		if (FingerUp())
		{
			moveSlider			= false;
			CastRay(false, true, false);
		}
	}

	private	void CastRay(bool down, bool up, bool move)
	{
		// Fire Up On Last Object That has Being pressed
		if (up && MUIObject)
		{
			// Up goes to the pressed object before the ray, so it arrives even when the release is
			// off that object.
			MUIObject.SendMessage("Up", SendMessageOptions.DontRequireReceiver);
		}

		// Cast Ray to Find MUI Object
		Ray ray = muiCamera.ScreenPointToRay(tapPos);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 100, MUIlayerMask))
		{
			// Ignore Continous UI Objects: Only can be altered (Radar) 
			if (hit.collider.gameObject.GetComponent<MUI_Continous>() != null)
			{
				if (up)
					MUIObject	= null;
				return;
			}
			// select MUI Object
			if (down)
			{
				if (MUIObject)
					MUIObject.SendMessage("Up", SendMessageOptions.DontRequireReceiver);
				MUIObject	= hit.collider.gameObject;
				// No Pressable UI Objects
				if (MUIObject.GetComponent<MUI_Button>() != null)
				{
					// Objects with MUI_Button are not kept and get no Down.
					MUIObject	= null;
					return;
				}
				// Set Move Slider
				moveSlider	= MUIObject.GetComponent<MUI_Slider>() != null;
				hitPointMUI = hit.point;
				MUIObject.SendMessage("Down", SendMessageOptions.DontRequireReceiver);
			}
			else
			// Moving Slider
			if (move)
			{
				hitPointMUI = hit.point;
				if (MUIObject)
					MUIObject.SendMessage("MoveSlider", SendMessageOptions.DontRequireReceiver);
			}
			else
			// Call Method
			if (up && MUIObject == hit.collider.gameObject)
			{
				hitPointMUI = hit.point;
				MUIObject.SendMessage("Click", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		// As not MUI Object was hit cast a Ray to a particular layer (Separeted from MUI ones)
		if (down && layerMask > 0)
		{
			// Use alternative camera for raycasting? 
			if (muiCamera != worldCamera)
				ray = worldCamera.ScreenPointToRay(tapPos);
			if (Physics.Raycast (ray, out hit, 500f, layerMask))
			{
				// store hitPoint and hitObject
				hitObject 	= hit.collider.gameObject;
				hitPoint	= hit.point;
			}
		}
		if (up && MUIObject)
		{
			MUIObject	= null;
		}
	}

	private bool IsChildOfScroll(GameObject go)
	{
		if (go == null)
			return false;
		if (go.GetComponentInParent<MUI_Scroll>() != null)
			return true;
		return false;
	}
}

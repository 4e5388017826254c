using UnityEngine;
using System.Collections.Generic;

// A small utility class to prevent input from moving the joystick outside of the bounds.
public class Boundary
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}

[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour {

	// A simple singleton class to manage access to joysticks present.
	// If we don't use this then each Joystick must be polled for touch.
	private static string joysticksTag = "joystick";
	/// <summary>
	/// Shared by all instances and filled by the first Awake of each scene. It lets each joystick
	/// release a finger that another one has just latched.
	/// </summary>
	private static List<Joystick> joysticks;	// A reference to all joysticks instantiated.
	private static bool enumeratedJoysticks = false;
	private static float tapTimeDelta = 0.3f;	// Time allowed between taps.

	public bool touchPad = false;				// Is this a TouchPad?
	public bool fadeGUI = false;				// Should the joystick GUI fade in/out based on touch position?
	public bool normalize = false;				// Should the output be normalised?
	public Vector2 deadZone = Vector2.zero;		// Control when position is output.
	public int tapCount = -1;					// Current tap count.
	private Rect touchZone;						// Used to identify the extents of our TouchPad.
	private float tapTimeWindow = 0.0f; 			// How much time there is left for a tap to occur.
	private Vector2 fingerDownPos;				// Where we first detected the touch.
	

	private int lastFingerId = -1;				// Finger last used for this joystick.
	private Boundary guiBoundary = new Boundary();	// Boundary constraints if theJoystick is allowed to move.
	private GUITexture gui;						// Reference to the GUITexture.
	private Rect defaultRect;					// Default position / extents of the joystick graphic.	
	private Vector2 guiTouchOffset;				// Offset to apply to touch input.
	private Vector2 guiCenter;					// Center of joystick.

	public bool isFingerDown{
		get {return !(lastFingerId == -1);}
	}
	/// <summary>
	/// Restarts this joystick only if it holds the given finger, so one finger never drives two
	/// joysticks.
	/// </summary>
	public int latchedFinger{
		set{
				if(lastFingerId == value){
					Restart();
				}
		}
	}
	
	// Changes joystick tag
	void Reset(){
		try{
			gameObject.tag = joysticksTag;
		}
		catch(System.Exception){
			Debug.LogError("The \""+joysticksTag+"\" tag has not yet been defined in the Tag Manager.");
			// Rethrown after logging, so setup stops instead of running untagged.
			throw;
		}
	}
	
	// Initialization
	void Awake(){
		// Cache a reference to the GUITexture
		gui = GetComponent<GUITexture>();
		// Without a texture the object is deactivated and none of the setup below runs.
		if(gui.texture == null){
			Debug.LogError("Joystick object requires a valid texture!");
			gameObject.SetActive(false);
			return;
		}
	
		// We only need to calculate this once, as we check it,
		// therefore track the joystick instances, to manage them.
		if(!enumeratedJoysticks){
			// Make sure we've defined the tag, and collect all Joystick instances
			try{
				var objects = GameObject.FindGameObjectsWithTag(joysticksTag);
				joysticks = new List<Joystick>(objects.Length);
			
				foreach(GameObject o in objects){
					Joystick j = o.GetComponent<Joystick>();
					if(j == null){
						// Every object with the joystick tag must carry a Joystick component.
						// Otherwise collection fails and Awake rethrows.
						throw new System.NullReferenceException("Joystick gameObject found without a suitable Joystick component.");
					}
					joysticks.Add(j);
				}
				enumeratedJoysticks = true;
			}
			catch(System.Exception e){
				Debug.LogError("Error collecting Joystick objects: " + e.Message);
				throw;
			}
		}
		defaultRect = gui.pixelInset;
		// The viewport position (0..1) is folded into the pixel rect, then zeroed so the inset
		// alone places the graphic. Example: x 0.1 on an 800-wide screen adds 80 pixels.
		defaultRect.x += transform.position.x * Screen.width;
		defaultRect.y += transform.position.y * Screen.height;
		
		transform.position = new Vector3(0, 0, transform.position.z);
			
		// If we have a touchPad, calculate it's touch zone
		if(touchPad){
			touchZone = defaultRect;
		}
		else{
			// Otherwise gui texture, so calculate positions/boundaries for touch and movement
			guiTouchOffset.x = defaultRect.width * 0.5f;
			guiTouchOffset.y = defaultRect.height * 0.5f;
		
			guiCenter.x = defaultRect.x + guiTouchOffset.x;
			guiCenter.y = defaultRect.y + guiTouchOffset.y;
				
			// The knob may move half its size either side of its rest corner. Example: a 100-wide
			// rect at x=50 ranges from 0 to 100.
			guiBoundary.min.x = defaultRect.x - guiTouchOffset.x;
			guiBoundary.max.x = defaultRect.x + guiTouchOffset.x;
			guiBoundary.min.y = defaultRect.y - guiTouchOffset.y;
			guiBoundary.max.y = defaultRect.y + guiTouchOffset.y;
		}
	}
	
	// The next scene's joysticks collect themselves again
	void OnDestroy(){
		enumeratedJoysticks = false;
	}
	
	public void Enable(){
		this.enabled = true;
	}
	
	public void Disable(){
		this.enabled = false;
	}

	// Reset position
	public void Restart(){
			gui.pixelInset = defaultRect;
			lastFingerId = -1;
		
			position = Vector2.zero;
			fingerDownPos = Vector2.zero;
		
		if(touchPad && fadeGUI)
			gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.025f);
	}
	
	public Vector2 position { get; private set; }         // [-1, 1] output

	// Update joystick position
	void Update(){
		int count = Input.touchCount;
			
		// Countdown until we've exceeded the double tap window
		if(tapTimeWindow > 0) {
			tapTimeWindow -= Time.deltaTime;
		}else
			tapCount = 0;
			
		// No fingers, so restart
		if(count == 0 ){
			// With no touches at all the finger is released and the knob recentred.
			Restart();
		}else{
			for(int ix=0;ix<count;ix++){
				// Get the touch
				Touch touch = Input.GetTouch(ix);
				// Offset by half the size so the knob's centre, not its corner, sits under the
				// finger.
				Vector2 guiTouchPos = touch.position - guiTouchOffset;
					
				bool shouldLatchFinger = false;
				if(touchPad && touchZone.Contains(touch.position)){
					shouldLatchFinger = true;
				}
				else if(gui.HitTest(touch.position)){
					shouldLatchFinger = true;
				}
				
				if(shouldLatchFinger){
					// Latches only a finger this joystick does not already hold, then tells every
					// other joystick to drop that finger.
					if(lastFingerId == -1 || lastFingerId != touch.fingerId){
						
						if(touchPad){
							
							if(fadeGUI)
								gui.color = new Color(gui.color.r, gui.color.g, gui.color.b, 0.15f);

							lastFingerId = touch.fingerId;
							fingerDownPos = touch.position;
						}

						lastFingerId = touch.fingerId;

						if(tapTimeWindow > 0){
							tapCount++;
						}else{
							tapCount = 1;
							tapTimeWindow = tapTimeDelta;
						}

						foreach(Joystick j in joysticks){
							if(j == this) continue;
							j.latchedFinger = touch.fingerId;
						}
					}
					
				}
				
				if(lastFingerId == touch.fingerId){
					// Override the tap count with what the device reports if it is greater.
					if(touch.tapCount > tapCount){
						tapCount = touch.tapCount;
					}
						
					if(touchPad){
						// Compute the output
						position = new Vector2(Mathf.Clamp((touch.position.x - fingerDownPos.x) / (touchZone.width / 2f), -1f, 1f),
		                                       Mathf.Clamp((touch.position.y - fingerDownPos.y) / (touchZone.height / 2f), -1f, 1f));
					}else{
						gui.pixelInset = new Rect(Mathf.Clamp(guiTouchPos.x, guiBoundary.min.x, guiBoundary.max.x),
			                                      Mathf.Clamp(guiTouchPos.y, guiBoundary.min.y, guiBoundary.max.y),
			                                      gui.pixelInset.width, gui.pixelInset.height);
					}
							
					// Detect when the touch ends ...
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
						Restart();
					}
				}
			}
		}
		if(!touchPad){
			// Compute the output
			position = new Vector2((gui.pixelInset.x + guiTouchOffset.x - guiCenter.x) / guiTouchOffset.x,
			                       (gui.pixelInset.y + guiTouchOffset.y - guiCenter.y) / guiTouchOffset.y);
		}
		float absoluteX = Mathf.Abs(position.x);
		float absoluteY = Mathf.Abs(position.y);
		// Example: with deadZone.x 0.2 and normalize set, 0.6 becomes (0.6-0.2)/0.8 = 0.5, and 0.1
		// becomes 0.
		if(absoluteX < deadZone.x) {
			// Report the joystick as being at the center if it is within the dead zone
			position = new Vector2(0, position.y);
		}
		else if(normalize) {
			// Rescale the output after taking the dead zone into account
			position = new Vector2(Mathf.Sign(position.x) * (absoluteX - deadZone.x) / (1 - deadZone.x), position.y);
		}
		
		if(absoluteY < deadZone.y) {
			// Report the joystick as being at the center if it is within the dead zone
			position = new Vector2(position.x, 0);
		}
		else if(normalize) {
			// Rescale the output after taking the dead zone into account
			position = new Vector2(position.x, Mathf.Sign(position.y) * (absoluteY - deadZone.y) / (1 - deadZone.y));
		}
	}
}

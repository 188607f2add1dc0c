/// <summary>
/// Reads the saved controller choice, lays out the on-screen touch buttons for it, and turns
/// touches into static drive values (moveCar, steerangle, handbrake, handbrake_value) plus the
/// controle_active flag, which other scripts read, for example tankHead. Start is a coroutine that
/// resets these values, sets the button positions through UI_ percentages, waits three seconds and
/// then sets moveCar to 1. Steering comes from the SteeringControl joystick in modes 0 and 1, from
/// the left and right buttons in mode 2, and from device tilt in mode 3.
/// </summary>
[System.Serializable]
public class TouchControl : UnityEngine.MonoBehaviour {

		/// <summary>
		/// moveCar is 1 after an Acc touch or the Start delay, 0 on a brake press or a released
		/// touch, and -1 on a gear press.
		/// </summary>
		[System.NonSerialized]
		public static int moveCar  = 0;
		[System.NonSerialized]
		public static bool  handbrake= false;
		[System.NonSerialized]
		public static  int handbrake_value= 0;
		[System.NonSerialized]
		public static  bool controle_active= false;
		/// <summary>
		/// These GUITextures act as buttons through screen-rect hit tests in Update, and Start sets
		/// their UI_ layout percentages.
		/// </summary>
		public UnityEngine.GUITexture Acc ;                     
		public UnityEngine.GUITexture brake ;                    
		public UnityEngine.GUITexture gear ;                    
		public UnityEngine.GUITexture left;                     
		public UnityEngine.GUITexture right ;   
		[System.NonSerialized]
		public static  float steerangle;
		public UnityEngine.Transform joystickControl ;
		public UnityEngine.Transform joystick_area_tran;


		public UnityEngine.GameObject barkelight_gameobject;
		public UnityEngine.Material brakelightOn;
		public UnityEngine.Material brakelightOff;
		
		[System.NonSerialized]
		public static  int controllNumber ;

		public float[] controllPosition = new float[5]; 

		bool gameStart;


	void  Awake ()
	{
		// Lets Input.touchCount report several fingers, so steering and a pedal can be held at the
		// same time.
		UnityEngine.Input.multiTouchEnabled = true;
	}

	 System.Collections.IEnumerator Start ()
	{
	
		moveCar=0;
		steerangle=0;
		handbrake_value=0;
		// A missing key reads as 0, which takes the same joystick path as 1.
		controllNumber = UnityEngine.PlayerPrefs.GetInt("Controller");


		gameStart = false;
		controle_active = false;
		  
		// Joystick layout: the arrow buttons are hidden and disabled, and the brake and Acc
		// buttons are repositioned.
		if(controllNumber == 1 || controllNumber == 0)
		{
			left.transform.gameObject.SetActive(false);
			right.transform.gameObject.SetActive(false);
			joystickControl.transform.gameObject.SetActive(true);
			left.enabled = false;
			right.enabled = false;
			
			
			((UI_)brake.transform.gameObject.GetComponent(typeof(UI_))).xpercentage = 0.7f;
			((UI_)brake.transform.gameObject.GetComponent(typeof(UI_))).ypercentage = 0.15f;
		
			((UI_)Acc.transform.gameObject.GetComponent(typeof(UI_))).ypercentage = 0.3f;
		}
		else if(controllNumber == 2)
		{
			// Button layout: the joystick is hidden, and every button is shown and enabled.
			left.transform.gameObject.SetActive(true);
			right.transform.gameObject.SetActive(true);
			joystickControl.transform.gameObject.SetActive(false);
			Acc.transform.gameObject.SetActive(true);
			brake.transform.gameObject.SetActive(true);
			gear.transform.gameObject.SetActive(true);
			gear.enabled = true;
			Acc.enabled = true;
			brake.enabled = true;
			left.enabled = true;
			right.enabled = true;
			
			((UI_)left.transform.gameObject.GetComponent(typeof(UI_))).xpercentage = 0.04f;
			((UI_)left.transform.gameObject.GetComponent(typeof(UI_))).ypercentage = 0.04f;
			((UI_)right.transform.gameObject.GetComponent(typeof(UI_))).xpercentage = 0.18f;
			((UI_)right.transform.gameObject.GetComponent(typeof(UI_))).ypercentage = 0.04f;
			((UI_)brake.transform.gameObject.GetComponent(typeof(UI_))).xpercentage = 0.7f;
			((UI_)brake.transform.gameObject.GetComponent(typeof(UI_))).ypercentage = 0.15f;
			((UI_)Acc.transform.gameObject.GetComponent(typeof(UI_))).ypercentage = 0.3f;
		}
		else if(controllNumber == 3)
		{
			// Tilt layout: the joystick and arrows are hidden, and the brake moves near the
			// corner.
			left.transform.gameObject.SetActive(false);
			right.transform.gameObject.SetActive(false);
			joystickControl.transform.gameObject.SetActive(false);
			((UI_)brake.transform.gameObject.GetComponent(typeof(UI_))).xpercentage = 0.03f;
			((UI_)brake.transform.gameObject.GetComponent(typeof(UI_))).ypercentage = 0.03f;
			((UI_)Acc.transform.gameObject.GetComponent(typeof(UI_))).ypercentage = 0.24f;
		}
		// Update keeps running during this wait, so touches can change moveCar before it is forced
		// to 1.
		yield return new UnityEngine.WaitForSeconds(3);
		moveCar = 1;
		gameStart = true;

	}

	void  FixedUpdate ()
	{
		// This overwrites any zero that Update's release branch wrote, so in modes 0 and 1 the
		// joystick's x has the final say.
		if(controllNumber == 1 || controllNumber == 0)
			steerangle = ((SteeringControl)joystickControl.GetComponent(typeof(SteeringControl))).x;
	}
	void  Update ()
	{

	
		if(controllNumber == 3)
		{
			// A tilt of 0.3 on x gives steerangle 0.6, and full tilt gives ±2, with no clamp here.
			steerangle = UnityEngine.Input.acceleration.x*2f;
		}

		
	
		// Touches are handled in index order, and each can overwrite the last, so an Acc hold on
		// touch 0 followed by an ending touch 1 leaves moveCar at 0.
		for(int i = 0;i<UnityEngine.Input.touchCount;i++)
		{
			UnityEngine.Touch touch = UnityEngine.Input.GetTouch(i);
			if(touch.phase == UnityEngine.TouchPhase.Began ||touch.phase == UnityEngine.TouchPhase.Stationary ||touch.phase ==UnityEngine.TouchPhase.Moved)
			{	
				if(Acc.GetScreenRect().Contains(touch.position)){
					controle_active = true;
					moveCar = 1;
				}	
				// Brake and reverse respond only while their GUITexture is enabled.
				if(brake.GetScreenRect().Contains(touch.position)&& brake.enabled)
				{
					controle_active = true;
					moveCar = 0;
					// Brake is tested after Acc, so a touch inside both rects ends with moveCar 0.
					handbrake_value = 1;	
					handbrake = true;
				}
				if(gear.GetScreenRect().Contains(touch.position)&& gear.enabled){
					controle_active = true;
					moveCar = -1;
				}	
				if(left.GetScreenRect().Contains(touch.position) && controllNumber == 2){
					controle_active = true;
					steerangle = -1;
				}	
				if(right.GetScreenRect().Contains(touch.position) && controllNumber == 2){
					controle_active = true;
					steerangle = 1;
				}
				
			}else{
				// An ended or canceled touch resets every drive value; mode 3 keeps its steering
				// because Update recomputes it from tilt each frame.
				controle_active = false;
				if(controllNumber == 1 || controllNumber == 2 || controllNumber == 0)
				{
					UnityEngine.Debug.Log(steerangle);
					steerangle = 0;
				}
				handbrake_value = 0;
				moveCar = 0;
				handbrake = false;
				
				
			}
			//Stoppar TouchControle_active om man inte är i touchContollen när man trycker men fingret inte är i kontorllerna
			if(touch.phase == UnityEngine.TouchPhase.Began ||touch.phase == UnityEngine.TouchPhase.Stationary ||touch.phase ==UnityEngine.TouchPhase.Moved){
				// A pedal touch while steering is nonzero keeps controle_active set, even if an
				// earlier touch cleared it.
				if(Acc.GetScreenRect().Contains(touch.position) ||brake.GetScreenRect().Contains(touch.position) ||gear.GetScreenRect().Contains(touch.position)){
					if(steerangle != 0)
						controle_active = true;
				}
				if(touch.phase == UnityEngine.TouchPhase.Began){
					//vid tryck på knappar i touchcontrol
					if(Acc.GetScreenRect().Contains(touch.position)){//accellerationsknappen trycks
					}
					else if(brake.GetScreenRect().Contains(touch.position)){//Handbromsknappen trycks
					}
					else if(gear.GetScreenRect().Contains(touch.position)){//Backenknappen trycks
					}
					else{
						// A fresh touch outside all three buttons clears the flag only when no
						// steering is applied.
						if(steerangle == 0)//om man fortfarande är inne i joystickcontrollen och ingen knapp trycks på
							controle_active = false;
					}
				}
				
			}
		}
	}
}

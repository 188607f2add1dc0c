/// <summary>
/// Rotates this object's local orientation from finger drags while TouchControl.controle_active is
/// false, and hides its own renderer at Start.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Camera-Control/Mouse Orbit")]

public class tankHead : UnityEngine.MonoBehaviour
{ 
    
	public UnityEngine.Transform target;
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;


	public int yMinLimit = -20;
	public int yMaxLimit = 80;


	private float x = 0.0f;
	private float y = 0.0f;

	public int xsign = 1;



	void  Start ()
	{
		gameObject.renderer.enabled = false;
	}
	void  LateUpdate ()
	{
		if(!TouchControl.controle_active)
		{

			var headUp = transform.TransformDirection(UnityEngine.Vector3.up);
			var targetUp = target.transform.TransformDirection(UnityEngine.Vector3.up);
			// When this object's up axis points against the target's, the horizontal drag
			// direction is flipped so dragging still feels the same way.
			if(UnityEngine.Vector3.Dot(headUp,targetUp) < 0)
			{
				xsign = -1;
			}
			else
			{
				xsign = 1;
			}


			foreach (UnityEngine.Touch touch in UnityEngine.Input.touches)
			{
				if  (touch.phase == UnityEngine.TouchPhase.Moved) 
				{

					x += xsign* touch.deltaPosition.x * xSpeed * 0.02f;
					y -= touch.deltaPosition.y * ySpeed * 0.02f;


					// Only the pitch is limited, so yaw x keeps growing without wrapping.
					y = ClampAngle(y, yMinLimit, yMaxLimit);
					
					UnityEngine.Quaternion rotation = UnityEngine.Quaternion.Euler(y, x, 0);
					
					transform.localRotation  = rotation;
					
					
				}
			}
			
			
			
			
			
		}
	}
	
	/// <summary>
	/// Wraps the angle by 360 at most once, then clamps it; with limits -20 to 80, an angle of 400
	/// becomes 40 and -400 becomes -20.
	/// </summary>
	public static float ClampAngle (float angle ,float min ,float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return UnityEngine.Mathf.Clamp (angle, min, max);
	}
}//class

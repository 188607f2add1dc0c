/// <summary>
/// Joystick: x is the held finger's offset from the centre of the joystick's rect, -1 at its left edge to 1 at its right.
/// </summary>
public class SteeringControl : UnityEngine.MonoBehaviour {

	public float x;

	void  Update ()
	{
		x = 0;
		UnityEngine.Rect area = ((UnityEngine.GUITexture)GetComponent(typeof(UnityEngine.GUITexture))).GetScreenRect();
		foreach (UnityEngine.Touch touch in UnityEngine.Input.touches)
		{
			if(touch.phase != UnityEngine.TouchPhase.Ended && touch.phase != UnityEngine.TouchPhase.Canceled && area.Contains(touch.position))
				x = (touch.position.x - area.x - area.width / 2) / (area.width / 2);
		}
	}
}

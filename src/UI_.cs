/// <summary>
/// Places its button each frame at xpercentage and ypercentage of the screen's width and height.
/// </summary>
public class UI_ : UnityEngine.MonoBehaviour {

	public float xpercentage;
	public float ypercentage;

	void  Update ()
	{
		transform.position = new UnityEngine.Vector3(xpercentage, ypercentage, transform.position.z);
	}
}

/// <summary>
/// Does the engine's part: builds the scene as the inspector wires it, feeds touches and runs the frames.
/// </summary>
public class Scene {

	public readonly tankHead head;
	/// <summary>
	/// Bare object whose transform becomes the head's target at the end of the constructor; callers
	/// may rotate it before stepping.
	/// </summary>
	public readonly UnityEngine.Transform target = new UnityEngine.GameObject().transform;

	public Scene (int? controller = null)
	{
		// Empties the engine's behaviours, coroutines and clock so that a new Scene starts again
		// from time zero.
		UnityEngine.Engine.NewScene();
		// Input and PlayerPrefs are static, so the tilt and the controller choice are reset here,
		// and an earlier scene's values don't leak into this one.
		UnityEngine.Input.acceleration = default;
		if(controller is int number)
			UnityEngine.PlayerPrefs.SetInt("Controller", number);
		else
			UnityEngine.PlayerPrefs.DeleteKey("Controller");
		var control = (TouchControl)new UnityEngine.GameObject().AddComponent(typeof(TouchControl));
		// Arguments are screen fractions and a size in pixels: Acc at 0.85, 0.3 with size 96
		// covers x 680 to 776 and y 144 to 240 on the 800 by 480 screen.
		control.Acc = Button(0.85f, 0.3f, 96);
		control.brake = Button(0.7f, 0.15f, 96);
		control.gear = Button(0.85f, 0.05f, 96);
		control.left = Button(0.04f, 0.04f, 96);
		control.right = Button(0.18f, 0.04f, 96);
		control.joystickControl = Button(0.05f, 0.05f, 160).transform;
		// SteeringControl reads the GUITexture on its own object, so it has to sit on the
		// joystick's object.
		control.joystickControl.gameObject.AddComponent(typeof(SteeringControl));
		head = (tankHead)new UnityEngine.GameObject().AddComponent(typeof(tankHead));
		head.target = target;
	}

	static UnityEngine.GUITexture Button (float x, float y, float size)
	{
		var gameObject = new UnityEngine.GameObject();
		// UI_ places the object only in its Update, so the rect stays at the origin until a frame
		// has run.
		var place = (UI_)gameObject.AddComponent(typeof(UI_));
		place.xpercentage = x;
		place.ypercentage = y;
		var texture = (UnityEngine.GUITexture)gameObject.AddComponent(typeof(UnityEngine.GUITexture));
		texture.pixelInset = new UnityEngine.Rect(0, 0, size, size);
		return texture;
	}

	/// <summary>
	/// Runs one input line (touches, "tilt X" or "wait S") and tells the state after it.
	/// </summary>
	public string Step (string line)
	{
		// An empty line gives no words and words[0] would throw; Main skips blank lines for this
		// reason.
		string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		// Touches are cleared on every step, so a held finger has to be repeated on each line, and
		// wait and tilt lines run with no finger down.
		UnityEngine.Input.touches = new UnityEngine.Touch[0];
		if(words[0] == "wait")
			frames = (int)System.Math.Round(float.Parse(words[1]) / 0.02f);
		else if(words[0] == "tilt")
			UnityEngine.Input.acceleration = new UnityEngine.Vector3(float.Parse(words[1]), 0, 0);
		else
			UnityEngine.Input.touches = System.Array.ConvertAll(line.Split(';'), Touch);
		for(int i = 0; i < frames; i++)
			UnityEngine.Engine.RunFrame(0.02f);
		// The head's facing is its local rotation applied to forward (0, 0, 1), printed to two
		// decimals.
		UnityEngine.Vector3 faces = head.transform.localRotation * new UnityEngine.Vector3(0, 0, 1);
		return $"moveCar={TouchControl.moveCar} steerangle={TouchControl.steerangle} handbrake={TouchControl.handbrake} handbrake_value={TouchControl.handbrake_value} controle_active={TouchControl.controle_active} head=({faces.x:0.00}, {faces.y:0.00}, {faces.z:0.00})";
	}

	static UnityEngine.Touch Touch (string text)
	{
		string[] words = text.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		float[] n = System.Array.ConvertAll(words[1..], float.Parse);
		// The phase is parsed ignoring case, so "began" gives Began.
		return new UnityEngine.Touch {
			phase = System.Enum.Parse<UnityEngine.TouchPhase>(words[0], true),
			position = new UnityEngine.Vector2(n[0], n[1]),
			deltaPosition = n.Length > 2 ? new UnityEngine.Vector2(n[2], n[3]) : default
		};
	}

	static void Main (string[] args)
	{
		// An optional first argument sets the controller; then each non-blank line of standard
		// input prints one state line, until input ends.
		var scene = new Scene(args.Length > 0 ? int.Parse(args[0]) : null);
		for(string line; (line = System.Console.ReadLine()) != null;)
			if(line.Trim() != "")
				System.Console.WriteLine(scene.Step(line));
	}
}

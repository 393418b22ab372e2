using UnityEngine;

/// <summary>
/// On-screen steering wheel. A press that starts on it and drags turns it by how far the pointer
/// turns around its centre, up to maxAngle either way; let go, it comes back to the centre.
/// Angles count counter-clockwise on screen as positive.
/// </summary>
public class Direction : MonoBehaviour {
	public Texture2D wheelTexture;
	// In the 480×320 reference units that vites uses, on the side opposite the gear button.
	public Rect wheelRect = new Rect(20, 180, 120, 120);
	public float maxAngle = 180.0f;
	
	private float angle;
	private float lastPointer;
	private bool pressed;
	private bool held;
	
	// Fraction of full lock, from -1 to 1.
	public float GetAngle() {
		return angle / maxAngle;
	}
	
	void Update () {
		bool down = Input.GetMouseButton(0);
		// Pointer from the wheel's centre in reference units, y up.
		float x = Input.mousePosition.x * 480f / Screen.width - (wheelRect.x + wheelRect.width / 2);
		float y = Input.mousePosition.y * 320f / Screen.height - (320f - wheelRect.y - wheelRect.height / 2);
		float pointer = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
		if(down && !pressed){
			held = x * x + y * y <= wheelRect.width * wheelRect.width / 4;
		}else if(down && held){
			angle = Mathf.Clamp(angle + Mathf.DeltaAngle(lastPointer, pointer), -maxAngle, maxAngle);
		}
		if(!down){
			held = false;
			angle = 0;
		}
		pressed = down;
		lastPointer = pointer;
	}
	
	void OnGUI() {
		// GUI y points down, so a counter-clockwise turn is a negative one here.
		float sx = Screen.width / 480f;
		float sy = Screen.height / 320f;
		GUI.matrix = Matrix4x4.TRS (new Vector3 ((wheelRect.x + wheelRect.width / 2) * sx, (wheelRect.y + wheelRect.height / 2) * sy, 0), Quaternion.Euler (0, 0, -angle), new Vector3 (sx, sy, 1f));
		GUI.DrawTexture(new Rect(-wheelRect.width / 2, -wheelRect.height / 2, wheelRect.width, wheelRect.height), wheelTexture);
	}
}

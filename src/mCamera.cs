/*
 * Pans the camera within a fixed rectangle: x from -1.013053 to 34.51 and y from 2.821145 to
 * 22.81. Each Move method steps by scrollspeed times the frame time and then clamps to its edge.
 * Holding the right mouse button snaps the camera to the PushkaScript object's position, clamped
 * to the same rectangle. Arrow keys or WASD then pan within it, and z is never changed.
 */
using UnityEngine;

public class mCamera : MonoBehaviour {

public float scrollspeed;
private float y_position;
private float x_position;
public float mousescrollspeed;
private MainScript Main_script;

	void Awake () {
		Main_script=(GameObject.Find("MainScriptObject")).GetComponent<MainScript>();
	}
	
	void Start () {
	}
	
	void MoveRight () {
		// Steps and then clamps: at x=34.4 with a step of 0.2, x becomes 34.6 and the next line
		// snaps it to 34.51.
		if (transform.position.x<34.51f) transform.position = new Vector3(transform.position.x + scrollspeed*Time.deltaTime,transform.position.y, transform.position.z);
		if (transform.position.x>= 34.51f) transform.position = new Vector3(34.51f,transform.position.y, transform.position.z);
	}
	void MoveLeft () {
		if (transform.position.x> -1.013053f) transform.position = new Vector3(transform.position.x - scrollspeed*Time.deltaTime,transform.position.y, transform.position.z);
		// Same step-then-clamp as MoveRight, toward the lower x bound.
		if (transform.position.x<= -1.013053f) transform.position = new Vector3(-1.013053f,transform.position.y, transform.position.z);
	}
	
	void MoveUp () {
		if (transform.position.y<  22.81f)  transform.position = new Vector3(transform.position.x, transform.position.y + scrollspeed*Time.deltaTime, transform.position.z);
		if (transform.position.y>=22.81f)  transform.position = new Vector3(transform.position.x,22.81f, transform.position.z);
	}
	
	void MoveDown () {
		if (transform.position.y >2.821145f)  transform.position = new Vector3(transform.position.x, transform.position.y - scrollspeed*Time.deltaTime, transform.position.z);
		// Clamps to the lower y bound after the step, so the camera never stays below it.
		if (transform.position.y <=2.821145f) transform.position = new Vector3(transform.position.x,2.821145f, transform.position.z);
	}
	
	void Update () {
//если нажата правая кнопка мыши, то камера перемещается к игроку
		if (Input.GetKey(KeyCode.Mouse1)) {
			// The target position is clamped with the same bounds the Move methods use, so
			// snapping cannot leave the rectangle.
			Vector3 player = Main_script.PushkaScript.transform.position;
			if (player.x >= 34.51f) player.x = 34.51f;
			if (player.x <= -1.013053f) player.x = -1.013053f;
			if (player.y >= 22.81f) player.y = 22.81f;
			if (player.y <= 2.821145f) player.y = 2.821145f;
			transform.position = new Vector3(player.x,player.y, transform.position.z);
		}
// обработчики Input (клавиатура)
		if(Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) {MoveRight();}
		// Keys are checked after the snap, so panning on the same frame adds to the snapped
		// position.
		if(Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) {MoveLeft();}
		if(Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)) {MoveUp();}
		// Opposite keys are both applied if held together, so their steps roughly cancel.
		if(Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)) {MoveDown();}
	}
}

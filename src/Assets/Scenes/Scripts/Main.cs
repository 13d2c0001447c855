/*
 * Scrolls the camera upward each physics step until distanceToMove is used up, and sets
 * Character.myChar.movePlayer while it scrolls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour {

	public float distanceToMove;
	public static Main instance;
	public bool moving;
	public bool moveChar;
	public float cameraSpeed = 5f;
	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	void FixedUpdate () {
		if (distanceToMove > 0) {
			Vector3 pos = Camera.main.transform.position;
			// Example: speed 5 with a 0.02 step moves 0.1 per step, so a distance of 3 takes 30
			// steps.
			float toMove = cameraSpeed * Time.deltaTime;
			pos.y += toMove;
			distanceToMove = distanceToMove - toMove;
			Camera.main.transform.position = pos;
			Character.myChar.movePlayer = true;
			Character.myChar.currentFloor = 1;
		}
		else {
			Character.myChar.movePlayer = false;
			distanceToMove = 0;
		}
	}
}

/*
 * Holds four pressed flags that the player sets on contact and checks them every physics step, so
 * a level can be advanced. The flags are shared through the static button field. In the intro
 * scene, pressing the fourth flag loads "All Levels" at level 1. When all four flags are set, or N
 * is pressed in "All Levels", the next level starts only while Main.instance.distanceToMove is
 * zero; otherwise the flags are cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Button : MonoBehaviour {
	
	public GameObject[] buttons;
	public static Button button; //initialize this object
	public float distanceToTravel;
	public bool[] green; //this boolean means if the button has been pressed or not, false for not pressed
	bool skipPressed; //N pressed in the frames since the last physics step
	
	/// <summary>
	/// Sets the shared instance and clears the flags, so green needs at least four elements.
	/// </summary>
	void Start() {
		button = this;
		
		for (int i = 0; i < 4; i++) {
			 green[i] = false;
		}
	}
	
	void Update() {
		// Accumulated with |= because a physics step may not run in the frame that reports the
		// key-down.
		skipPressed |= Input.GetKeyDown(KeyCode.N);
	}
	
	void FixedUpdate() {
		Scene scene = SceneManager.GetActiveScene();
		
		if (scene.name == "Intro Scene") {
			if (green[3]) {
				SceneManager.LoadScene("All Levels");
				GlobalControl.Instance.currentLevel = 1;
			}
		}
		// && binds tighter than ||, so this reads (all four flags) || (N pressed and scene is "All
		// Levels").
		if (green[0] && green[1] && green[2] && green[3] || skipPressed && scene.name == "All Levels") {
			if (Main.instance.distanceToMove == 0) {
				Main.instance.distanceToMove = 1242f;	
				GlobalControl.Instance.currentLevel = GlobalControl.Instance.currentLevel + 1;
				GlobalControl.Instance.move = true;
			    Character.myChar.fireDestroyedCount = 0;
				Character.myChar.hasWaterBoth = false;
				Character.myChar.hasWaterUp = false;
				Character.myChar.hasWaterDown = false;
				// Restores the bomb count for levels 9 to 13, using the same values Character uses
				// on restart and death.
				if (GlobalControl.Instance.currentLevel == 9) {
					GlobalControl.Instance.bombNumberValue = 5;	
				} else if (GlobalControl.Instance.currentLevel == 10) {
					GlobalControl.Instance.bombNumberValue = 7;	
				} else if (GlobalControl.Instance.currentLevel == 11) {
					GlobalControl.Instance.bombNumberValue = 11;	
				} else if (GlobalControl.Instance.currentLevel == 12) {
					GlobalControl.Instance.bombNumberValue = 8;	
				} else if (GlobalControl.Instance.currentLevel == 13) {
					GlobalControl.Instance.bombNumberValue = 12;	
				}
			}
			else {
				for (int i = 0; i < 4; i++) {
					green[i] = false;
				}
			}
		}
		skipPressed = false;
	}
}

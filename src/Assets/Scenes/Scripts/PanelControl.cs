/*
 * Refreshes the HUD every physics step from GlobalControl.Instance and Character.myChar: the bomb
 * count's position and text, whether the bomb image shows, the level label, and the two move hints
 * in green or red.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelControl : MonoBehaviour {
	public static PanelControl instance;
	public Text MoveDownText;
	public Text MoveUpText;
	public Text bombNumberText;
	public Text levelText;
	public GameObject bombImage;
	private Vector3 bombNumberPositionStart;

	// Use this for initialization
	void Start () {
		instance = this;
		MoveDownText.color = Color.green;
		MoveUpText.color = Color.green;
		// Saved once, so the count can shift away from this fixed point and come back to it.
		bombNumberPositionStart = bombNumberText.transform.position;
	}

	void FixedUpdate () {
		if (GlobalControl.Instance.bombNumberValue >= 10) {
			Vector3 pos = bombNumberPositionStart;
			// Two-digit counts shift 18 to the left; for example, 12 moves x from 100 to 82.
			pos.x = bombNumberPositionStart.x - 18;
			bombNumberText.transform.position = pos;
		} else if (GlobalControl.Instance.bombNumberValue < 10) {
			bombNumberText.transform.position = bombNumberPositionStart;
		}
		// The bomb image shows, and the count text updates, only from level 9 on.
		if (GlobalControl.Instance.currentLevel <= 8) {
			bombImage.SetActive (false);
		} else {
			if (GlobalControl.Instance.currentLevel >= 9) {
				bombNumberText.text = GlobalControl.Instance.bombNumberValue.ToString ();
			}
			bombImage.SetActive (true);
		}
		levelText.text = "Level: " + GlobalControl.Instance.currentLevel;
		// The Up hint turns red when hasWaterDown is set.
		if (Character.myChar.hasWaterDown) {
			MoveUpText.color = Color.red;
			MoveUpText.text = "You Can NOT Move Up";
		} else {
			MoveUpText.color = Color.green;
			MoveUpText.text = "You CAN Move Up";
		}
		if (Character.myChar.hasWaterUp) {
			MoveDownText.color = Color.red;
			MoveDownText.text = "You Can NOT Move Down";
		} else {
			MoveDownText.color = Color.green;
			MoveDownText.text = "You CAN Move Down";
		}
	}
}

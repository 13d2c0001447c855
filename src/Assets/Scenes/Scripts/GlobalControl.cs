/*
 * Keeps one GlobalControl alive across scene loads, holding the level, bomb count and colors that
 * other scripts read through Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GlobalControl : MonoBehaviour {

	public static GlobalControl Instance; // Singleton
	public int currentLevel = 1;
	public bool move;
	public int bombNumberValue;
	public Color[] colorChoices;
	public int colorIndex;


	// Use this for initialization

	void Awake () {
		// colorChoices needs at least four slots set in the Inspector, or these writes throw.
		colorChoices[0] = Color.yellow;
		colorChoices[1] = Color.gray;
		colorChoices[2] = Color.magenta;
		colorChoices[3] = Color.black;

		if (Instance == null) {
			DontDestroyOnLoad (gameObject); // Don't destroy GlobalControl.cs
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}
}

/*
 * Moves this object along +x each physics step; when it touches a trigger tagged Button1 to
 * Button4, it colors that object green and sets the matching Button.button.green slot, 0 to 3.
 */
using UnityEngine;

public class FireEnemy : MonoBehaviour {
	public float moveSpeed = 5f;

	// Use this for initialization
	void Start () {
		print (this.gameObject);
	}

	void FixedUpdate () {
		Vector3 pos = transform.position;
		pos.x = pos.x + moveSpeed * Time.deltaTime;
		transform.position = pos;
	}

	void OnTriggerEnter(Collider coll){
		if (coll.gameObject.tag == "Button1") {
			coll.gameObject.GetComponent<Renderer> ().material.color = Color.green;
			Button.button.green[0] = true;
		}
		else if (coll.gameObject.tag == "Button2") {
			coll.gameObject.GetComponent<Renderer> ().material.color = Color.green;
			Button.button.green[1] = true;

		}
		else if (coll.gameObject.tag == "Button3") {
			coll.gameObject.GetComponent<Renderer> ().material.color = Color.green;
			Button.button.green[2] = true;

		}
		else if (coll.gameObject.tag == "Button4") {
			coll.gameObject.GetComponent<Renderer> ().material.color = Color.green;
			Button.button.green[3] = true;

		}
		// Checked after the tag branch, so a button on layer 8 is marked green before this object
		// is destroyed.
		if (coll.gameObject.layer == 8) {
			Destroy (this.gameObject);
		}
	}

}

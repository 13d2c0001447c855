/*
 * Drives the player each physics step. Key presses seen in Update are buffered and handed to
 * FixedUpdate as keysDown. FixedUpdate runs scene changes, per-level hint text and fire-enemy
 * waves, colour, respawn placement, restart and clamped horizontal movement. Trigger callbacks
 * press buttons, pick up water, douse fires, kill the player on red lasers or unguarded fires, and
 * remove red lasers through green ones. The changeFloors coroutine steps between four floors and
 * counts bomb moves from level 9 onward. State is shared with Button, Main and GlobalControl
 * through their static instances.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Character : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Start, so it is unset until this component's Start has run; Button writes
	/// fireDestroyedCount and the water flags through it.
	/// </summary>
	public static Character myChar; //initialize this object
	
	public float horizontalMovement;
	public float moveSpeed = 1f;
	public int currentFloor = 1;
	public bool canChangeFloors = true;
	/// <summary>
	/// At most one of the three water flags is set, since a pickup needs all three clear.
	/// hasWaterUp blocks moving down, and hasWaterDown blocks moving up.
	/// </summary>
	public bool hasWaterUp;
	public bool hasWaterDown;
	public bool hasWaterBoth;
	public bool dying;
	/// <summary>
	/// Indexed by currentLevel - 1 when repositioning, so it needs an entry for every level from 1
	/// to 13; entry 0 is used at Start.
	/// </summary>
	public Vector3[] charStart;
	/// <summary>
	/// Each level's spawn array must hold at least four positions, because a wave always
	/// instantiates indices 0 to 3.
	/// </summary>
	public Vector3[] L3FireEnemySpawns;
	public Vector3[] L4FireEnemySpawns;
	public Vector3[] L5FireEnemySpawns;
	public Vector3[] L6FireEnemySpawns;
	public Vector3[] L7FireEnemySpawns;
	public Vector3[] L8FireEnemySpawns;
	public Vector3[] L9FireEnemySpawns;
	public Vector3[] L10FireEnemySpawns;
	public Vector3[] L11FireEnemySpawns;
	public Vector3[] L12FireEnemySpawns;
	public Vector3[] L13FireEnemySpawns;
	/// <summary>
	/// Five frames played in order by changeFloors when the bomb count runs out, so it needs five
	/// entries.
	/// </summary>
	public GameObject[] bombExplosions;
	public Fire[] firesL2;
	public Fire[] firesL3;
	public Fire[] firesL4;
	public Fire[] firesL5;
	public GameObject redLaserL6;
	public GameObject[] redLasersL7;
	public GameObject[] redLasersL8;
	public GameObject[] redLaserL10;
	public GameObject[] redLasersL11;
	public GameObject[] redLasersL12;
	public GameObject[] redLasersL13;
	public string scene;
	/// <summary>
	/// One-shot request, cleared in FixedUpdate after the player is placed at the level start.
	/// </summary>
	public bool movePlayer;
	public GameObject L1text;
	public GameObject L2text;
	public GameObject L3text;
	public GameObject L4TopText;
	public GameObject L4BottomText;
	public GameObject L6text;
	public GameObject fireEnemy;
	public bool spawnFireEnemies;
	/// <summary>
	/// Counts fires doused with water. It resets to zero when a wave spawns, on death, on restart,
	/// on a bomb explosion and when Button advances the level.
	/// </summary>
	public int fireDestroyedCount;
	/// <summary>
	/// True only while the active scene is "Intro Scene"; it blocks floor changes there.
	/// </summary>
	public bool freezeMovementUpDown;
	/// <summary>
	/// Only these keys are buffered; every other key is read directly or ignored.
	/// </summary>
	static readonly KeyCode[] keysNoted = {KeyCode.Return, KeyCode.R, KeyCode.UpArrow, KeyCode.DownArrow};
	List<KeyCode> keysPressed = new List<KeyCode>(); //keys pressed in the frames since the last physics step
	/// <summary>
	/// Also read by OnTriggerStay and changeFloors. Trigger callbacks run after FixedUpdate in the
	/// same physics step, so they see this step's snapshot.
	/// </summary>
	List<KeyCode> keysDown = new List<KeyCode>(); //the keys this physics step reads
	
	void Start () {
		myChar = this;
		gameObject.transform.position = charStart[0];
	}

	/// <summary>
	/// GetKeyDown is true only in the frame of the press, so presses are collected here and a frame
	/// with no physics step does not lose them. Duplicates are harmless because readers only use
	/// Contains.
	/// </summary>
	void Update () {
		foreach (KeyCode key in keysNoted) {
			if (Input.GetKeyDown(key)) {
				keysPressed.Add(key);
			}
		}
	}

	void FixedUpdate () {
		// The snapshot is copied before the buffer is cleared, so presses in later frames go to
		// the next step.
		keysDown.Clear();
		keysDown.AddRange(keysPressed);
		keysPressed.Clear();
		// Level 14 means Button has advanced past level 13. The level resets to 1, the camera is
		// moved, distanceToMove is zeroed and the win scene loads.
		if (GlobalControl.Instance.currentLevel == 14) {
			GlobalControl.Instance.currentLevel = 1;
			Vector3 wintext = Camera.main.transform.position;
			wintext.y = 368.8f;
			Camera.main.transform.position = wintext;
			Main.instance.distanceToMove = 0;
			SceneManager.LoadScene ("Win Scene");	
		}
		
		// distanceToMove is forced to zero every step while the win scene is shown; Return goes
		// back to the intro.
		if (SceneManager.GetActiveScene().name == "Win Scene") {
			Main.instance.distanceToMove = 0;
			if (keysDown.Contains(KeyCode.Return)) {
				SceneManager.LoadScene ("Intro Scene");
			}
		}
		
		if (SceneManager.GetActiveScene().name == "Intro Scene") {
		    if (keysDown.Contains(KeyCode.Return)) {
				// Return cycles colorIndex through 0 to 3, so colorChoices needs four entries; for
				// example 3 becomes 4, then wraps to 0.
				GlobalControl.Instance.colorIndex++;	
				if (GlobalControl.Instance.colorIndex > 3){
					GlobalControl.Instance.colorIndex = 0;
				}
			}
			freezeMovementUpDown = true;
		} else {
			freezeMovementUpDown = false;
		}
		
		// Levels 1, 2 and 4 update hint text. Levels 3 to 13 spawn four fire enemies once the
		// doused count reaches that level's threshold. The check is for equality, which works
		// because the count rises by one and resets on each wave. For example, on level 5 the
		// fourth doused fire makes the count 4, and the next step resets it and spawns the wave.
		if (GlobalControl.Instance.currentLevel == 1) {
			if (Button.button.green[0]) {
				L1text.GetComponent<TextMesh>().text = "Use the up or down arrow keys on green platforms to switch floors";
			}
		} else if (GlobalControl.Instance.currentLevel == 2) {
			if (hasWaterBoth){
				L2text.GetComponent<TextMesh>().text = "When your player is green he has water. Run into a fire to put it out!";	
			}
		} else if (GlobalControl.Instance.currentLevel == 3) {
			if (fireDestroyedCount == 2) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L3FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L3FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L3FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L3FireEnemySpawns[3], Quaternion.identity);
			}
		} else if (GlobalControl.Instance.currentLevel == 4) {
			// The top text shows for downward-only water and the bottom text for upward-only;
			// OnTriggerEnter clears them again on fire or laser contact.
			if (hasWaterDown) {
				L4TopText.GetComponent<TextMesh>().text = "As indicated above, you can now" + '\n' + "only move down on platforms.";
			} else if (hasWaterUp) {
				L4BottomText.GetComponent<TextMesh>().text = "As indicated above, you can now" + '\n' + "only move up on platforms.";
			}
		
			if (fireDestroyedCount == 2) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L4FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L4FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L4FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L4FireEnemySpawns[3], Quaternion.identity);
			}
		} else if (GlobalControl.Instance.currentLevel == 5) {
			if (fireDestroyedCount == 4) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L5FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L5FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L5FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L5FireEnemySpawns[3], Quaternion.identity);
			}
		} else if (GlobalControl.Instance.currentLevel == 6) {
			if (fireDestroyedCount == 1) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L6FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L6FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L6FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L6FireEnemySpawns[3], Quaternion.identity);
			}
			
		} else if (GlobalControl.Instance.currentLevel == 7) {
			if (fireDestroyedCount == 3) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L7FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L7FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L7FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L7FireEnemySpawns[3], Quaternion.identity);
			}
			
		} else if (GlobalControl.Instance.currentLevel == 8) {
			if (fireDestroyedCount == 4) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L8FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L8FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L8FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L8FireEnemySpawns[3], Quaternion.identity);
			}
		} else if (GlobalControl.Instance.currentLevel == 9) {
			if (fireDestroyedCount == 2) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L9FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L9FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L9FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L9FireEnemySpawns[3], Quaternion.identity);
			}
		}  else if (GlobalControl.Instance.currentLevel == 10) {
			if (fireDestroyedCount == 4) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L10FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L10FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L10FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L10FireEnemySpawns[3], Quaternion.identity);
			}
		} else if (GlobalControl.Instance.currentLevel == 11) {
			if (fireDestroyedCount == 5) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L11FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L11FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L11FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L11FireEnemySpawns[3], Quaternion.identity);
			}
		} else if (GlobalControl.Instance.currentLevel == 12) {
			if (fireDestroyedCount == 4) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L12FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L12FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L12FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L12FireEnemySpawns[3], Quaternion.identity);
			}
		} else if (GlobalControl.Instance.currentLevel == 13) {
			if (fireDestroyedCount == 6) {
				fireDestroyedCount = 0;
				Instantiate(fireEnemy, L13FireEnemySpawns[0], Quaternion.identity);
				Instantiate(fireEnemy, L13FireEnemySpawns[1], Quaternion.identity);
				Instantiate(fireEnemy, L13FireEnemySpawns[2], Quaternion.identity);
				Instantiate(fireEnemy, L13FireEnemySpawns[3], Quaternion.identity);
			}
		}
		
		// Skipped while dying, so the red set by killPlayer is not overwritten. Otherwise the
		// player is green when carrying any water, and the chosen colour when not.
		if (!dying) {
			if(hasWaterUp || hasWaterDown || hasWaterBoth) {
				gameObject.GetComponent<SpriteRenderer>().color = Color.green;
			} else {
					gameObject.GetComponent<SpriteRenderer>().color = GlobalControl.Instance.colorChoices[GlobalControl.Instance.colorIndex];
			}
		}

		// Both flags are cleared before placing the player. For example, with currentLevel 2 the
		// player goes to charStart[1].
		if (movePlayer || GlobalControl.Instance.move) {
			GlobalControl.Instance.move = false;
			movePlayer = false;
			gameObject.transform.position = charStart[GlobalControl.Instance.currentLevel - 1];
		}
		
		// R restarts the level. The count is reset and the level's bomb count restored. move is
		// set so that the first FixedUpdate after the reload places the player at the level start.
		if (keysDown.Contains(KeyCode.R)) {
			fireDestroyedCount = 0;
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
			GlobalControl.Instance.move = true;
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
		}
	
		// The axis value lies between -1 and 1 and is scaled by moveSpeed once per physics step;
		// it is zeroed while dying.
		horizontalMovement = Input.GetAxis("Horizontal");

		if (dying) {
			horizontalMovement = 0f;
		}
		
		if (horizontalMovement != 0f) {
			Vector3 charMove = gameObject.transform.position;
				charMove.x += horizontalMovement * moveSpeed;
			// Keeps x within -614 to 624. For example, x 620 with input 1 and moveSpeed 10 gives
			// 630, which is clamped to 624.
			if (charMove.x < -614f) {
					charMove.x = -614f;
			} else if (charMove.x > 624f) {
					charMove.x = 624f;
			}
			gameObject.transform.position = charMove;
		}
	}

	/// <summary>
	/// Each button tag sets its matching flag in Button and turns the touched object green;
	/// touching the same button again changes nothing.
	/// </summary>
	void OnTriggerEnter(Collider coll) {
		if (coll.gameObject.tag == "Button1") {
			coll.gameObject.GetComponent<Renderer>().material.color = Color.green;
			Button.button.green [0] = true;
		} else if (coll.gameObject.tag == "Button2") {
			coll.gameObject.GetComponent<Renderer>().material.color = Color.green;
			Button.button.green [1] = true;
		} else if (coll.gameObject.tag == "Button3") {
			coll.gameObject.GetComponent<Renderer>().material.color = Color.green;
			Button.button.green [2] = true;
		} else if (coll.gameObject.tag == "Button4") {
				coll.gameObject.GetComponent<Renderer>().material.color = Color.green;
			Button.button.green[3] = true;
		}

		// Water is picked up only when none is held, and the picked-up object is destroyed.
		if (!hasWaterUp && !hasWaterDown && !hasWaterBoth) {
				if (coll.gameObject.tag == "WaterUp") {
				hasWaterUp = true;
				Destroy(coll.gameObject);
			}
				if (coll.gameObject.tag == "WaterDown") {
				hasWaterDown = true;
				Destroy(coll.gameObject);
			}
				if (coll.gameObject.tag == "WaterBoth") {
				hasWaterBoth = true;
				Destroy(coll.gameObject);
			}
		}

		// Red lasers always kill. A fire is doused only if water is held, which spends the water
		// and raises the doused count. Without water, touching a fire kills the player.
		if (coll.gameObject.tag == "Fire" || coll.gameObject.tag == "LaserRed") {
			// Contact on level 4 clears whichever hint text the held water had shown.
			if (GlobalControl.Instance.currentLevel == 4) {
				if (hasWaterUp) {
					L4BottomText.GetComponent<TextMesh>().text = string.Empty;
				} else if (hasWaterDown) {
						L4TopText.GetComponent<TextMesh>().text = string.Empty;
					}
			}
				if ((hasWaterUp || hasWaterDown || hasWaterBoth) && coll.gameObject.tag == "Fire") {
				hasWaterUp = false;
				hasWaterDown = false;
				hasWaterBoth = false;
				Destroy(coll.gameObject);
				fireDestroyedCount += 1;
			} else {
				// Death resets the count and the bomb value. The dying guard keeps a second
				// contact from starting another killPlayer.
				fireDestroyedCount = 0;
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
					if (!dying) {
					dying = true;
					StartCoroutine(killPlayer());
				}
			}
		}
		
		// A green laser removes red lasers chosen by level and by the green laser's object name;
		// each array must hold the indices used. Levels with no branch here ignore green lasers.
		if (coll.gameObject.tag == "LaserGreen") {
			if (GlobalControl.Instance.currentLevel == 6) {
				Destroy(redLaserL6.gameObject);
				L6text.GetComponent<TextMesh>().text = "Good job! Touching green lasers breaks the red ones!";
			} else if (GlobalControl.Instance.currentLevel == 7) {
				if (coll.gameObject.name == "greenLazerLeft") {
					Destroy(redLasersL7[0].gameObject);
					Destroy(redLasersL7[1].gameObject);
				} else if (coll.gameObject.name == "greenLazerRight") {
				    Destroy(redLasersL7[2].gameObject);
				    Destroy(redLasersL7[3].gameObject);
				}
			} else if (GlobalControl.Instance.currentLevel == 8) {
				if (coll.gameObject.name == "greenLazerLeft") {
					Destroy(redLasersL8[0].gameObject);
					Destroy(redLasersL8[1].gameObject);
				} else if (coll.gameObject.name == "greenLazerRight") {
					Destroy(redLasersL8[2].gameObject);
				}
			} else if (GlobalControl.Instance.currentLevel == 10) {
				Destroy(redLaserL10[0].gameObject);
				Destroy(redLaserL10[1].gameObject);
			} else if (GlobalControl.Instance.currentLevel == 11) {
					if (coll.gameObject.name == "greenLazerLeft") {
					Destroy(redLasersL11[0].gameObject);
					Destroy(redLasersL11[1].gameObject);
				} else if (coll.gameObject.name == "greenLazerMiddle") {
						Destroy(redLasersL11[2].gameObject);
					Destroy(redLasersL11[3].gameObject);
				} else if (coll.gameObject.name == "greenLazerRight") {
					Destroy(redLasersL11[4].gameObject);
				}
			} else if (GlobalControl.Instance.currentLevel == 12) {
				if (coll.gameObject.name == "greenLazerLeft") {
					Destroy(redLasersL12[0].gameObject);
					Destroy(redLasersL12[1].gameObject);
				} else if (coll.gameObject.name == "greenLazerRight") {
					Destroy(redLasersL12[2].gameObject);
					Destroy(redLasersL12[3].gameObject);
				}
			} else if (GlobalControl.Instance.currentLevel == 13) {
				if (coll.gameObject.name == "greenLazerLeft") {
					Destroy(redLasersL13[0].gameObject);
				} else if (coll.gameObject.name == "greenLazerMiddle") {
					Destroy(redLasersL13[1].gameObject);
					Destroy(redLasersL13[2].gameObject);
				} else if (coll.gameObject.name == "greenLazerRight") {
					Destroy(redLasersL13[3].gameObject);
				}
			}
		}


		
	}
	
	/// <summary>
	/// While overlapping a layer-9 collider, an arrow key in this physics step starts changeFloors.
	/// canChangeFloors is cleared at once inside the coroutine, so only one runs at a time.
	/// </summary>
	void OnTriggerStay(Collider coll) {
		if (coll.gameObject.layer == 9) {
			if (!dying && !freezeMovementUpDown && canChangeFloors) {
				if (keysDown.Contains(KeyCode.DownArrow) || keysDown.Contains(KeyCode.UpArrow)) {
					StartCoroutine(changeFloors());
				}
			}
		}
	}
	
	/// <summary>
	/// Marks the death by turning the player red, rotating 90 degrees clockwise, doubling the scale
	/// and offsetting the position. After one second it clears dying, requests repositioning and
	/// reloads the scene. Movement and floor changes are blocked in the meantime.
	/// </summary>
	IEnumerator killPlayer() {
		gameObject.GetComponent<SpriteRenderer>().color = Color.red;
		Quaternion rotation = gameObject.transform.rotation;
			rotation *= Quaternion.Euler(0f, 0f, -90f);
			gameObject.transform.rotation = rotation;
			Vector3 newPosition = gameObject.transform.position;
			newPosition.y -= 46f;
			newPosition.x -= 100f;
			gameObject.transform.localScale *= 2;
			gameObject.transform.position = newPosition;
		yield return new WaitForSeconds(1);
		dying = false;
		GlobalControl.Instance.move = true;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
	}

	/// <summary>
	/// Floor numbers increase downward: Down subtracts y and Up adds it, with a different gap
	/// between each pair of floors. On floors 2 and 3, Up is checked first when both keys are held.
	/// If no move is allowed, the position and floor stay the same. From level 9 onward every
	/// completed move lowers bombNumberValue by one.
	/// </summary>
	IEnumerator changeFloors() {
		canChangeFloors = false;
			Vector3 positionChange = gameObject.transform.position;
			int changeFloorTo = currentFloor;
			if (currentFloor == 1) {
				if (keysDown.Contains(KeyCode.DownArrow) && !hasWaterUp) {
				positionChange.y -= 166.14f;
					changeFloorTo = 2;
					if (GlobalControl.Instance.currentLevel >= 9) {
						GlobalControl.Instance.bombNumberValue -= 1;	
					}
				}
			} else if (currentFloor == 2) {
				if (keysDown.Contains(KeyCode.UpArrow) && !hasWaterDown) {
					changeFloorTo = 1;
					positionChange.y += 166.14f;
					if (GlobalControl.Instance.currentLevel >= 9) {
						GlobalControl.Instance.bombNumberValue -= 1;	
					}
			} else if (keysDown.Contains(KeyCode.DownArrow) && !hasWaterUp) {
					changeFloorTo = 3;
					positionChange.y -= 159.9f;
					if (GlobalControl.Instance.currentLevel >= 9) {
						GlobalControl.Instance.bombNumberValue -= 1;	
					}
				}
			} else if (currentFloor == 3) {
				if (keysDown.Contains(KeyCode.UpArrow) && !hasWaterDown) {
					changeFloorTo = 2;
					positionChange.y += 159.9f;
					if (GlobalControl.Instance.currentLevel >= 9) {
						GlobalControl.Instance.bombNumberValue -= 1;	
					}
				} else if (keysDown.Contains(KeyCode.DownArrow) && !hasWaterUp) {
					changeFloorTo = 4;
					positionChange.y -= 157f;
					if (GlobalControl.Instance.currentLevel >= 9) {
						GlobalControl.Instance.bombNumberValue -= 1;	
					}
				}
			} else if (currentFloor == 4) {
				if (keysDown.Contains(KeyCode.UpArrow) && !hasWaterDown) {
					changeFloorTo = 3;
					positionChange.y += 157f;
					if (GlobalControl.Instance.currentLevel >= 9) {
						GlobalControl.Instance.bombNumberValue -= 1;	
					}
				}
			}
			gameObject.transform.position = positionChange;
			currentFloor = changeFloorTo;
			
		// The bomb fires one move after the count reaches zero. For example, level 9 starts at 5,
		// so the sixth move makes it -1. The explosion frames play at the camera position, 0.1
		// seconds each, then the level's state is reset and the scene reloads.
		if (GlobalControl.Instance.currentLevel >= 9 && GlobalControl.Instance.bombNumberValue == -1) {
			Vector3 explosionPosition = Camera.main.transform.position;
				explosionPosition.z = -400f;
				GameObject explosion1 = Instantiate(bombExplosions[0].gameObject, explosionPosition, Quaternion.identity) as GameObject;
				yield return new WaitForSeconds(0.1f);
				Destroy(explosion1.gameObject);
				GameObject explosion2 = Instantiate(bombExplosions[1].gameObject, explosionPosition, Quaternion.identity) as GameObject;
				yield return new WaitForSeconds(0.1f);
				Destroy(explosion2.gameObject);
				GameObject explosion3 = Instantiate(bombExplosions[2].gameObject, explosionPosition, Quaternion.identity) as GameObject;
				yield return new WaitForSeconds(0.1f);
				Destroy(explosion3.gameObject);
				GameObject explosion4 = Instantiate(bombExplosions[3].gameObject, explosionPosition, Quaternion.identity) as GameObject;
				yield return new WaitForSeconds(0.1f);
				Destroy(explosion4.gameObject);
				GameObject explosion5 = Instantiate(bombExplosions[4].gameObject, explosionPosition, Quaternion.identity) as GameObject;
				yield return new WaitForSeconds(0.1f);
				Destroy(explosion5.gameObject);
				canChangeFloors = true;
			  	fireDestroyedCount = 0;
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
				GlobalControl.Instance.move = true;
				SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
		} else {
			// Otherwise a 0.25 second cooldown passes before another floor change is allowed.
			yield return new WaitForSeconds(0.25f);
			canChangeFloors = true;
		}
	}
} 

/*
 * Drives the player's sword: A and D rotate it, holding both thrusts along the sword, and a quick
 * double tap of one key dashes sideways. Update reads input, counts down timers, and handles being
 * stuck, shaking, the walk animation and the death shrink. FixedUpdate applies drag, moves the
 * CharacterController and rotates the sword from the velocities Update built. The player also owns
 * a tutorial DialogManager whose current index gates thrusting and dashing. Other objects reach
 * damage, reflection and sword sizing through the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class Player : MonoBehaviour {
	private const int A_KEY_DIALOG_INDEX = 0;
	private const int D_KEY_DIALOG_INDEX = 1;
	private const int A_AND_D_KEY_DIALOG_INDEX = 2; 

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before the player wakes or after it is
	/// destroyed.
	/// </summary>
	private static Player _instance = null;
	public static Player Instance {get { return _instance; }}

	public TextWriter textWriter;
	public DialogManager mTutorialDialogManager;

	public LayerMask hitLayer;
	public Animator animator;
	public Transform sword;
	public Trail trail;
	public Sword swordModel;
	public ParticleSystem swordGlowgumelos;
	public ParticleSystem.EmissionModule swordGlowgumelosEmissor;
	public ParticleSystem walkParticles;
	public ParticleSystem walkParticles01;
	public ParticleSystem walkParticles02;
	public AudioSource step;
	private float stunnedTimer = 0;
	private bool isStuck = false;

	[HideInInspector]
	public float swordMaxSize = 1.45f;
	[HideInInspector]
	public float swordMinSize = 0.45f;
	[HideInInspector]
	public int life = 5;

	private float maxVelocity = 6;
	private float acceleration = 80;
	private float angularAcceleration = 2600;

	private Vector3 velocity = Vector3.zero;
	private float drag = 2;
	private float angularDrag = 5;
	private bool isWalking;
	private CharacterController controller;
	private float angularVelocity = 0;
	private float hitCooldown = 0;
	private float dashTimer = 0;

	private float woodAngularVelocity;
	private Vector3 woodVelocity = Vector3.zero;
	private float shakeTimer = 0;
	private float variation = 0.5f;
	private Vector3 originalPosition;
	private Vector3 shakeDirection;

	/// <summary>
	/// Holds key taps made within inputDelay of each other; the list is cleared when the timer runs
	/// out, so two entries mean a double tap within 0.2 s.
	/// </summary>
	private List<KeyCode> commandList = new List<KeyCode> ();
	private float inputDelay = 0.2f;
	private float inputTimer = 0;

	private ParticleSystem.EmissionModule walkEmission;
	private ParticleSystem.EmissionModule walkEmission01;
	private ParticleSystem.EmissionModule walkEmission02;

	void OnDestroy() {
		_instance = null;
	}

	void Awake() {
		_instance = this;
		controller = GetComponent<CharacterController>();
		mTutorialDialogManager = new DialogManager(TextProvider.TUTORIAL_TEXTS, null, textWriter);
	}

	// Use this for initialization
	void Start () {
		swordModel.size = 0.45f;
		swordMaxSize = 1.45f;
		life = 5;
		walkEmission = walkParticles.emission;
		walkEmission.enabled = false;
		walkEmission01 = walkParticles01.emission;
		walkEmission01.enabled = false;
		walkEmission02 = walkParticles02.emission;
		walkEmission02.enabled = false; 
		walkParticles.Play(true);
		swordGlowgumelosEmissor = swordGlowgumelos.emission;
		swordGlowgumelosEmissor.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Starts the tutorial on the first unpaused frame; IsStarted stops it from restarting.
		if(Time.timeScale > 0 && !mTutorialDialogManager.IsStarted && !mTutorialDialogManager.IsFinished) {
			mTutorialDialogManager.Start();
		}
		
		swordModel.setSpeaking(textWriter.isWriting);

		if(inputTimer > 0) {
			inputTimer -= Time.deltaTime;
			if(inputTimer <= 0) {
				commandList.Clear();
			}
		}
		if(hitCooldown > 0) {
			hitCooldown -= Time.deltaTime;
		}
		if(stunnedTimer > 0) {
			stunnedTimer -= Time.deltaTime;
		}
		if(dashTimer > 0) {
			dashTimer -= Time.deltaTime;
		}

		bool left = getLeft();
		bool right = getRight();

		// Holding both keys discards recorded taps so that a thrust is not read as a dash.
		if(left && right) {
			commandList.Clear();
		}

		if(life > 0) {
			if(stunnedTimer <= 0 && dashTimer <= 0 && !isStuck) {
				// With fewer than two taps this is ordinary steering; thrusting needs the tutorial
				// past its first text, and speed is capped at maxVelocity (6).
				if(commandList.Count < 2) {
					if (left && right && mTutorialDialogManager.CurrentIndex > A_KEY_DIALOG_INDEX) {
						velocity += (sword.forward * acceleration * Time.deltaTime);
						if(velocity.magnitude > maxVelocity) {
							velocity = velocity.normalized * maxVelocity;
						}
					} else if(right) {
						angularVelocity += angularAcceleration * Time.deltaTime;
					} else if(left) {
						angularVelocity -= angularAcceleration * Time.deltaTime;
					}
				} else if (mTutorialDialogManager.CurrentIndex > A_KEY_DIALOG_INDEX) {
					if (commandList[0] == KeyCode.A && commandList[1] == KeyCode.A) {
						dashTimer = 0.5f;
						velocity = -this.transform.right * 10;
						commandList.Clear();
					} else if (commandList[0] == KeyCode.D && commandList[1] == KeyCode.D) {
						dashTimer = 0.5f;
						velocity = this.transform.right * 10;
						commandList.Clear();
					}
				}
			} else if(isStuck){
				if(commandList.Count > 3) {
					stunnedTimer = 0.7f;
					hitCooldown = 0.5f;
					angularVelocity = woodAngularVelocity;
					velocity = woodVelocity;
					isStuck = false;
				} else {
					if(left && right) {
						shake(-sword.forward);
					} else if(right) {
						shake(sword.right);
					} else if(left) {
						shake(sword.right);
					}
				}
			}
			// Faces the sprite along the sword's x direction; an x of exactly 0 keeps the last
			// facing.
			if(swordModel.transform.forward.x > 0) {
				animator.transform.localScale = new Vector3(1, 1, 1);
			} else if(swordModel.transform.forward.x < 0) {
				animator.transform.localScale = new Vector3(-1, 1, 1);
			}
		
			if(velocity.magnitude > 1 && !isWalking) {
				isWalking = true;
				animator.SetBool("isWalking", isWalking);
			} else if(velocity.magnitude <= 1 && isWalking) {
				isWalking = false;
				animator.SetBool("isWalking", isWalking);
			}
		}

		if(shakeTimer > 0) {
			shakeTimer -= Time.deltaTime;
			// Jitters the position along shakeDirection (random if zero) by up to variation each
			// frame, then snaps back to the saved position when the timer ends.
			Vector3 shakePosition = this.transform.position + ((shakeDirection != Vector3.zero ? shakeDirection : UnityEngine.Random.onUnitSphere) * UnityEngine.Random.Range(-variation, variation));
			shakePosition.y = 0;
			this.transform.position = shakePosition;
			if(shakeTimer <= 0) {
				this.transform.position = originalPosition;
			}
		}

		if(life <= 0) {
			// Size moves toward 0.45 by a fraction of the gap: at 1.45, z is -2.5, and with 0.016
			// s frames the size drops about 0.01 per frame; game over opens at 0.8 or less.
			float z = (.45f - swordModel.size) * 2.5f;
			float a = swordModel.size + (z * Time.deltaTime);
			swordModel.size = Mathf.Lerp(swordModel.size, a, 0.25f);
			if(swordModel.size <= .8 && Time.timeScale > 0) {
				CameraManager.Instance.openGameOver();
			}
		}
		
		walkEmission.enabled = velocity.magnitude > 1;
		walkEmission01.enabled = velocity.magnitude > 1;
		walkEmission02.enabled = velocity.magnitude > 1;
		step.volume = velocity.magnitude > 1 ? 1 : 0;
	}
	
	void FixedUpdate() {
		if(!isStuck) {
			if(velocity.magnitude > .01f) {
				// Each step removes drag times dt of the velocity, and speeds under 0.01 snap to
				// zero; angular speeds within ±8 degrees per second likewise snap to zero.
				velocity -= velocity * drag * Time.deltaTime;
			} else if(velocity != Vector3.zero) {
				velocity = Vector3.zero;
			}
			
			if(angularVelocity > 8 || angularVelocity < -8) {
				angularVelocity -= angularVelocity * angularDrag * Time.deltaTime;
			} else if(angularVelocity != 0) {
				angularVelocity = 0;
			}
		
			trail.Emit = velocity.magnitude <= .7f;
			controller.Move(velocity * Time.deltaTime);
			sword.Rotate(Vector3.up, angularVelocity * Time.deltaTime);
			swordModel.setSpinning(Mathf.Abs(angularVelocity) > 8);
		}
	}
	
	void LateUpdate() {
		Vector3 pos = transform.position;
		pos.y = 0;
		transform.position = pos;
	}
	
	void OnTriggerEnter(Collider collider) {
		if(collider.CompareTag("Props")) {
			Props list = collider.GetComponent<Props>();
			if(list != null) {
				list.play();
				AudioManager.Instance.playGrassRuffling();
			}
		} else if(collider.CompareTag("NewLevel")) {
			DoorSwitch doorSwitch = collider.transform.parent.GetComponent<DoorSwitch>();
			doorSwitch.closeDoor();
			switch(doorSwitch.levelDoor) {
			case DoorLevel.Two:
				AudioManager.Instance.playLevel02Layers();
				break;
			case DoorLevel.Three:
				AudioManager.Instance.playLevel03Layers();
				break;
			}
		} else if(collider.CompareTag("Enemy")) {
			hitEnemy(collider.GetComponent<BaseEnemy>());
		}
	}
	
	private void shake(Vector3 direction) {
		float duration = 0.1f;
		shake(direction, duration);
	}
	
	private void shake(Vector3 direction, float duration) {
		float variation = 0.05f;
		// The rest position is captured only when no shake is running, so overlapping shakes
		// return to where the first began; a shorter shake never cuts a longer one short.
		if(shakeTimer <= 0) {
			originalPosition = this.transform.position;
		}
		if(shakeTimer < duration) {
			shakeTimer = duration;
			this.variation = variation;
			shakeDirection = this.transform.InverseTransformDirection(direction);
		}
	}
	
	public void takeDamage(BaseEnemy enemy) {
		takeDamage (enemy.transform.position);
	}

	public void takeDamage(Vector3 position) {
		// The 0.2 s stun also blocks further hits, and no damage is taken once life reaches zero;
		// knockback is 7 units/s away from the source.
		if(stunnedTimer <= 0 && life > 0) {
			stunnedTimer = .2f;
			Vector3 knockbackDirection = (this.transform.position - position).normalized;
			velocity = knockbackDirection * 7;
			CameraManager.Instance.shake(0.1f, .3f);
			life--;
			if(life <= 0) {
				life = 0;
				if(knockbackDirection.x > 0) {
					animator.transform.localScale = new Vector3(-1, 1, 1);
				} else if(knockbackDirection.x < 0) {
					animator.transform.localScale = new Vector3(1, 1, 1);
				}
				AudioManager.Instance.playPlayerDeath();
				swordModel.kill();
				animator.SetTrigger("kill");
			} else {
				swordModel.hitWrong();
			}
		}
	}
	
	private void hitEnemy(BaseEnemy enemy) {
		swordModel.hitRight();
		enemy.takeDamage ();
	}
	
	public void reflectSword(Vector3 hitPoint) {
		// A 0.1 s cooldown stops one contact from reflecting repeatedly. Rotation reverses at 1.3x
		// and movement at 1.4x, so a 5 units/s push bounces back at 7.
		if(hitCooldown <= 0) {
			hitCooldown = 0.1f;
			angularVelocity = -angularVelocity * 1.3f;
			if(velocity.magnitude != 0) {
				velocity = -velocity * 1.4f;
			}
			CameraManager.Instance.shake(0.1f, .3f);
			ParticleManager.Instance.playSwordHitStone(hitPoint, Quaternion.Euler(301.86f, 180, 180));
			AudioManager.Instance.playSwordHitStone();
			swordModel.hitWrong();
			shrinkSword();
		}
	}
	
	public void growSword() {
		if (swordModel.size < swordMaxSize)
		{
			// Grows in 0.3 steps clamped to swordMaxSize, turning the glow on only when full: 1.3
			// becomes 1.45 with glow.
			swordModel.size += .3f;
			if (swordModel.size >= swordMaxSize) {
				swordModel.size = swordMaxSize;
				swordGlowgumelosEmissor.enabled = true; 
			}
		}
	}
	
	public void shrinkSword() {
		if(swordModel.size > swordMinSize) {
			// Shrinks in 0.2 steps clamped at swordMinSize, and any shrink turns the glow off.
			swordModel.size -= .2f;
			swordGlowgumelosEmissor.enabled = false;
			if(swordModel.size < swordMinSize) {
				swordModel.size = swordMinSize;
			}
		}
	}

	public void changeSwordMaxSize(DoorLevel level) {
		// Each listed door level sets a new cap; None and unlisted levels leave it unchanged, and
		// the current size is not touched.
		if (level != DoorLevel.None)
		{
			switch(level) {
			case DoorLevel.One:
				swordMaxSize = 1.45f;
				break;
			case DoorLevel.Two:
				swordMaxSize = 2.55f;
				break;
			case DoorLevel.Three:
				swordMaxSize = 3.45f;
				break;
			case DoorLevel.Four:
				swordMaxSize = 4.35f;
				break;
			}
		}
	}
	
	private bool getLeft() {
		// A new press records a tap only if the other key wasn't pressed in the same frame, so
		// simultaneous presses never count toward a dash; the return value reports whether the key
		// is held.
		if(Input.GetKeyDown(KeyCode.A) && !Input.GetKeyDown(KeyCode.D)) {
			commandList.Add(KeyCode.A);
			inputTimer = inputDelay;
		}
		return Input.GetKey(KeyCode.A);
	}
	
	private bool getRight() {
		if(Input.GetKeyDown(KeyCode.D) && !Input.GetKeyDown(KeyCode.A)) {
			commandList.Add(KeyCode.D);
			inputTimer = inputDelay;
		}
		return Input.GetKey(KeyCode.D);
	}
}

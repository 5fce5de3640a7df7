/*
 * Drives one pooled item through its life. Activate configures it from ItemConfig by its name, and
 * Update moves it down each frame. When it reaches the player's stack in the same column it lands
 * there; when it has fallen past the stack top it is knocked aside. Finally it is returned to its
 * pool. It reads shared settings and the stack through the Game singleton and keeps active items
 * in the static enabledItems list. bounceTime and mixItemsLerpTime are lerp parameters: any value
 * above 1 leaves their animations idle. Spawner sets name and column before calling Activate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Item : MonoBehaviour
{
	public ItemConfig itemConfig;
	
	public int scoreValue;
	
	public float bounceLimit;
	public float bounceVelocity;
	public float scaleVelocity;
	public float minExplosionForce;
	public float maxExplosionForce;
	public float rotateForce;
	
	private float explosionRotate;
	public float fallRotationY;
	
	[HideInInspector]
	public Stack stack;
	[HideInInspector]
	public Type type;
	
	/// <summary>
	/// Hides the inherited transform property. Awake caches the component here, as it does for
	/// rigidbody.
	/// </summary>
	[HideInInspector]
	public Transform transform;
	[HideInInspector]
	public Rigidbody2D rigidbody;
	[HideInInspector]
	public BoxCollider2D boxcollider;
	
	[HideInInspector]
	public GameObject currentModel;
	[HideInInspector]
	public Material currentModelMaterial;
	
	/// <summary>
	/// Hides the inherited name. It is the key passed to ItemConfig.Get, and combo items overwrite
	/// it with their chosen model's name.
	/// </summary>
	[HideInInspector]
	public string name;
	[HideInInspector]
	public int column;
	
	[HideInInspector]
	public bool toRecycle;
	[HideInInspector]
	public bool tintItem;
	
	public float bounceTime;
	private float mixItemsLerpTime;
	private Vector3 startBouncePos;
	private Vector3 bounceLimitPos;
	private Vector3 finalBigScale;
	
	private bool right;
	private bool left;
	
	public bool isActive;
	private bool movedOut;
	private bool goDown;
	public bool scaleItemDown;
	private float speed;
	private Vector3 realSpeed;
	
	[HideInInspector]
	public Vector3 realSize;
	[HideInInspector]
	public Vector3 rotatedRealSize;
	
	[HideInInspector]
	public ParticleSystem grabParticles;
	[HideInInspector]
	public ParticleSystem comboParticles;
	
	/// <summary>
	/// Items are added in Activate and removed in Recycle.
	/// </summary>
	public static List<Item> enabledItems = new List<Item>();
	
	private Game game;
	
	public void Awake () {
		transform = base.transform;
		rigidbody = GetComponent <Rigidbody2D> ();
		boxcollider = GetComponent <BoxCollider2D> ();	
		
		// Awake needs the Game instance and its character's stack to exist already.
		stack = Game.GetInstance ().character.stack;
		
		// A value of 10 is above 1, so both the bounce and the tint stay idle until something
		// resets them to 0.
		bounceTime = 10;
		mixItemsLerpTime = 10;
		
		// Expects grab particles on the first child and combo particles on the second.
		grabParticles = transform.GetChild (0).GetComponent <ParticleSystem> ();
		comboParticles = transform.GetChild (1).GetComponent <ParticleSystem> ();
	}
	
	public void Activate () {
		explosionRotate = 0;
		
		game = Game.GetInstance ();
		
		transform.rotation = Quaternion.identity;
		
		ItemDefinition itemDefinition = itemConfig.Get (name);
		type = itemDefinition.type;
		scoreValue = itemDefinition.score;
		
		// A combo item borrows a random model of a normal ingredient from the current pattern and
		// takes on that ingredient's name.
		if (type == Type.Combo) {
			currentModel = itemConfig.GetRandomModel ();
			
			name = currentModel.name;
			
			if (!comboParticles.isPlaying) {
				comboParticles.Play ();
				comboParticles.GetComponent<Renderer>().enabled = true;
			}
			
		} else {
			currentModel = itemDefinition.modelsPool.Create ();
		}
		
		// Only non-bad models get a material handle. Its _LerpTime starts at 0 so the tint runs
		// from the beginning.
		if (type == Type.Bad) {
			currentModelMaterial = null;
		} else {
			currentModelMaterial = currentModel.transform.GetChild (0).GetComponent <Renderer>().material;
			currentModelMaterial.SetFloat ("_LerpTime", 0);
		}
		
		currentModel.transform.parent    = this.transform;
		currentModel.transform.localPosition = Vector3.zero;
		currentModel.transform.rotation = Quaternion.identity;
		currentModel.transform.localScale = new Vector3 (1, 1, 1);
		
		boxcollider.isTrigger = true;
		
		movedOut = false;
		goDown = false;
		scaleItemDown = false;
		toRecycle = false;
		tintItem = false;
		
		// Kinematic with no gravity: Update moves the item by hand until moveOut, Explotion or
		// Recycle hands it to physics.
		rigidbody.fixedAngle = true;
		rigidbody.gravityScale = 0;
		rigidbody.isKinematic = true;
		
		speed = Game.GetInstance ().hamburguerValues.itemSpeed;
		
		if (type == Type.Bad) {
			SoundManager.instance.PlayEvent (SoundEventId.FALLING_FIRECRACKER);
			
			currentModel.transform.GetComponentInChildren <ParticleSystem> ().enableEmission = true;
		} else {
			currentModel.transform.Rotate (Vector3.right * fallRotationY);
		}
		
		enabledItems.Add (this);
		isActive = true;
	}
	
	public Type getType () {
		return type;
	}

	public void Update () {
		if (explosionRotate > 0) {
			transform.Rotate (explosionRotate * Time.deltaTime, 0, 0, Space.World);
		}
		
		// While a combo runs (comboTime >= 0), speed climbs by a fiftieth of the top speed each
		// frame and is then capped. With itemSpeed 10 and comboAddSpeed 5, the top is 15 and the
		// step 0.3, so it takes about 17 frames to get there.
		if ((stack.comboTime >= 0) && isActive) {
			float topSpeed = Game.GetInstance ().hamburguerValues.itemSpeed + Game.GetInstance ().hamburguerValues.comboAddSpeed;
			speed += topSpeed / 50;
			speed = speed > topSpeed ? topSpeed : speed;
			
		} else {
			speed = Game.GetInstance ().hamburguerValues.itemSpeed;
		}
		
		realSpeed = Vector3.up * speed * Time.deltaTime;
		
		// The bounce endpoints follow the item's current x, so bouncing never pulls it sideways.
		startBouncePos.x = transform.position.x;
		bounceLimitPos.x = startBouncePos.x;
		
		// The tint raises _LerpTime by 5 per second until it passes 1, which takes about 0.2 s.
		// Then mixItemsLerpTime restarts at 0 and moves the item toward 3 units above the stack
		// over another 0.2 s or so, after which it is flagged for recycling.
		if (tintItem) {
			float currentColor = currentModelMaterial.GetFloat ("_LerpTime");
			
			if (currentColor <= 1) {
				currentColor += Time.deltaTime * 5.0f;
				currentModelMaterial.SetFloat ("_LerpTime", currentColor);

				if (currentColor > 1) {
					mixItemsLerpTime = 0;
				}
			}
			
			if (mixItemsLerpTime <= 1) {
				mixItemsLerpTime += Time.deltaTime * 5.0f;
				transform.position = Vector3.Lerp (startBouncePos, stack.transform.position + new Vector3 (0.0f, 3.0f, 0.0f), mixItemsLerpTime);
				
				if (mixItemsLerpTime > 1) {
					tintItem   = false;
					toRecycle = true;
				}
			}
		}
		
		// Flagged items, and items that have fallen below -30, go back to the pool.
		if (toRecycle || transform.position.y <= -30.0f) {
			Recycle ();
		}

		// Once the game is no longer alive, each active item is thrown a single time, because
		// Explotion clears isActive.
		if(Game.GetInstance ().alive == false && isActive){
			Explotion();
		}
	
		// Below -11 the item is no longer active. BounceAndScale then lifts it by bounceLimit
		// while growing it 10 percent, shrinks it to nothing and flags it for recycling.
		if (transform.position.y <= -11.0f && isActive) {
			isActive = false;
			startBouncePos.y = -11.0f;
			bounceLimitPos = startBouncePos + Vector3.up * bounceLimit;
			finalBigScale = transform.localScale * 1.1f;
			bounceTime = 0;
			movedOut = true;
		}
		
		// Only free, still kinematic items that have not already been knocked aside are checked
		// against the stack.
		if (!movedOut && transform.parent == null && rigidbody.isKinematic) {
			CheckAddToStack ();
		}
		
		if (isActive && rigidbody.isKinematic && transform.parent == null) {
			transform.position -= realSpeed;
		}
		
		if (isActive) {
			Bounce ();
		} else if (!isActive && rigidbody.isKinematic) {
			BounceAndScale ();
		}
	}
	
	private void CheckAddToStack () {
		if (column != stack.column) {
			return;
		}
		
		// Converts height into stack slots: with a stackItemHeight of 0.5, a y of 2.2 is 4.4,
		// which rounds to slot 4.
		int positionY = Mathf.RoundToInt (transform.position.y / Game.GetInstance ().stackItemHeight);
		
		// The item lands when it is at or below one slot above the top and the character is still.
		// It snaps to slot Count+1, so with 3 items and a height of 0.5 it sits at y 2.0, and then
		// starts a bounce from there.
		if (positionY <= stack.items.Count + 1 && !game.character.moving) {
			Vector3 newPos = transform.position;
			newPos.y = (stack.items.Count + 1) * Game.GetInstance ().stackItemHeight;
			startBouncePos = newPos;
			
			transform.position = newPos;
			bounceLimitPos = startBouncePos;
			bounceLimitPos.y = bounceLimitPos.y + bounceLimit;
							
			bounceTime = 0;
			
			stack.addChild (this);
			
			if (comboParticles.isPlaying){
				comboParticles.Stop();
				comboParticles.GetComponent<Renderer>().enabled = false;
			}
			
		} else if (positionY <= stack.items.Count - 1 && !movedOut) {
			moveOut (game.GetInputHandler().IsRight());
		}
	}
	
	private void BounceAndScale () {
		// First phase: rise and grow over 1/scaleVelocity seconds. Second phase: shrink to zero,
		// then flag for recycling. Both phases lerp from the current scale, so the change eases
		// out.
		if (bounceTime <= 1 && !scaleItemDown) {
			bounceTime += Time.deltaTime * scaleVelocity;
			transform.position = Vector3.Lerp (startBouncePos, bounceLimitPos, bounceTime);
			transform.localScale = Vector3.Lerp (transform.localScale, finalBigScale, bounceTime);
			
			if (bounceTime > 1) {
				bounceTime = 0;
				scaleItemDown = true;
			}
		}
		
		if (scaleItemDown && bounceTime <= 1) {
			bounceTime += Time.deltaTime * scaleVelocity;
			transform.localScale = Vector3.Lerp (transform.localScale, Vector3.zero, bounceTime);
			
			if (bounceTime > 1) {
				bounceTime = 0;
				toRecycle = true;
			}		
		}
		
	}
	
	/// <summary>
	/// Moves up from startBouncePos to bounceLimitPos, then back down, each half lasting
	/// 1/bounceVelocity seconds. After the way down, bounceTime stays above 1, so nothing moves
	/// until it is reset to 0.
	/// </summary>
	public void Bounce(){		
		if(bounceTime <= 1 && !goDown){
			bounceTime += Time.deltaTime * bounceVelocity;
			transform.position = Vector3.Lerp (startBouncePos, bounceLimitPos, bounceTime);
			// Rotate adds this angle every frame, so the tilt builds up over the rise.
			float angle = Mathf.Lerp (fallRotationY / 5.0f, 13.0f, bounceTime);
			
			currentModel.transform.Rotate (Vector3.right * angle);
		
			if (bounceTime > 1) {
				goDown = true;
				bounceTime = 0;
			}
		}
		
		if (bounceTime <= 1 && goDown) {
			bounceTime += Time.deltaTime * bounceVelocity;
			transform.position = Vector3.Lerp(bounceLimitPos, startBouncePos, bounceTime);
			
			if (bounceTime > 1) {
				goDown = false;
			}
		}
	}
	
	/// <summary>
	/// Returns the item and its model to their pools. Physics is set back to non-kinematic with
	/// gravity, and the bounce and tint times are parked at 10.
	/// </summary>
	public void Recycle () {
		if (type == Type.Bad) {
			currentModel.transform.GetComponentInChildren <ParticleSystem> ().enableEmission = false;
		}
		
		rigidbody.rotation = 0.0f;
		transform.position = Vector3.zero;
		transform.parent = null;
		bounceTime = 10;
		mixItemsLerpTime = 10;
		rigidbody.isKinematic = false;
		rigidbody.gravityScale = 1;
		startBouncePos = Vector3.zero;
		bounceLimitPos = Vector3.zero;
		
		enabledItems.Remove (this);
		
		// The model is detached and recycled into its own pool before the item itself is recycled.
		currentModel.transform.parent = null;
		
		currentModel.GetComponent <Poolable> ().Recycle ();
		
		GetComponent <Poolable> ().Recycle ();
	}
	
	public void Explotion() {
		isActive = false;
		
		boxcollider.isTrigger = false;
		transform.parent = null;
		transform.localScale = Game.GetInstance().originalItemScale;
		rigidbody.gravityScale = 1;
		rigidbody.isKinematic = false;
		rigidbody.fixedAngle = false;
		
		// The upward impulse is 1.5 times a random force. The sideways part depends on the column:
		// column 0 leans right, column 1 either way, and others lean left. For example, with min 6
		// and max 12, column 0 gets x between -2 and 12.
		Vector2 force = new Vector2 (0, Random.Range (minExplosionForce, maxExplosionForce) * 1.5f);
	
		switch (column) {
		case 0:
			force.x = Random.Range (-minExplosionForce / 3, (maxExplosionForce));
			break;
			
		case 1:
			force.x = Random.Range (-maxExplosionForce, maxExplosionForce);
			break;
			
		default:
			force.x = Random.Range (-(maxExplosionForce), minExplosionForce / 3);
			break;
		}
		
		rigidbody.AddForce (force, ForceMode2D.Impulse);
		rigidbody.AddTorque (Random.Range (-rotateForce, rotateForce) * 4.0f);
		
		// Update uses this value to keep spinning the falling item about world x.
		explosionRotate = Random.Range (rotateForce / 2.0f, rotateForce) * 3.0f;
	}
	
	public void moveOut (bool isRight) {
		Vector2 force = Vector2.zero;
		
		// At a speed of 10 moving right, the velocity becomes (5, -12), and z drops by 5.
		force.x = (isRight ? speed : -speed) / 2.0f;
		force.y = -speed * 1.2f;
		rigidbody.velocity = force;
		
		Vector3 newPos = transform.position;
		newPos.z -= 5;
		transform.position = newPos;
		
		rigidbody.isKinematic = false;
		rigidbody.fixedAngle = false;
		rigidbody.gravityScale = 1;
		rigidbody.AddTorque (isRight ? -rotateForce : rotateForce);
		
		movedOut = true;
	}
	
	/// <summary>
	/// Disabling the behaviour stops Update. The model's animator, if it has one, is paused too.
	/// </summary>
	public void Pause () {
		enabled = false;
		
		Animator anim = currentModel.GetComponent <Animator> ();
		
		if (anim != null) {
			anim.enabled = false;
		}
	}
	
	public void Resume () {
		enabled = true;
		Animator anim = currentModel.GetComponent <Animator> ();
		
		if (anim != null) {
			anim.enabled = true;
		}
	}
}

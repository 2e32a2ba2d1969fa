/*
 * Drives many enemy kinds from one component, with the monster field choosing which branch of
 * Start, Update and the trigger handlers applies. Entering a trigger tagged Active starts movement
 * in one of several ways. Some kinds get a flag that Update turns into a horizontal velocity each
 * frame. Others get a DOTween path, repeated jumps through InvokeRepeating, or a self-restarting
 * coroutine. Weapon, boomerang and shielded-player contacts either break the object into the
 * breakstone prefab or flip the enemy and let it fall through EnemyDie. The live flag gates these,
 * so once it is false Update moves nothing and further hits are ignored.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class enemy : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared on every death path; the weapon, boomerang, Player and Active
	/// branches all require it.
	/// </summary>
	public bool live;
	/// <summary>
	/// Kind set per object; Start, Update and both trigger handlers branch on it.
	/// </summary>
	public enum Enemy{snail = 0,pig = 1,raven = 2,kangaroo = 3,dadieu = 4,bocap = 5,
		kenken = 6,gau = 7,bigstone = 8,stone = 9,seadog = 10,canhcut = 11,
		snake = 12,bat = 13,nhen = 14, OC = 15, fire = 16, ech = 17, Ocnhay = 18};
	/// <summary>
	/// OnEnable makes this negative and copies it into velocity.x, so 2 becomes -2; the Update
	/// branches overwrite velocity from the body instead of reading it.
	/// </summary>
	public float XVelocity;
	public Vector2 velocity;
	public Rigidbody2D Rigd;
	public Transform Trans;

	/// <summary>
	/// Start and end points of the OC walk along x; _EndposNhen is the vertical end point for nhen.
	/// </summary>
	public Vector3 _Startpos;
	public Vector3 _Endpos;
	public Vector3 _EndposNhen;
	public bool isActive;
	/// <summary>
	/// Base walking speed: dadieu, ccut and seadog use it whole, heo divides by 1.5, bcap by 2 and
	/// ocsen by 10. With 3, that gives x velocities of -3, -2, -1.5 and -0.3.
	/// </summary>
	public float Speed = 3f; 
	/// <summary>
	/// Filled by RavenFly, KenKenFly or BatFly; DiePath replays whatever array and Duration are
	/// currently stored.
	/// </summary>
	public Vector3[] WayPoints;
	public float Duration;
	/// <summary>
	/// Update reads dadieu, ocsen, heo, ccut and bcap to push the body left. They are set on
	/// entering Active, on leaving Active (ccut) or inside BoCap (bcap).
	/// </summary>
	public bool dadieu,kangaroo,ocsen, heo,gau,ccut,bcap;
	/// <summary>
	/// While kanga is assigned, Update swaps between these two sprites by vertical speed.
	/// </summary>
	public Sprite kangajump, kanga;
	/// <summary>
	/// Prefab spawned at this pose when a stone breaks or a protected player touches the enemy.
	/// </summary>
	public GameObject breakstone;
	public bool vacham;
	/// <summary>
	/// Direction toggle for the OC and nhen patrols; for seadog it holds walking off until Seadog
	/// sets it.
	/// </summary>
	public  bool go;
	public Enemy monster;
	public Animator anim;

	/// <summary>
	/// Shared scales that mirror the sprite by flipping x.
	/// </summary>
	private static Vector3 LeftScale = new Vector3(-1f,1f,1f);
	private static Vector3 RightScale = new Vector3(1f, 1f, 1f);

	/// <summary>
	/// Caches the body that nearly every method then uses without checking for null, so the object
	/// needs a Rigidbody2D.
	/// </summary>
	void Awake()
	{
		ccut = bcap = ocsen = heo = vacham = false;
		gau = true;

		live = true;
		dadieu = false;
		Rigd = GetComponent<Rigidbody2D>();
		Trans = GetComponent<Transform> ();
	}

	/// <summary>
	/// Runs on each activation, so a re-enabled enemy starts inactive, and Abs followed by negation
	/// keeps the stored x velocity pointing left whatever the inspector value.
	/// </summary>
	void OnEnable()
	{
		isActive = false;

		XVelocity = -Mathf.Abs(XVelocity);
		velocity.x = XVelocity;
	} 

	/// <summary>
	/// Records patrol end points from the spawn position: OC walks to 3 units left, and nhen moves
	/// by a whole number of units vertically.
	/// </summary>
	void Start()
	{
		if (monster == Enemy.OC) {
			go = true;
			_Startpos = this.transform.position;
			_Endpos = this.transform.position + new Vector3 (-3f, 0f);
		} else if (monster == Enemy.nhen) {
			go = true;
			_Startpos = this.transform.position;
			// The int overload of Random.Range excludes its upper bound, so the offset is -1, 0 or
			// 1; with 0 the end equals the start, and Update keeps go true without moving.
			_EndposNhen = this.transform.position + new Vector3 (0f, Random.Range (-1, 2));
		} else if(monster == Enemy.seadog) {
			// Seadog waits with go false until the Seadog coroutine sets it.
			go = false;
		}
	}

	/// <summary>
	/// Common death effect: it plays the hit sound and turns off whichever circle or box collider
	/// is present, so the body stops touching anything.
	/// </summary>
	public void EnemyDie()
	{
		ManagerSound.Instance.PlaySoundEffect (Sounds.hit);
		if (GetComponent<CircleCollider2D> () != null) {
			GetComponent<CircleCollider2D>().enabled = false;
		} 
		if (GetComponent<BoxCollider2D> () != null) {
			GetComponent<BoxCollider2D>().enabled = false;
		}
		// A one-time push up and to the right; the callers then set gravityScale to 4 so the fall
		// that follows is quick.
		Rigd.AddForce (new Vector2 (200f, 350f));
		// Repeated jumps and coroutines end with the enemy, so the body only falls.
		CancelInvoke ();
		StopAllCoroutines ();
	}


	/// <summary>
	/// Replays the current WayPoints with the same tween settings as StartPath, so a flier method
	/// must have filled WayPoints and Duration first.
	/// </summary>
	public void DiePath()
	{
		transform.DOLocalPath(WayPoints, Duration, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.white).SetEase(Ease.Linear);
	}

	/// <summary>
	/// Zigzags 22.5 units left through 27 points offset from the current position. The x steps are
	/// 0.5 to 1.5 units, and y stays at +1.15 or -1.15 for pairs of points. The whole path runs
	/// over 10 seconds.
	/// </summary>
	public void RavenFly()
	{
		WayPoints = new Vector3[27];
		WayPoints [0] = transform.position;
		WayPoints [1] = transform.position + new Vector3(-1f,1.15f,0f);
		WayPoints [2] = transform.position + new Vector3(-2f,-1.15f,0f);
		WayPoints [3] = transform.position + new Vector3(-2.5f,-1.15f,0f);
		WayPoints [4] = transform.position + new Vector3(-3.5f,1.15f,0f);
		WayPoints [5] = transform.position + new Vector3(-4f,1.15f,0f);
		WayPoints [6] = transform.position + new Vector3(-5f,-1.15f,0f);
		WayPoints [7] = transform.position + new Vector3(-5.5f,-1.15f,0f);
		WayPoints [8] = transform.position + new Vector3(-6.5f,1.15f,0f);
		WayPoints [9] = transform.position + new Vector3(-7f,1.15f,0f);
		WayPoints [10] = transform.position + new Vector3(-8f,-1.15f,0f);
		WayPoints [11] = transform.position + new Vector3(-8.5f,-1.15f,0f);
		WayPoints [12] = transform.position + new Vector3(-9.5f,1.15f,0f);
		WayPoints [13] = transform.position + new Vector3(-10f,1.15f,0f);
		WayPoints [14] = transform.position + new Vector3(-11f,-1.15f,0f);
		WayPoints [15] = transform.position + new Vector3(-11.5f,-1.15f,0f);
		WayPoints [16] = transform.position + new Vector3(-12.5f,1.15f,0f);
		WayPoints [17] = transform.position + new Vector3(-13f,1.15f,0f);
		WayPoints [18] = transform.position + new Vector3(-14f,-1.15f,0f);
		WayPoints [19] = transform.position + new Vector3(-15.5f,-1.15f,0f);
		WayPoints [20] = transform.position + new Vector3(-16.5f,1.15f,0f);
		WayPoints [21] = transform.position + new Vector3(-17f,1.15f,0f);
		WayPoints [22] = transform.position + new Vector3(-18f,-1.15f,0f);
		WayPoints [23] = transform.position + new Vector3(-19.5f,-1.15f,0f);
		WayPoints [24] = transform.position + new Vector3(-20.5f,1.15f,0f);
		WayPoints [25] = transform.position + new Vector3(-21.5f,1.15f,0f);
		WayPoints [26] = transform.position + new Vector3(-22.5f,-1.15f,0f);
		Duration = 10f;
		StartPath ();
	}
	/// <summary>
	/// Zigzags 16 units left through 15 points over 10 seconds, with y mostly alternating between
	/// +1 and -1 and a few swings of 2.
	/// </summary>
	public void KenKenFly()
	{
		WayPoints = new Vector3[15];
		WayPoints [0] = transform.position;
		WayPoints [1] = transform.position + new Vector3(-1f,1f,0f);
		WayPoints [2] = transform.position + new Vector3(-2f,-1f,0f);
		WayPoints [3] = transform.position + new Vector3(-3f,1f,0f);
		WayPoints [4] = transform.position + new Vector3(-4f,-1f,0f);
		WayPoints [5] = transform.position + new Vector3(-5f,1f,0f);
		WayPoints [6] = transform.position + new Vector3(-7f,-2f,0f);
		WayPoints [7] = transform.position + new Vector3(-9f,2f,0f);
		WayPoints [8] = transform.position + new Vector3(-10f,-1f,0f);
		WayPoints [9] = transform.position + new Vector3(-11f,1f,0f);
		WayPoints [10] = transform.position + new Vector3(-12f,-1f,0f);
		WayPoints [11] = transform.position + new Vector3(-13f,1f,0f);
		WayPoints [12] = transform.position + new Vector3(-14f,-2f,0f);
		WayPoints [13] = transform.position + new Vector3(-15f,1f,0f);
		WayPoints [14] = transform.position + new Vector3(-16f,-2f,0f);
		Duration =10f;
		StartPath ();
	}
	/// <summary>
	/// Drops 2 units during the first unit of x, then flies level 2 units below the start out to 15
	/// units left, over 6 seconds.
	/// </summary>
	public void BatFly()
	{
		WayPoints = new Vector3[13];
		WayPoints [0] = transform.position;
		WayPoints [1] = transform.position + new Vector3(-0.5f,-1f,0f);
		WayPoints [2] = transform.position + new Vector3(-1f,-2f,0f);
		WayPoints [3] = transform.position + new Vector3(-1.5f,-2f,0f);
		WayPoints [4] = transform.position + new Vector3(-2f,-2f,0f);
		WayPoints [5] = transform.position + new Vector3(-2.5f,-2f,0f);
		WayPoints [6] = transform.position + new Vector3(-3f,-2f,0f);
		WayPoints [7] = transform.position + new Vector3(-5f,-2f,0f);
		WayPoints [8] = transform.position + new Vector3(-7f,-2f,0f);
		WayPoints [9] = transform.position + new Vector3(-9f,-2f,0f);
		WayPoints [10] = transform.position + new Vector3(-11f,-2f,0f);
		WayPoints [11] = transform.position + new Vector3(-13f,-2f,0f);
		WayPoints [12] = transform.position + new Vector3(-15f,-2f,0f);
		Duration =6f;
		StartPath ();
	}
	/// <summary>
	/// Tweens local position along a Catmull-Rom curve through WayPoints with a linear ease, so
	/// speed stays even over Duration; 10 is the path resolution and white the gizmo colour.
	/// </summary>
	void StartPath()
	{
		transform.DOLocalPath(WayPoints, Duration, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.white).SetEase(Ease.Linear);
	}
	/// <summary>
	/// Only the x of the body velocity is replaced, so gravity and jump forces keep their y; if
	/// several branches run in one frame, the last one sets x.
	/// </summary>
	public void Update()
	{
		if (live) {
			// Moves right at a fixed 5, ignoring Speed.
			if (monster == Enemy.gau) {
				velocity = Rigd.velocity;
				velocity.x = 5f;
				Rigd.velocity = velocity;
			}

			if (monster == Enemy.seadog && go) {
				velocity = Rigd.velocity;
				velocity.x = -Speed;
				Rigd.velocity = velocity;
			}
			if (monster == Enemy.nhen) {
				// Exact float comparison works because MoveTowards returns the target itself once
				// it is within one step, so go flips only on arrival; passing a Vector2 sets z to
				// 0.
				if (transform.position.y == _Startpos.y) {
					go = true;
				} else if (transform.position.y == _EndposNhen.y) {
					go = false;
				}
				if (go == true) {
					transform.position = Vector2.MoveTowards (transform.position, _EndposNhen, Time.deltaTime * 2f);
				} else {
					transform.position = Vector2.MoveTowards (transform.position, _Startpos, Time.deltaTime * 2f);
				}
			}
			if (dadieu == true) {
				velocity = Rigd.velocity;
				velocity.x = -Speed;
				Rigd.velocity = velocity;
			}
			if (ocsen == true) {
				velocity = Rigd.velocity;
				velocity.x = -Speed/10;
				Rigd.velocity = velocity;
			}
			if (ccut == true) {
				velocity = Rigd.velocity;
				velocity.x = -Speed;
				Rigd.velocity = velocity;
			}
			if (bcap == true) {
				velocity = Rigd.velocity;
				velocity.x = -Speed/2;
				Rigd.velocity = velocity;
			}
			if (heo == true) {
				velocity = Rigd.velocity;
				velocity.x = -Speed/1.5f;
				Rigd.velocity = velocity;
			}
			// The same arrival-flip patrol along x at 1 unit per second, with RightScale on the
			// way to _Endpos and LeftScale on the way back.
			if (monster == Enemy.OC) {
				if (transform.position.x == _Startpos.x) {
					go = true;
				} else if (transform.position.x == _Endpos.x) {
					go = false;
				}
				if (go == true) {
					transform.localScale = RightScale;
					transform.position = Vector2.MoveTowards (transform.position, _Endpos, Time.deltaTime * 1f);
				} else {
					transform.localScale = LeftScale;
					transform.position = Vector2.MoveTowards (transform.position, _Startpos, Time.deltaTime * 1f);
				}
			}
			// Shows the jump sprite while rising and returns to kanga below -5; between 0 and -5
			// the sprite stays as it was.
			if (kanga != null) {
				velocity = Rigd.velocity;
				if (Rigd.velocity.y > 0) {
					GetComponent<SpriteRenderer> ().sprite = kangajump;
				} else if (Rigd.velocity.y < -5) {
					GetComponent<SpriteRenderer> ().sprite = kanga;
				}
			}
		}
	}

	public void BreakBigStone()
	{
		
	}

	/// <summary>
	/// Handles each tag in its own branch, and every branch except cat and Ground checks live
	/// first, so a dead enemy ignores repeat contacts.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag == "playerwepon") {
			if (live == true) {
				if (monster == Enemy.bigstone) {
					// Stones break only when Player.Instance.ID is 1, 2 or 3; with any other ID
					// the weapon leaves them intact.
					if (Player.Instance.ID == 3 || Player.Instance.ID == 2 || Player.Instance.ID == 1) 
					{
						print ("sfdds " + Player.Instance.IsProtect);
						dadieu = kangaroo =ocsen = heo =  false;
						live = false;
						// Spawns the effect before Destroy, which removes the object at the end of
						// the frame.
						Instantiate (breakstone, transform.position, transform.rotation);
						Destroy (gameObject);
					}
				}  
				else if (monster == Enemy.stone) {
					if (Player.Instance.ID == 3 || Player.Instance.ID == 2 || Player.Instance.ID == 1) 
					{
						print ("sfdds " + Player.Instance.IsProtect);
						dadieu = kangaroo =ocsen = heo =  false;
						live = false;
						Instantiate (breakstone, transform.position, transform.rotation);
						Destroy (gameObject);
					}
				}
				else if(monster == Enemy.fire){
					
				}
				else {
					// Other kinds die: their walk flags are cleared so Update stops pushing, they
					// are turned upside down, and killing the tweens on the transform stops any
					// flight path so physics takes over.
					dadieu = kangaroo =ocsen = heo =  false;
					transform.rotation = Quaternion.Euler (0,0,180f);
					live = false;
					EnemyDie ();
					Rigd.gravityScale = 4f;
					DOTween.Kill (transform);
				}
			}
		}
		else if (col.tag == "Player") {
			if (live == true) {
				// A protected player destroys any live kind on contact and leaves the breakstone
				// prefab whatever the type.
				if (Player.Instance.IsProtect == true) {
					print ("sfdds " + Player.Instance.IsProtect);
					dadieu = kangaroo =ocsen = heo =  false;
					live = false;
					Instantiate (breakstone, transform.position, transform.rotation);
					Destroy (gameObject);
				}
			}
		}
		else if (col.tag == "boomerangPlayer")
		{
			if (live == true) {
				// The boomerang breaks stones without the player ID check, and kills other kinds
				// the same way the weapon does.
				if (monster == Enemy.bigstone) {
					live = false;
					Instantiate (breakstone, transform.position, transform.rotation);
					Destroy (gameObject);
				}
				else if (monster == Enemy.stone) {
					live = false;
					Instantiate (breakstone, transform.position, transform.rotation);
					Destroy (gameObject);
				}
				else if (monster == Enemy.fire) {

				} else {
					dadieu = kangaroo =ocsen = heo =  false;
					transform.rotation = Quaternion.Euler (0, 0, 180f);
					live = false;
					EnemyDie ();
					Rigd.gravityScale = 4f;
					DOTween.Kill (transform);
				}
			}
		}
		else if (col.tag == "Active") {
			if (live) {
				if (monster == Enemy.raven) {
					RavenFly ();
				} else if (monster == Enemy.dadieu) {
					dadieu = true;
				} else if (monster == Enemy.snail) {
					ocsen = true;
				} else if (monster == Enemy.pig) {
					heo =true;
				} else if (monster == Enemy.kangaroo) {
					// First jump after 1 second, then one every 2 seconds until CancelInvoke in
					// EnemyDie; the method is looked up by its name string.
					InvokeRepeating ("Kangaroo", 1f, 2f);
				} else if (monster == Enemy.kenken) {
					KenKenFly ();
				} else if (monster == Enemy.bat) {
					BatFly ();
				}else if (monster == Enemy.bigstone) {
					// bigstone, seadog, ech and Ocnhay all receive gravityScale 2 when they are
					// activated.
					Rigd.gravityScale = 2f;
				}
				else if (monster == Enemy.seadog) {
					Rigd.gravityScale = 2f;
				}
				else if (monster == Enemy.ech) {
					Rigd.gravityScale = 2f;
					// Jumps at once, then every 2 seconds, calling Ech by name.
					InvokeRepeating ("Ech", 0f, 2f);
				}
				else if (monster == Enemy.Ocnhay) {
					Rigd.gravityScale = 2f;

				}
				else if (monster == Enemy.bocap) {
					// BoCap restarts itself, so entering Active again starts a second cycle
					// running beside the first.
					StartCoroutine (BoCap ());
				}
			}
		} else if (col.tag == "cat") {
			// For other kinds, the cat's PolygonCollider2D turns solid while this enemy lives and
			// back into a trigger once it is dead; bocap instead stops and hangs with no gravity.
			if (monster != Enemy.bocap) {
				if (live) {
					col.GetComponent<PolygonCollider2D> ().isTrigger = false;
				} else {
					col.GetComponent<PolygonCollider2D> ().isTrigger = true;
				}
			} else {
				Rigd.gravityScale = 0;
				Rigd.velocity = new Vector2 (0, 0);
			}
			// bigstone also bounces off cat with (-50, 100), and off Ground below with a stronger
			// (-70, 140).
			if (monster == Enemy.bigstone) {
				Rigd.velocity = new Vector2 (0, 0);
				Rigd.AddForce (new Vector2 (-50, 100));
			}
		}
		else if (col.tag == "Ground") {
			if (monster == Enemy.bigstone) {
				Rigd.velocity = new Vector2 (0, 0);
				Rigd.AddForce (new Vector2 (-70, 140));
			} else if (monster == Enemy.snake) {
				// A live snake stops and hangs on landing; the Snake coroutine gives it gravity
				// 2.5 again for its next jump.
				if (live) {
					Rigd.velocity = new Vector2 (0, 0);
					Rigd.gravityScale = 0;
				}
			} else if (monster == Enemy.ech) {
				if (live) {
					anim.Play ("ech");
				}
			}
			else if (monster == Enemy.Ocnhay) {
				if (live) {
					anim.Play ("Ocnhay");
				}
			}
		}
	}

	/// <summary>
	/// Cycle of 5 seconds: after 0.5 s it walks at -Speed/2 for 2 s, stops, hops left and up 0.5 s
	/// later, then starts a new copy of itself 2 s after that; StopAllCoroutines in EnemyDie ends
	/// it.
	/// </summary>
	IEnumerator BoCap()
	{
		yield return new WaitForSeconds (0.5f);
		bcap = true;
		yield return new WaitForSeconds (2f);
		bcap = false;
		yield return new WaitForSeconds (0.5f);
		Rigd.AddForce (new Vector2 (-60, 150));
		yield return new WaitForSeconds (2f);
		StartCoroutine (BoCap ());
	}

	/// <summary>
	/// Starts the behaviours that begin when the enemy leaves the Active trigger, and despawns it
	/// on the Destroy tag.
	/// </summary>
	public void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.tag == "Active") {
			if (monster == Enemy.seadog) {
				// Seadog hops once, and a second later go lets Update walk it left at Speed.
				StartCoroutine (Seadog ());
			} else if (monster == Enemy.Ocnhay) {
				// First jump after 1 second, then one every 2 seconds, calling Ocnhay by name.
				InvokeRepeating ("Ocnhay", 1f, 2f);
			} else if (monster == Enemy.snake) {
				StartCoroutine (Snake ());
			} else if (monster == Enemy.canhcut) {
				// Walks left at Speed with gravity 1; making the box collider a trigger means it
				// no longer collides physically with other colliders.
				ccut = true;
				anim.Play ("canhcut2");
				Rigd.gravityScale = 1;
				if (GetComponent<BoxCollider2D> () != null) {
					GetComponent<BoxCollider2D> ().isTrigger = true;
				}
	
			}
		} else if (collision.tag == "Destroy") {
			// Destroy waits until the end of the frame, so the tween kill on the next line still
			// reaches a live transform.
			Destroy (gameObject);
			DOTween.Kill (transform);
		} else if (collision.tag == "cat") {
			if (monster == Enemy.bocap) {
				// Gives bocap its gravity back once it leaves the cat surface that set it to zero.
				Rigd.gravityScale = 2;
			}
		}
	}

	IEnumerator Seadog()
	{
		Rigd.AddForce (new Vector2 (-60f, 150f));
		yield return new WaitForSeconds (1f);
		go = true;
	}

	/// <summary>
	/// Called only by name through InvokeRepeating, so renaming it silently stops the jumps.
	/// </summary>
	public void Kangaroo()
	{
		Rigd.AddForce (new Vector2 (-200f, 500f));
	}

	public void Ech()
	{
		Rigd.AddForce (new Vector2 (-70f, 200f));
		anim.Play ("echjump");
	}
	/// <summary>
	/// Called by name like Ech, with the same force but its own jump animation.
	/// </summary>
	public void Ocnhay()
	{
		Rigd.AddForce (new Vector2 (-70f, 200f));
		anim.Play ("OcnhayJump");
	}
	/// <summary>
	/// Repeats every 4 seconds: it jumps with gravity 2.5, switches to the idle animation after 1
	/// s, then after 3 more seconds restarts as a new coroutine.
	/// </summary>
	IEnumerator Snake()
	{
		Rigd.gravityScale = 2.5f;
		Rigd.AddForce (new Vector2 (-150f,300f));
		anim.Play ("snakejump");
		yield return new WaitForSeconds (1);
		anim.Play ("snakeidle");
		yield return new WaitForSeconds (3f);
		StartCoroutine (Snake ());
	}


	private void ChangeScale()
	{
		// A speed of exactly zero counts as left.
		transform.localScale = Rigd.velocity.x > 0 ? RightScale : LeftScale;
	}

	/// <summary>
	/// Requires a PolygonCollider2D on this object and a CircleCollider2D on child 0. It turns both
	/// off, stops the body and pushes it down.
	/// </summary>
	public void KillMonster()
	{
		GetComponent<PolygonCollider2D>().enabled = false;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, -150f));
		transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = false;
	}
	/// <summary>
	/// Same as KillMonster, except the push is upward (0, 150).
	/// </summary>
	public void KillMonster2()
	{
		GetComponent<PolygonCollider2D>().enabled = false;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 150f));
		transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = false;
	}
}

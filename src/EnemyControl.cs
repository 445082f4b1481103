/*
 * Base enemy that walks while alive, attacks when checkCanAttact allows, and takes damage from
 * bullets and the hero. On death it gives the hero a kill and 10 coins. The Animator integer
 * status holds its state: 0 idle, 10 run, 20 dead, 110 attack from idle, 111 attack from run.
 * OnEnable resets life and death so an instance can be enabled again.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour {

	public GameObject deafEff;
	public GameObject hurtEff;
	
	public AudioClip die;
	public float speed;
	
	private float life;
	
	/// <summary>
	/// Walk direction, 1 or -1, taken from the sign of localScale.x in Start and flipped on
	/// ChuyenHuong.
	/// </summary>
	private float huong;
	
	private bool isDied;
	
	private Animator animator;

	protected virtual void OnEnable ()
	{
		isDied = false;
		life = 3;
		
		if (GamePlayManager.gamePlayInstall != null) {
			// Extra life is the run length modulo 100. Length 205 gives 5, so life is 8; length
			// 250 gives 50, and life is capped at 10.
			int additionLife = GamePlayManager.gamePlayInstall.GetLength() % 100;

			life += additionLife;

			if(life > 10){
				life = 10;
			}
		}

		animator = GetComponent<Animator> ();
		animator.SetInteger ("status", 0);
	}

	void Start () {
		huong = 1;
		
		if (transform.localScale.x < 0){
			huong = -1;
		}
	}
	
	void FixedUpdate () {
		if (life <= 0) {
			Die ();
		}
	}

	void Update () {
		if (life > 0 && speed!=0) {
			// No walking while an attack animation is playing.
			if(animator.GetInteger("status") != 110 && animator.GetInteger("status") != 111){
				Run ();
				transform.Translate (Vector3.right * huong * speed * Time.deltaTime);
			}
		} 
		
		if (checkCanAttact ()) {
			Attact ();
		}
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if ("Bullet".Equals (col.gameObject.tag)) {
			
			float lifeKill = col.gameObject.GetComponent<BulletControl>().lifeKill;
			life-=lifeKill;
			
			if (life <= 0 && !isDied) {
				Instantiate (deafEff, transform.position, transform.rotation);
				
				Die ();
			} else if (life > 0) {
				Instantiate(hurtEff, transform.position, transform.rotation);
			}
		} else if ("Hero".Equals (col.gameObject.tag)) {
			// Kill time sets life to 0, huge time takes 2, otherwise 1.
			if(HeroControl.heroInstall.GetComponent<HeroControl>().isInKillTime()){
				life = 0;
			}else if(HeroControl.heroInstall.GetComponent<HeroControl>().isInHugeTime()){
				life -= 2;
			}else{
				life--;
			}

			// isDied keeps the death effect from repeating.
			if(life<=0 && !isDied){
				Instantiate(deafEff, transform.position, transform.rotation);
				
				Die ();
			}else if(life > 0){
				Attact();
				Instantiate(hurtEff, transform.position, transform.rotation);
			}
		} else{
			if ("ChuyenHuong".Equals (col.gameObject.tag)) {
				Vector3 scale = transform.localScale;
				scale.x = -scale.x;
				
				huong = -huong;
				transform.localScale = scale;
			}
		}
	}

	void Die(){
		animator.SetInteger ("status", 20);

		// FixedUpdate calls Die every step while life is 0 or less, but the reward and sound run
		// only once.
		if (!isDied) {
			HeroControl hero = HeroControl.heroInstall.GetComponent<HeroControl>();
			hero.kills++;
			hero.IncreateCoins(10);
			
			if (GameManager.playSound) {
				GetComponent<AudioSource>().PlayOneShot (die);
			}
			
			isDied = true;
		}	
	}

	public void DestroyObject(){
		gameObject.SetActive (false);
	}

	protected virtual bool checkCanAttact(){
		Vector3 sizeEnemy = GetComponent<Renderer> ().bounds.size;
		Vector3 sizeHero = HeroControl.heroInstall.GetComponent<Renderer> ().bounds.size;
		
		Vector3 enemyPos = transform.position;
		Vector3 heroPos = HeroControl.heroInstall.transform.position;
		
		float deltaX = 0.2f;
		
		// True when the hero-to-enemy gap minus 0.2 is within the sum of half widths, and the
		// enemy faces left. With two widths of 1, the gap may be up to 1.2; an enemy behind the
		// hero always passes the distance test.
		if ((sizeEnemy.x) / 2 + (sizeHero.x) / 2 >= enemyPos.x - heroPos.x - deltaX) {
			if(transform.localScale.x < 0){
				return true;
			}
		}
		
		return false;
	}

	void Attact(){
		if (animator.GetInteger ("status") == 0) {
			animator.SetInteger ("status", 110);
		}
		else if (animator.GetInteger ("status") == 10) {
			animator.SetInteger ("status", 111);
		}
	}

	public void NotAttact(){
		// Leaving attack 110 returns to idle; any other state goes to run.
		if (animator.GetInteger ("status") == 110) {
			Idle();
		}
		else {
			Run();
		}
	}

	void Idle(){
		animator.SetInteger ("status", 0);
	}

	void Run(){
		animator.SetInteger ("status", 10);
	}
}

/*
 * Drives the player character of an auto-running 2D game. Start places it a third of the screen
 * width left of centre, loads saved upgrade levels and settings from a binary file, derives
 * per-run stats from them and fills a bullet pool. Each Update moves it right, counts distance,
 * ticks down the kill-time and huge-time power-ups and calls Die once life reaches zero. Input
 * arrives through Jump, Attact and NotAttact, which set the animator's status integer, and
 * collisions spend shield before life. Pickups call EffectorKillTime and EffectorHugeTime, which
 * swap or scale the child effect object, and OnDestroy writes progress back through SaveData.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class HeroControl : MonoBehaviour {
	/// <summary>
	/// Set to this object in Start; the item controls and several methods here reach the hero
	/// through it, so it is only usable after Start has run.
	/// </summary>
	public static GameObject heroInstall;
	/// <summary>
	/// Bullet prefab: pooled bullets are instantiated from it, and ResetHero writes bulletLevel
	/// into its BulletControl.
	/// </summary>
	public GameObject dan;
	public GameObject shieldEffect1, shieldEffect2;
	public GameObject killTimeEffect;
	public AudioClip soundBullet, soundShield, soundEatItem, soundEatCoin, soundDie;
	private Rigidbody2D rigiBody;
	private Animator animator;
	private float highJump;
	private float speed;
	public bool doubleJump;
	private float screenWidth;
	private List<GameObject> listBullet;
	public float ySpeed;
	
	/// <summary>
	/// Per-run values; LoadData zeroes life, length, kills and coins, while the best and total
	/// values come from the save file.
	/// </summary>
	public int life;
	public int shield;
	public int length;
	public int bestLength;
	public int kills;
	public int totalKills;
	public int coins;
	public int totalCoins;
	
	/// <summary>
	/// Upgrade levels, defaulted to 1 in InitParameters and overwritten by the save file; ResetHero
	/// turns each into a per-run stat.
	/// </summary>
	public int healthLevel;
	public int bulletLevel;
	public int magnetLevel;
	public int shieldLevel;
	public int killTimeLevel;
	public int hugeLevel;

	/// <summary>
	/// Power-up durations in units of 60 unpaused Update frames, copied into the effector counters
	/// when an item is picked up.
	/// </summary>
	private int killTime;
	private int hugeTime;

	/// <summary>
	/// Remaining power-up time; Update lowers each by one every 60 frames, and any positive value
	/// means that power-up is active.
	/// </summary>
	public int effectorKillTime;
	public int effectorHugeTime;

	/// <summary>
	/// Frame counter advanced only while not paused; distance grows every 10 frames and the
	/// power-up timers every 60.
	/// </summary>
	private int demthoigian = 0;

	private AudioSource audio2;

	private bool inHomeScene = false;

	/// <summary>
	/// Written first in the save file; ReadHeroInformation ignores a file whose first string
	/// differs.
	/// </summary>
	private const string saveHeader = "HeroData1";
	
	/// <summary>
	/// Snapshot of persisted progress and settings; WriteHeroInformation and ReadHeroInformation
	/// must handle its fields in the same order.
	/// </summary>
	[System.Serializable]
	public class HeroInformation
	{
		public int life;
		public int length;
		public int bestLength;
		public int kills;
		public int totalKills;
		public int coins;
		public int totalCoins;
		
		public int healthLevel;
		public int bulletLevel;
		public int magnetLevel;
		public int shieldLevel;
		public int killTimeLevel;
		public int hugeLevel;
		
		public bool playMusic;
		public bool playSound;
		public bool noAds;
	}
	
	/// <summary>
	/// heroInstall is set before InitParameters because ResetHero reaches the effector and
	/// colliders through it, and the animator must be fetched before ResetHero too.
	/// </summary>
	void Start(){
		if(Camera.main.GetComponent<HomeSceneControl>() != null){
			inHomeScene = true;
		}


		heroInstall = gameObject;
		
		audio2 = GetComponent<AudioSource>();
		
		rigiBody = GetComponent<Rigidbody2D>();
		animator = GetComponent<Animator>();
		highJump = 7;
		speed = 1;
		// Visible world width of an orthographic camera: size 5 and aspect 1.6 give 16 units, so
		// the hero starts at x = -16/3.
		screenWidth = 2 * Camera.main.orthographicSize * Camera.main.aspect;
		doubleJump = false;
		
		Vector3 position = Vector3.zero;
		position.x = -screenWidth/3;
		position.y = 0;
		transform.position = position;
		
		InitParameters();
		InitBullets();
		GameManager.numberPlayGame++;
	}
	/// <summary>
	/// The defaults of 1 last only when there is no readable save file; LoadData overwrites them
	/// before ResetHero derives the run stats.
	/// </summary>
	void InitParameters(){
		healthLevel = 1;
		bulletLevel = 1;
		magnetLevel = 1;
		shieldLevel = 1;
		killTimeLevel = 1;
		hugeLevel = 1;
		
		LoadData();
		
		ResetHero();
	}
	
	/// <summary>
	/// Derives per-run stats from the levels, e.g. healthLevel 2 gives life 5.
	/// </summary>
	public void ResetHero(){
		life = 1 + 2*healthLevel;

		animator.SetInteger("status",0);

		dan.GetComponent<BulletControl>().lifeKill = bulletLevel;
		
		// A positive magnet level enables the point effector and every trigger circle collider
		// with radius 1.5 + 0.3 per level, so level 3 gives 2.4; zero or below disables them.
		if(magnetLevel > 0){
			heroInstall.GetComponent<PointEffector2D>().enabled = true;
			CircleCollider2D[] cir = heroInstall.GetComponents<CircleCollider2D>();
			for(int i=0; i<cir.Length; i++){
				if(cir[i].isTrigger){
						cir[i].enabled = true;
						cir[i].radius = 1.5f + magnetLevel * 0.3f;
				}
			}
		}
		else{
			heroInstall.GetComponent<PointEffector2D>().enabled = false;
			CircleCollider2D[] cir = heroInstall.GetComponents<CircleCollider2D>();
			for(int i=0; i<cir.Length; i++){
				if(cir[i].isTrigger){
					cir[i].enabled = false;
				}
			}
		}
		
		// Shield is twice the level: level 2 gives 4 and the small effect, level 3 gives 6 and the
		// large one. An effect is added only when the hero has no child, so repeated resets don't
		// stack them.
		shield = 2 * shieldLevel;
		if(shield > 0 && shield < 5){
			if(transform.childCount == 0){ 
				GameObject inst = Instantiate(shieldEffect1);
				inst.transform.parent = transform;
				Vector3 delta = Vector3.zero;
				delta.x = 0;
				delta.y = 0.68f;
				inst.transform.localPosition = delta;
			}
		}
		else if(shield >= 6){
			if(transform.childCount == 0){ 
				GameObject inst = Instantiate(shieldEffect2);
				inst.transform.parent = transform;
				Vector3 delta = Vector3.zero;
				delta.x = 0;
				delta.y = 0.68f;
				inst.transform.localPosition = delta;
			}
		}
		
		killTime = 5 * killTimeLevel;
		hugeTime = 5 * hugeLevel;
	}
	
	/// <summary>
	/// Prefills five inactive bullets; CreateDan reuses inactive ones and grows the list when all
	/// are in use.
	/// </summary>
	void InitBullets(){
		listBullet = new List<GameObject>();
		for(int i=0; i<5; i++){
			GameObject d = (GameObject)Instantiate(dan,Vector3.zero,transform.rotation);
			d.SetActive(false);
			listBullet.Add(d);
		}
	}

	void FixedUpdate(){
	}
	
	/// <summary>
	/// Returns at once in the home scene, so the hero neither moves nor counts there.
	/// </summary>
	void Update(){
		if(inHomeScene){
			return;
		}
		// When the hero drops more than a third of the screen width behind the camera centre, it
		// runs 1 unit per second faster until it regains that offset.
		if(transform.position.x < Camera.main.transform.position.x - screenWidth/3){
			speed = GameConstant.speed + 1;
		}
		else{
			speed = GameConstant.speed;
		}
		
		transform.Translate(Vector3.right*speed*Time.deltaTime);
		
		if(!GamePlayManager.GamePause){
			demthoigian++;
			// Every 10 unpaused frames add one to length, so 600 frames add 60.
			if(demthoigian%10 == 0){	
				length++;
			}

			if(effectorKillTime > 0){
				if(demthoigian%60 == 0){
					effectorKillTime--;
				}
				
				// When kill time runs out, the kill-time effect is destroyed and a shield effect
				// restored, doubled while huge time lasts so that its later halving matches.
				if(effectorKillTime <= 0){
					if(transform.childCount > 0){ 
						Destroy(transform.GetChild(0).gameObject);
					}
					if(shield > 0 && shield < 5){
						GameObject inst = Instantiate(shieldEffect1);
						inst.transform.parent = transform;
						Vector3 delta = Vector3.zero;
						delta.x = 0;
						delta.y = 0.68f;
						inst.transform.localPosition = delta;
						if(isInHugeTime()){
							inst.transform.localScale *= 2;
						}
					}
					else if(shield >= 5){
						GameObject inst = Instantiate(shieldEffect2);
						inst.transform.parent = transform;
						Vector3 delta = Vector3.zero;
						delta.x = 0;
						delta.y = 0.68f;
						inst.transform.localPosition = delta;
						if(isInHugeTime()){
							inst.transform.localScale *= 2;
						}
					}
				}
			}
			if(effectorHugeTime > 0){
				if(demthoigian%60 == 0){
					effectorHugeTime--;
				}
				
				if(effectorHugeTime <= 0){
					// Undoes the doubling done in EffectorHugeTime for the hero and its child
					// effect, the newest one where an effect was replaced this frame.
					transform.localScale /= 2;
					if(transform.childCount > 0){ 
						Transform shi = transform.GetChild(transform.childCount - 1);
						shi.localScale /= 2;
					}
				}
			}
		}
		
		// With neither shield nor kill time left, a leftover effect child is removed with the
		// shield sound.
		if(shield <= 0 && effectorKillTime <= 0 && transform.childCount > 0){
			Destroy(transform.GetChild(0).gameObject);
			if(GameManager.playSound){
				audio2.PlayOneShot(soundShield);
			}
		}
		
		// Update keeps calling Die every frame while life is at or below zero.
		if(life <= 0){
			Die();
		}
	}
	
	/// <summary>
	/// Returns the animator to running status 0, but only while the chamdat flag is set.
	/// </summary>
	public void Run(){
		if(!animator.GetBool("chamdat")){
			return;
		}
		
		if(animator.GetInteger("status") != 0){
			animator.SetInteger("status",0);
		}
	}
	
	/// <summary>
	/// Status 100 is an attack from running and 101 an attack from jump status 11; other statuses
	/// are left alone, yet a bullet is fired in every case.
	/// </summary>
	public void Attact(){
	    if(animator.GetInteger("status") == 0){
			animator.SetInteger("status",100);
		}	
		else if(animator.GetInteger("status") == 11){
			animator.SetInteger("status",101);
		}
		CreateDan();
	}
	
	/// <summary>
	/// Restores status 0 after a ground attack; any other status, including 101, becomes jump
	/// status 11.
	/// </summary>
	public void NotAttact(){
		if(animator.GetInteger("status") == 100){
			animator.SetInteger("status",0);
		}
		else{
			animator.SetInteger("status",11);
		}
	}
	
	/// <summary>
	/// Setting life to -101 marks the death as handled, so the -100 check keeps the die sound from
	/// repeating on later calls.
	/// </summary>
	public void Die(){
		animator.SetInteger("status",200);
		if(GameManager.playSound){
			if(life >= -100){
				audio2.PlayOneShot(soundDie);
			}
		}
		life = -101;
	}
	
	/// <summary>
	/// Allows one extra jump in the air: an air jump sets doubleJump, and a further air jump
	/// returns until a Ground collision clears it.
	/// </summary>
	public void Jump () {
		if(!animator.GetBool("chamdat") && doubleJump){
			return;
		}
		
		if(!animator.GetBool("chamdat")){
			doubleJump = true;
		}
		if(animator.GetInteger("status") != 11){
			animator.SetInteger("status",11);
		}
		animator.SetBool("chamdat",false);
		// Only the vertical velocity is replaced, with highJump.
		Vector3 vectoDdo = rigiBody.velocity;
		vectoDdo.y = highJump;
		rigiBody.velocity = vectoDdo;
	}
	
	/// <summary>
	/// Spawns the bullet at the hero's position offset by half the renderer width on both axes,
	/// taking the first inactive pooled bullet or adding a new one.
	/// </summary>
	public void CreateDan(){
		Vector3 vitri = transform.position;
		float nuaX = GetComponent<Renderer>().bounds.size.x/2;
		float nuaY = GetComponent<Renderer>().bounds.size.x/2;
		vitri.x += nuaX;
		vitri.y += nuaY;
		
		GameObject daninst = null;
		for(int i=0; i<listBullet.Count; i++){
			if(!listBullet[i].activeInHierarchy){
				daninst = listBullet[i];
				break;
			}
		}
		if(daninst == null){
			daninst = (GameObject)Instantiate(dan,Vector3.zero,transform.rotation);
			listBullet.Add(daninst);
			daninst.SetActive(false);
		}
		daninst.transform.position = vitri;
		daninst.SetActive(true);
		// Huge time is checked first: it gives a full-size bullet with twice bulletLevel, while
		// kill time gives lifeKill 1000.
		if(isInHugeTime()){
			daninst.transform.localScale = new Vector3(1f,1f,1f);
			daninst.GetComponent<BulletControl>().lifeKill = 2 * bulletLevel;
		}
		else if(isInKillTime()){
			daninst.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
			daninst.GetComponent<BulletControl>().lifeKill = 1000;
		}
		else{
			daninst.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
			daninst.GetComponent<BulletControl>().lifeKill = bulletLevel;
		}
		
		if(GameManager.playSound){
			audio2.PlayOneShot(soundBullet);
		}
	}
	
	/// <summary>
	/// Ignored once dead. DieItem and Enemy contacts cost one shield point, or one life at zero
	/// shield; enemies do nothing while either power-up is active.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){
		if(life <= 0){
			return;
		}
		if("DieItem".Equals(col.gameObject.tag)){
			if(shield <= 0){
				life--;
			}
			else{
				shield--;
			}
		}else if("Ground".Equals(col.gameObject.tag)){ 
			if(!animator.GetBool("chamdat")){ 
				animator.SetBool("chamdat",true);
				animator.SetInteger("status",0);
			}
			doubleJump = false;
		}else if("Enemy".Equals(col.gameObject.tag)){
			if(effectorHugeTime > 0 || effectorKillTime > 0){
				return;
			}
			if(shield <= 0){
				life--;
			}
			else{
				shield--;
			}
		}else if("Bullet".Equals(col.gameObject.tag)){
			// Enemy bullets spend shield first and carry any excess into life: shield 2 and damage
			// 5 leave shield 0 and take 3 life.
			int damage = (int)col.gameObject.GetComponent<EnemyBulletControl>().lifeKill;
			if(shield > 0){
				if(shield >= damage){
					shield -= damage;
				}
				else{
					life -= (damage-shield);
					shield = 0;
				}
			}
			else{
				life -= damage;
			}
		}
	}
	
	/// <summary>
	/// Only plays the coin sound; this handler changes no counters.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if("Coin".Equals(other.tag)){
			if(GameManager.playSound){
				audio2.PlayOneShot(soundEatCoin,0.5f);
			}
		}
	}
	
	/// <summary>
	/// Adds to both the run count and the lifetime total.
	/// </summary>
	public void IncreateCoins(int delta){
		coins += delta;
		totalCoins += delta;
	}
	
	/// <summary>
	/// bestLength becomes the larger of best and this run's length, and totalKills adds this run's
	/// kills, e.g. 40 stored plus 7 gives 47; totalCoins needs no sum, as IncreateCoins already
	/// adds to it.
	/// </summary>
	HeroInformation initHeroInformation(){
		HeroInformation heroInformation = new HeroInformation();
		
		heroInformation.life = life;
		heroInformation.length = length;
		heroInformation.bestLength = bestLength;
		if(heroInformation.length > heroInformation.bestLength){
			heroInformation.bestLength = heroInformation.length;
		}
		heroInformation.kills = kills;
		heroInformation.totalKills = totalKills + heroInformation.kills;
		heroInformation.coins = coins;
		heroInformation.totalCoins = totalCoins;
		
		heroInformation.healthLevel = healthLevel;
		heroInformation.bulletLevel = bulletLevel;
		heroInformation.magnetLevel = magnetLevel;
		heroInformation.shieldLevel = shieldLevel;
		heroInformation.killTimeLevel = killTimeLevel;
		heroInformation.hugeLevel = hugeLevel;
		
		heroInformation.playMusic = GameManager.playMusic;
		heroInformation.playSound = GameManager.playSound;
		heroInformation.noAds = GameManager.noAds;
		return heroInformation;
	}

	/// <summary>
	/// This write order is the file format, and ReadHeroInformation must read it in the same order.
	/// </summary>
	void WriteHeroInformation(BinaryWriter writer, HeroInformation heroInformation){
		writer.Write(saveHeader);
		writer.Write(heroInformation.life);
		writer.Write(heroInformation.length);
		writer.Write(heroInformation.bestLength);
		writer.Write(heroInformation.kills);
		writer.Write(heroInformation.totalKills);
		writer.Write(heroInformation.coins);
		writer.Write(heroInformation.totalCoins);
		
		writer.Write(heroInformation.healthLevel);
		writer.Write(heroInformation.bulletLevel);
		writer.Write(heroInformation.magnetLevel);
		writer.Write(heroInformation.shieldLevel);
		writer.Write(heroInformation.killTimeLevel);
		writer.Write(heroInformation.hugeLevel);
		
		writer.Write(heroInformation.playMusic);
		writer.Write(heroInformation.playSound);
		writer.Write(heroInformation.noAds);
	}

	/// <summary>
	/// Returns null on a different header or a file that ends early, since EndOfStreamException is
	/// an IOException; the caller then keeps its defaults.
	/// </summary>
	HeroInformation ReadHeroInformation(BinaryReader reader){
		try{
			if(!saveHeader.Equals(reader.ReadString())){
				return null;
			}
			HeroInformation heroInformation = new HeroInformation();
			heroInformation.life = reader.ReadInt32();
			heroInformation.length = reader.ReadInt32();
			heroInformation.bestLength = reader.ReadInt32();
			heroInformation.kills = reader.ReadInt32();
			heroInformation.totalKills = reader.ReadInt32();
			heroInformation.coins = reader.ReadInt32();
			heroInformation.totalCoins = reader.ReadInt32();
			
			heroInformation.healthLevel = reader.ReadInt32();
			heroInformation.bulletLevel = reader.ReadInt32();
			heroInformation.magnetLevel = reader.ReadInt32();
			heroInformation.shieldLevel = reader.ReadInt32();
			heroInformation.killTimeLevel = reader.ReadInt32();
			heroInformation.hugeLevel = reader.ReadInt32();
			
			heroInformation.playMusic = reader.ReadBoolean();
			heroInformation.playSound = reader.ReadBoolean();
			heroInformation.noAds = reader.ReadBoolean();
			return heroInformation;
		}
		catch(IOException){
			return null;
		}
	}
	
	/// <summary>
	/// File.Create replaces any earlier save.
	/// </summary>
	public void SaveData(){
		string destination = Application.persistentDataPath + "/DataFile2.dat";
		FileStream file = File.Create(destination);
		BinaryWriter writer = new BinaryWriter(file);
		
		HeroInformation heroInformation = initHeroInformation();
		
		WriteHeroInformation(writer, heroInformation);
		writer.Close();
	}
	
	/// <summary>
	/// Restores only totals, best length, upgrade levels and settings; ResetHero then sets life
	/// from healthLevel.
	/// </summary>
	void LoadData(){
		string destination = Application.persistentDataPath + "/DataFile2.dat";
		if(!File.Exists(destination)){
			return;
		}
		FileStream file = File.Open(destination, FileMode.Open);
		
		if(file != null){
			BinaryReader reader = new BinaryReader(file);
			HeroInformation heroInformation = ReadHeroInformation(reader);
			
			reader.Close();
			if(heroInformation == null){
				return;
			}
			
			life = 0;
			length = 0;
			bestLength = heroInformation.bestLength;
			kills = 0;
			totalKills = heroInformation.totalKills;
			coins = 0;
			totalCoins = heroInformation.totalCoins;
			
			healthLevel = heroInformation.healthLevel;
			bulletLevel = heroInformation.bulletLevel;
			magnetLevel = heroInformation.magnetLevel;
			shieldLevel = heroInformation.shieldLevel;
			killTimeLevel = heroInformation.killTimeLevel;
			hugeLevel = heroInformation.hugeLevel;

			
			GameManager.playMusic = heroInformation.playMusic;
			GameManager.playSound = heroInformation.playSound;
			GameManager.noAds = heroInformation.noAds;
		}
		else{
			Debug.Log("File is null");
		}
	}

	/// <summary>
	/// Unity destroys the hero on scene changes too, so progress is saved then as well.
	/// </summary>
	void OnDestroy(){
		SaveData();
	}
	
	/// <summary>
	/// Restarts kill time at full duration and replaces the current first child effect with the
	/// kill-time effect.
	/// </summary>
	public void EffectorKillTime(){
		effectorKillTime = killTime;
		if(transform.childCount > 0){ 
			Destroy(transform.GetChild(0).gameObject);
		}
		GameObject inst = Instantiate(killTimeEffect);
		inst.transform.parent = transform;
		Vector3 delta = Vector3.zero;
		delta.y = 0.68f;
		inst.transform.localPosition = delta;
		// During huge time the replacement is doubled like the effect it replaces, as the end of
		// huge time halves the newest child.
		if(isInHugeTime()){
			inst.transform.localScale *= 2;
		}
		if(GameManager.playSound){
			audio2.PlayOneShot(soundEatItem);
		}
	}
	
	public bool isInKillTime(){
		if(effectorKillTime > 0){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Another pickup while active only refills the timer; otherwise the hero and its first child
	/// double in scale, undone in Update when the timer ends.
	/// </summary>
	public void EffectorHugeTime(){
		if(isInHugeTime()){
			effectorHugeTime = hugeTime;
		}
		else{
			effectorHugeTime = hugeTime;
			Vector3 scale = heroInstall.transform.localScale;
			scale *= 2;
			heroInstall.transform.localScale = scale;
			if(heroInstall.transform.childCount > 0){
				scale = heroInstall.transform.GetChild(0).transform.localScale;
				heroInstall.transform.GetChild(0).transform.localScale = scale * 2;
			}
		}
		if(GameManager.playSound){
			audio2.PlayOneShot(soundEatItem);
		}
	}
	
	public bool isInHugeTime(){
		if(effectorHugeTime > 0){
			return true;
		}
		return false;
	}
	
	
	void OnMouseUp(){
		if(GamePlayManager.GamePause){
			return;
		}
		
		Jump();
	}
	
	/// <summary>
	/// Freezes time, sets the pause flag and asks BoxController for the save-me box;
	/// HomeSceneControl.Start restores the time scale.
	/// </summary>
	public void GameOver(){
		GamePlayManager.GamePause = true;
		Time.timeScale = 0;
		Camera.main.GetComponent<BoxController>().getBoxSaveMe ();
	}
}

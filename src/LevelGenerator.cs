/*
 * Runs a side-scrolling level. Each frame it moves every object in activeElements left (bullets
 * right) at speeds derived from scrollSpeed, makes some tags bob up and down, and slides the
 * background textures. InitObstaclesList copies the current level's obstacles into
 * stupid_obstacles, and GenerateStupidObstacles releases them one at a time after a 2 s delay.
 * Bullets cycle through a pool that matches the weapon InitObstaclesList assigns to TurtleAI.
 * StopScrolling brings the level to a halt; GameRestart then hides obstacles, rebuilds the lists,
 * respawns the player and restores the saved speed, while canGenerate and paused gate all
 * movement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class LevelGenerator : MonoBehaviour 
{
	//Basic Definitions
	public float 	scrollSpeed;
	public enum GameCharacter
	{
		Hunter,
		Prey
	}
	/// <summary>
	/// Both enum values lead to the same PlayerManager.Restart call in GameRestart.
	/// </summary>
	public GameCharacter Character = GameCharacter.Prey;
	
	//Swarm
	private Quaternion 		swarm_quaternion;
	/// <summary>
	/// Rotation total shared by every swarm; it changes only while SwarmRotateOn is set.
	/// </summary>
	private float 			swarm_current_rot;
	/// <summary>
	/// When set, swarms bob around a captured baseline; when clear, they only drift left.
	/// </summary>
	private bool 			SwarmSwingingOn;
	private bool 			SwarmRotateOn;
	/// <summary>
	/// Baseline height for swarm bobbing. It is taken from the first swarm ScrollLevel handles
	/// after definition_h is cleared.
	/// </summary>
	private float 			obstacles_default_h;
	[HideInInspector]
	public bool				definition_h;

	[HideInInspector]
	public float 			distance;
	private Animator 		monkey_anim;
	private Quaternion 		monkey_quaternion;
	private Vector3 		monkey_rotation;
	private float 			monkey_current_rot;
	
	//Scrolling Definition Variables
	[HideInInspector]
	public Renderer land_renderer;
	[HideInInspector]
	public Renderer clouds_renderer;
	[HideInInspector]
	public Renderer sun_renderer;
	[HideInInspector]
	public Renderer montains_renderer;
	[HideInInspector]
	public Renderer sky_renderer;
	
	/// <summary>
	/// Horizontal texture speeds per layer. Start copies them into the x of the scrolling vectors,
	/// and ScrollLevel scales them by scrollBgObjectsMn. Example: land moves 84 × 0.001 = 0.084
	/// offset units per second, so its offset passes 1 after about 12 seconds.
	/// </summary>
	private int 			scrollSpeedClouds = 13;
	private int   			scrollSpeedLand = 84;
	/// <summary>
	/// This speed is negative, so the sun's offset x decreases over time instead of rising.
	/// </summary>
	private int 			scrollSpeedSun = -3;
	private int 			scrollSpeedMontains = 21;
	private float 			scrollBgObjectsMn = 0.001f;
	
	 	
	/// <summary>
	/// Offset velocities per second. Only x is filled in, by Start; y stays 0.
	/// </summary>
	private Vector2 scrollingClouds = new Vector2(0,0);
	private Vector2 scrollingLand = new Vector2(0,0);
	private Vector2 scrollingSun = new Vector2(0,0);
	private Vector2 scrollingMontains = new Vector2(0,0);
	
	/// <summary>
	/// Starting offsets for each layer; GameRestart writes them and ScrollLevel restores them when
	/// a layer wraps.
	/// </summary>
	private Vector2 scrollingClouds0 = new Vector2(0,0);
	private Vector2 scrollingLand0 = new Vector2(0,-0.005f); 
	private Vector2 scrollingSun0 = new Vector2(-0.1f,0.01f); 
	private Vector2 scrollingMontains0 = new Vector2(0,-0.006f); 
	
	//ELEMENTS Definitions
	[HideInInspector]
	public List<GameObject> obstacles;
	/// <summary>
	/// Queue of obstacles for the current level. InitObstaclesList refills it from a level list,
	/// and GenerateStupidObstaclesInvoke takes from its front without putting items back.
	/// </summary>
	public List<GameObject> stupid_obstacles;
	/// <summary>
	/// Bullet pool for the current weapon; GenerateBulletObstacles uses it round robin.
	/// </summary>
	public List<GameObject> bullets_obstacles;
	
	/// <summary>
	/// Obstacle lists for each level, chosen by CurrentLevel in InitObstaclesList. Their elements
	/// are copied into stupid_obstacles, so taking items from the queue leaves these lists intact.
	/// </summary>
	public List<GameObject> level_1;
	public List<GameObject> level_2;
	public List<GameObject> level_3;
	public List<GameObject> level_4;
	public List<GameObject> level_5;
	public List<GameObject> level_6;
	public List<GameObject> level_7;
	public List<GameObject> level_8;
	public List<GameObject> level_9;
	public List<GameObject> level_10;
	public List<GameObject> level_11;
	public List<GameObject> level_12;
	public List<GameObject> level_13;
	public List<GameObject> level_14;
	public List<GameObject> level_15;
	public List<GameObject> level_16;
	public List<GameObject> level_17;
	public List<GameObject> level_18;
	public List<GameObject> level_19;
	public List<GameObject> level_20;

	/// <summary>
	/// Used for any CurrentLevel outside 1 to 20.
	/// </summary>
	public List<GameObject> stupid_obstacles_default;
	
	/// <summary>
	/// Source pools for each weapon. InitObstaclesList rotates each one by one element on every
	/// call, so each must hold at least one element.
	/// </summary>
	public List<GameObject> classic_bullets;
	public List<GameObject> fire_bullets;
	public List<GameObject> rockets;
	
	
	/// <summary>
	/// Multipliers applied per tag to scrollForg in ScrollLevel; 1 means full obstacle speed.
	/// </summary>
	private float 			speed_mn_obstacles = 1f;
	private float 			speed_mn_swarm = 0.56f;
	/// <summary>
	/// InitObstaclesList overwrites this with one of the three per-weapon values below.
	/// </summary>
	private float 			speed_mn_bullet = 0.55f;
	
	private float 			speed_mn_obstacles_swinging = 1f;
	/// <summary>
	/// The sign of this value flips at the edges of the bob range, and every swarm shares it.
	/// Positive moves down, because ScrollLevel subtracts it along Vector3.up.
	/// </summary>
	private float 			speed_mn_swarm_swinging = 2f;
	
		private float 			speed_mn_bullet_classic = 0.41f;
		private float 			speed_mn_bullet_fire_bullet = 0.74f;
		private float 			speed_mn_bullet_rocket = 0.49f;
	
	private float 			swarm_rotate_step = 15f;
	private float			swarm_scaleX = 1f;
	private float			swarm_scaleY = 1f;
	
	/// <summary>
	/// Half-height of the swarm bob range: the baseline ± 1.2.
	/// </summary>
	private float 			obstacles_swarm_limit = 1.2f;

	/// <summary>
	/// scrollSpeed as read in Start; SpeedMultiplier divides by it.
	/// </summary>
	private float 			defaultScroll;
	private float 			scrollBackg;
	private float 			scrollForg;
	/// <summary>
	/// Saved by StopScrolling before it slows down and restored by ContinueScrolling.
	/// </summary>
	private float 			scrollAtCrash;
	
	//Execution Control Variables
	[HideInInspector]
	public bool				canGenerate = false;
	[HideInInspector]
	public bool 			paused = true;
	/// <summary>
	/// World x of Spawner, read in Start. SleepGameObject writes it as a local x when it parks
	/// objects.
	/// </summary>
	private float 			swarm_spawnX; 

	private float 			TriggererSpeed;
	private Vector3 		CurrentTriggererPosition;
		
	public GameObject 		PlayerPrefab;
	public GameObject 		TurtlePrefab;
	private int				bullets_offsetX;
	
	/// <summary>
	/// Objects ScrollLevel moves each frame, dispatched by tag. An entry listed twice would be
	/// moved twice per frame, which is why GenerateBulletObstacles removes an object before adding
	/// it.
	/// </summary>
	List<GameObject> 		activeElements = new List<GameObject>();
	
	//Singleton
	private static LevelGenerator myInstance = null;  
	
	private int CurLevel;

	//Shariki
	private bool 	SharikiSwingingOn = true;
	/// <summary>
	/// Slow objects bob within shariki_default_h ± shariki_h_limit, so -11 to 1 with these
	/// defaults; Start replaces the default with the y of a Slow-tagged object if one exists.
	/// </summary>
	private float 	speed_mn_shariki_moving = 0.6f;
	private float 	speed_mn_shariki_swinging = 9f;
	private float 	shariki_h_limit = 6f;
	private float 	shariki_default_h = -5f;

	//Monkey
	private bool 	MonkeySwingingOn = true;
	private float 	speed_mn_monkey_moving = 0.65f;
	private float 	speed_mn_monkey_swinging = 26f;
	/// <summary>
	/// Jumpers are clamped between monkey_default_h and monkey_default_h + monkey_h_limit, which is
	/// -5 to 15 by default.
	/// </summary>
	private float 	monkey_h_limit = 20f;
	private float 	monkey_default_h = -5f;
	private bool 	MonkeyRotate = true;
	private float 	monkey_rot_step = 50.5f;

	/// <summary>
	/// Looks up the scene's LevelGenerator lazily the first time it is needed; Start also assigns
	/// it on the first instance.
	/// </summary>
	public static LevelGenerator Instance
	{
		get
		{
			if(myInstance == null)
			{
				myInstance = FindObjectOfType(typeof(LevelGenerator)) as LevelGenerator;
			}
			return myInstance;
		}
	}

	//Type level definition
	public void TypeLevelDefinition()
	{
		// Each supported typeLevel picks texture index 0, 1 or 2 for all five layers, so each
		// array needs three entries; any other typeLevel leaves the textures unchanged.
		if (LevelsController.Instance.typeLevel == LevelsController.TypeLevel.FreeplayMode)
		{
			sky_renderer.material.mainTexture = sky_textures[0];
			land_renderer.material.mainTexture = land_textures[0];
			clouds_renderer.material.mainTexture = clouds_textures[0];
			sun_renderer.material.mainTexture = sun_textures[0];
			montains_renderer.material.mainTexture = montains_textures[0];
		}
		if (LevelsController.Instance.typeLevel == LevelsController.TypeLevel.Africa)
		{
			sky_renderer.material.mainTexture = sky_textures[1];
			land_renderer.material.mainTexture = land_textures[1];
			clouds_renderer.material.mainTexture = clouds_textures[1];
			sun_renderer.material.mainTexture = sun_textures[1];
			montains_renderer.material.mainTexture = montains_textures[1];
		}
		if (LevelsController.Instance.typeLevel == LevelsController.TypeLevel.SouthAmerica)
		{
			sky_renderer.material.mainTexture = sky_textures[2];
			land_renderer.material.mainTexture = land_textures[2];
			clouds_renderer.material.mainTexture = clouds_textures[2];
			sun_renderer.material.mainTexture = sun_textures[2];
			montains_renderer.material.mainTexture = montains_textures[2];
		}
	}

	public bool HD_TexturesOn;
	public Texture[] sky_textures;
	public Texture[] land_textures;
	public Texture[] sun_textures;
	public Texture[] montains_textures;
	public Texture[] LOW_montains_textures;
	public Texture[] HD_montains_textures;
	public Texture[] clouds_textures;

	/// <summary>
	/// Bullet spawn point chosen by SpawnDefinition from the three tagged objects;
	/// GenerateBulletObstacles reads it.
	/// </summary>
	private GameObject spawn;
	private GameObject spawn_shotgun;
	private GameObject spawn_rocket;
	private GameObject spawn_laser;

	public Transform Spawner;

	/// <summary>
	/// Copies HD or LOW mountain textures into montains_textures slots 0 to 2. Start calls it with
	/// true, so the HD set is used unless something calls it again.
	/// </summary>
	private void TexturesQuality(bool isOn)
	{
		HD_TexturesOn = isOn;
		if(HD_TexturesOn)
		{
			montains_textures[0] = HD_montains_textures[0];
			montains_textures[1] = HD_montains_textures[1];
			montains_textures[2] = HD_montains_textures[2];

		}
		else
		{
			montains_textures[0] = LOW_montains_textures[0];
			montains_textures[1] = LOW_montains_textures[1];
			montains_textures[2] = LOW_montains_textures[2];
		}
	}

	

	/// <summary>
	/// Read once by ShowingSetka in Start to set Setka active or inactive.
	/// </summary>
	public bool SetkaOn;
	[HideInInspector]
	public GameObject Setka;

	/// <summary>
	/// Static and only ever incremented, so every Start after the first prints the warning and
	/// leaves myInstance to the lazy lookup in Instance.
	/// </summary>
	private static int instances = 0;
		
	void Start () 
	{
		instances ++;
		
		if (instances > 1)
			print ("Warning: There are more than one Level Generator at the level");
		else
		{
			myInstance = this;
		}
		// Must run before any texture selection, because it fills montains_textures.
		TexturesQuality(true);
	
		//Execution Control Variables
		defaultScroll = scrollSpeed;
		// Same formulas as ScrollLevel, so scrollForg = 100 × scrollSpeed; for example, 0.2 gives
		// 2.5 and then 20.
		scrollBackg = scrollSpeed * 12.5f;
		scrollForg = scrollBackg * 8f;
		swarm_spawnX = Spawner.position.x;
		// Slow objects are parked and bob around this height, so it has to be known before
		// InitObstaclesList and any restart.
		if (GameObject.FindWithTag("Slow"))
			shariki_default_h = GameObject.FindWithTag("Slow").transform.position.y;

		ShowingSetka();
		// Sets TurtleAI's weaponType, which SpawnDefinition below relies on to pick the spawn
		// point.
		InitObstaclesList();
		// Removes any existing Player objects so that only the new PlayerPrefab instance remains.
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		for (int ii = 0; ii < players.Length; ii++) {
			Destroy(players[ii]);
		}
		Instantiate(PlayerPrefab);

		//Execution Control Variables
		Pause();
		SpawnDefinition();

		// Only x gets a speed; y stays 0, so each layer scrolls horizontally.
		scrollingClouds.x = scrollSpeedClouds;
		scrollingLand.x = scrollSpeedLand;
		scrollingSun.x = scrollSpeedSun;
		scrollingMontains.x = scrollSpeedMontains;
	}
	
	private void SpawnDefinition()
	{
		// If weaponType matches none of the three checks, spawn keeps its previous value, which is
		// null before the first match.
		spawn_shotgun = GameObject.FindWithTag("BulletSpawnShotgun");
		spawn_rocket = GameObject.FindWithTag("BulletSpawnRocket");
		spawn_laser = GameObject.FindWithTag("BulletSpawnLaser");
		if (TurtleAI.Instance.weaponType == TurtleAI.WeaponType.Shotgun){
			spawn = spawn_shotgun;
		}
		if (TurtleAI.Instance.weaponType == TurtleAI.WeaponType.Rocket){
			spawn = spawn_rocket;
		}
		if (TurtleAI.Instance.weaponType == TurtleAI.WeaponType.FireShotgan){
			spawn = spawn_laser;
		}
	}

	private void ShowingSetka()
	{
		if(SetkaOn == false)
			Setka.SetActive(false);
		else
			Setka.SetActive(true);
	}

	/// <summary>
	/// ScrollLevel needs both flags to allow movement, while distance needs only paused to be
	/// false.
	/// </summary>
	void Update () 
	{
		if (canGenerate && !paused)
		      ScrollLevel();
		
		if (!paused)
		      distance += scrollSpeed * Time.deltaTime * 25;	 //don`t break
	}
	
	private void ScrollLevel()
	{
		// Recomputed every frame so that changes to scrollSpeed, such as the slowdown in
		// StopScrolling, take effect right away.
		scrollBackg = scrollSpeed * 12.5f;
		scrollForg = scrollBackg * 8f;

		//ELEMENTS scroll movement
		for(int ii=0; ii< activeElements.Count; ii++)
		{
			// Tags that match no case here are left in place even if they are in the list.
			switch(activeElements[ii].tag)
			{
			case "Obstacles":
			case "Particle":
				activeElements[ii].transform.position -= speed_mn_obstacles*Vector3.right*scrollForg*Time.deltaTime;
				break;
			// Swarms move left at 0.56 of obstacle speed.
			case "Swarm":
				activeElements[ii].transform.position -= speed_mn_obstacles*speed_mn_swarm*Vector3.right*scrollForg*Time.deltaTime;
				if (SwarmSwingingOn)
				{
					// Only the first swarm seen after a reset sets the baseline, so every swarm
					// bobs around that one height.
					if (!definition_h)
					{
						obstacles_default_h = activeElements[ii].transform.position.y;
					}
					definition_h = true;
					// Reversing the shared speed sends the swarm back toward the baseline; for
					// example, with baseline 0 it turns around past 1.2 or below -1.2.
					if (activeElements[ii].transform.position.y > obstacles_default_h + obstacles_swarm_limit)
					{
						speed_mn_swarm_swinging = -speed_mn_swarm_swinging;
					}
					if (activeElements[ii].transform.position.y < obstacles_default_h - obstacles_swarm_limit)
					{
						speed_mn_swarm_swinging = -speed_mn_swarm_swinging;
					}
					activeElements[ii].transform.position -= speed_mn_obstacles_swinging*speed_mn_swarm_swinging*Vector3.up*Time.deltaTime;
				}
				// Forces the scale to swarm_scaleX by swarm_scaleY every frame, overriding any
				// other scale change.
				activeElements[ii].transform.localScale = new Vector3(swarm_scaleX, swarm_scaleY, 1f);
				if (SwarmRotateOn)
				{
					// Adds 15 - 15y per frame: at y = 0 it adds 15, at y = 1 it adds nothing, and
					// above 1 it subtracts. The applied z angle is this total times deltaTime.
					swarm_current_rot += swarm_rotate_step - swarm_rotate_step * activeElements[ii].transform.position.y;
					swarm_quaternion = Quaternion.Euler (0, 0, swarm_current_rot*Time.deltaTime);
					// Children at index 0 and 1 keep their own rotation; only later children take
					// the swarm rotation.
					for (int child = 2; child < activeElements[ii].transform.childCount; child++)
					{
						activeElements[ii].transform.GetChild(child).transform.rotation = swarm_quaternion;
					}
				}
				break;
			// Slow objects move at 0.6 of obstacle speed and bob at 9 units per second between the
			// two limits.
			case "Slow":
				activeElements[ii].transform.position -= speed_mn_obstacles*speed_mn_shariki_moving*Vector3.right*scrollForg*Time.deltaTime;
				if (SharikiSwingingOn)
				{
					if (activeElements[ii].transform.position.y > shariki_default_h + shariki_h_limit)
					{
						speed_mn_shariki_swinging = -speed_mn_shariki_swinging;
					}
					if (activeElements[ii].transform.position.y < shariki_default_h - shariki_h_limit)
					{
						speed_mn_shariki_swinging = -speed_mn_shariki_swinging;
					}
					activeElements[ii].transform.position -= speed_mn_obstacles_swinging*speed_mn_shariki_swinging*Vector3.up*Time.deltaTime;
				}
				break;
			// Jumpers move left at 0.65 of obstacle speed.
			case "Jumper":
				activeElements[ii].transform.position -= speed_mn_obstacles*speed_mn_monkey_moving*Vector3.right*scrollForg*Time.deltaTime;
				if (MonkeySwingingOn)
				{
					// Trace: a jumper parked at y = -5 with speed 26 first moves down. Below -5 it
					// is clamped back to -5 and the speed flips to -26, so it rises to 15, is
					// clamped there and flips again, hopping between the two heights.
					if (activeElements[ii].transform.position.y > monkey_default_h + monkey_h_limit)
					{
						activeElements[ii].transform.position = new Vector3(activeElements[ii].transform.position.x, (monkey_default_h + monkey_h_limit), activeElements[ii].transform.position.z);
						speed_mn_monkey_swinging = -speed_mn_monkey_swinging;
					}
					else if (activeElements[ii].transform.position.y < monkey_default_h)
					{
						activeElements[ii].transform.position = new Vector3(activeElements[ii].transform.position.x, (monkey_default_h), activeElements[ii].transform.position.z);
						speed_mn_monkey_swinging = -speed_mn_monkey_swinging;
					}
					activeElements[ii].transform.position -= speed_mn_obstacles_swinging*speed_mn_monkey_swinging*Vector3.up*Time.deltaTime;
					if (MonkeyRotate)
					{
						// Above the midpoint (5 by default) the tilt decreases at 50.5 degrees per
						// second, and between -5 and 5 it increases. At exactly a bound it resets
						// to 0, so each hop returns to level.
						if (activeElements[ii].transform.position.y > monkey_default_h + monkey_h_limit/2)
						{
							monkey_current_rot -= monkey_rot_step * Time.deltaTime;
						}
						else if ((activeElements[ii].transform.position.y > monkey_default_h) && (activeElements[ii].transform.position.y < monkey_default_h + monkey_h_limit/2))
						{
							monkey_current_rot += monkey_rot_step * Time.deltaTime;
						}
						else 
						{
							monkey_current_rot = 0f;
						}
						monkey_rotation = new Vector3(0, 0, monkey_current_rot);
						// Requires a child named Jumper; the tilt is written as absolute Euler
						// angles.
						activeElements[ii].transform.FindChild("Jumper").transform.eulerAngles = monkey_rotation;
					}

				}
				break;
			case "Crocodile":
				activeElements[ii].transform.position -= speed_mn_obstacles*Vector3.right*scrollForg*Time.deltaTime;
				break;
			// Bullets move right, the opposite direction, at the current weapon's multiplier times
			// scrollForg.
			case "Bullet":
				activeElements[ii].transform.position += speed_mn_obstacles*speed_mn_bullet*Vector3.right*scrollForg*Time.deltaTime;
				break;

			}
		}
		
		//Scrolling Background
		clouds_renderer.sharedMaterial.mainTextureOffset += scrollingClouds*scrollBgObjectsMn*Time.deltaTime; 
		// sharedMaterial changes every renderer that uses the same material.
		land_renderer.sharedMaterial.mainTextureOffset += scrollingLand*scrollBgObjectsMn*Time.deltaTime;
		sun_renderer.sharedMaterial.mainTextureOffset += scrollingSun*scrollBgObjectsMn*Time.deltaTime;
		montains_renderer.sharedMaterial.mainTextureOffset += scrollingMontains*scrollBgObjectsMn*Time.deltaTime;
		// Once the texture offset passes 1 it snaps back to the layer's starting offset, the one
		// GameRestart writes.
		if(clouds_renderer.sharedMaterial.mainTextureOffset.x >= 1)
		{
			clouds_renderer.sharedMaterial.mainTextureOffset = scrollingClouds0;
		}
		if(land_renderer.sharedMaterial.mainTextureOffset.x >= 1)
		{
			land_renderer.sharedMaterial.mainTextureOffset = scrollingLand0;
		}
		if(sun_renderer.sharedMaterial.mainTextureOffset.x >= 1)
		{
			sun_renderer.sharedMaterial.mainTextureOffset = scrollingSun0;
		}
		if(montains_renderer.sharedMaterial.mainTextureOffset.x >= 1)
		{
			montains_renderer.sharedMaterial.mainTextureOffset = scrollingMontains0;
		}
	}
	
	//Random Obstacles Methods
	private void RandomizeObstacles()
	{
		// Fisher-Yates shuffle. Random.Range with ints excludes its upper bound, so rnd falls in 0
		// to ii. With 3 items, index 2 swaps with one of 0 to 2, then index 1 swaps with 0 or 1.
		for (int ii = stupid_obstacles.Count; ii > 1; ) 
		{
			ii--;
			GameObject temp;
			int rnd = Random.Range(0, ii + 1);
			temp = stupid_obstacles[rnd];
			stupid_obstacles[rnd] = stupid_obstacles[ii];
			stupid_obstacles[ii] = temp;
		}
	}
	
	private void EnableDisable(GameObject what, bool state)
	{
		what.SetActive(state);
	}
	
	/// <summary>
	/// Lerps scrollSpeed down to 0 over time seconds. For example, time = 0.5 gives rate 2, so at
	/// 60 frames per second t reaches 1 after about 30 frames. The starting speed is saved in
	/// scrollAtCrash so that GameRestart("Death") can restore it after a one-second pause.
	/// </summary>
	IEnumerator StopScrolling(float time)
	{
		float startValue = scrollSpeed;
		scrollAtCrash = scrollSpeed;
		float rate = 1.0f/time;
		float t = 0.0f;                                 
		
		while (t < 1.0f) {
			t += Time.deltaTime * rate;
			scrollSpeed = Mathf.Lerp (startValue, 0, t);
			yield return new WaitForEndOfFrame();
		}
		
		canGenerate = false;
		paused = true;
		yield return new WaitForSeconds(1f);
		GameRestart("Death");
	}
	
	/// <summary>
	/// Resets the level. It reopens the flags, clears state in the other singletons, rebuilds the
	/// obstacle and bullet lists, hides every Obstacles-tagged object by name, respawns the player,
	/// resets the background offsets and parks all queued obstacles. The reason "Death" also
	/// restores the speed saved before the crash.
	/// </summary>
	public void GameRestart(string reason)
	{
		canGenerate = true;
		paused = false;
		CameraShake.Instance.EarthquakeNow = false;
		PlayerManager.Instance.PlayerInPortal = false;
		LevelsController.Instance.AllCollect = false;
		if (PlayerManager.Instance.BlockUp)
		{
			PlayerManager.Instance.BlockUp = false;
		}
		if (PlayerManager.Instance.BlockDown)
		{
			PlayerManager.Instance.BlockDown = false;
		}
		TurtleAI.Instance.TurtleResume();
		// InitObstaclesList reads CurrentLevel, so any level checks must finish first.
		LevelsController.Instance.CheckingCurrentLevelLimit();
		LevelsController.Instance.CheckingCurrentLevelStyle();
		TurtleAI.Instance.RestartTurtle();
		Collisions.Instance.CollisionRestart();
		InitObstaclesList();
		
		//ELEMENTS Restart
		GameObject[] obstacles_ = GameObject.FindGameObjectsWithTag("Obstacles");
		// Objects are matched by GameObject name, not tag. From Jumper down the checks form one
		// else-if chain, while Coin, Bullet, Swarm and Slow are separate ifs. Since each object
		// has one name, at most one branch applies.
		for (int ii = 0; ii < obstacles_.Length; ii++) 
		{
			if(obstacles_[ii].name == "Coin"){
				obstacles_[ii].GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.FindChild("Burger").GetComponent<Renderer>().enabled = false;
				obstacles_[ii].transform.FindChild("CoinParticle").transform.GetComponent<ParticleSystem>().Clear();
			}
			//BULLET REST
			if(obstacles_[ii].name == "Bullet"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.GetComponent<Renderer>().enabled = false;
			}
			if(obstacles_[ii].name == "Swarm"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.FindChild("Hive").GetComponent<Renderer>().enabled = false;
				
				obstacles_[ii].transform.FindChild("ExplosionParticle").GetComponent<ParticleSystem>().Clear();
				obstacles_[ii].transform.FindChild("ExplosionParticle").GetComponent<ParticleSystem>().Stop();
			}
			//SHARIKI REST
			if(obstacles_[ii].name == "Slow"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
				
				obstacles_[ii].transform.FindChild("ExplosionParticle0").GetComponent<ParticleSystem>().Clear();
				obstacles_[ii].transform.FindChild("ExplosionParticle0").GetComponent<ParticleSystem>().Stop();
				
				obstacles_[ii].transform.FindChild("ExplosionParticleShar1").GetComponent<ParticleSystem>().Stop();
				obstacles_[ii].transform.FindChild("ExplosionParticleShar2").GetComponent<ParticleSystem>().Stop();
				obstacles_[ii].transform.FindChild("ExplosionParticleShar3").GetComponent<ParticleSystem>().Stop();
				obstacles_[ii].transform.FindChild("ExplosionParticleShar4").GetComponent<ParticleSystem>().Stop();
			}
			//JUMPER REST
			if(obstacles_[ii].name == "Jumper"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
				
				obstacles_[ii].transform.FindChild("ExplosionParticle0").GetComponent<ParticleSystem>().Clear();
				obstacles_[ii].transform.FindChild("ExplosionParticle0").GetComponent<ParticleSystem>().Stop();
				
				obstacles_[ii].transform.FindChild("ExplosionParticleGrenade1").GetComponent<ParticleSystem>().Stop();
				obstacles_[ii].transform.FindChild("ExplosionParticleGrenade2").GetComponent<ParticleSystem>().Stop();
			}
			else if(obstacles_[ii].name == "VentilatorDown"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
			}
			else if(obstacles_[ii].name == "VentilatorUp"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
			}
			else if(obstacles_[ii].name == "Inverter"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
				obstacles_[ii].transform.FindChild("InverterTriggerer").transform.GetComponent<Collider>().enabled = false;
			}
			else if(obstacles_[ii].name == "Earthquake"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
			}
			else if(obstacles_[ii].name == "PortalInput"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
			}
			else if(obstacles_[ii].name == "EndLine"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
			}
			else if(obstacles_[ii].name == "PortalOutput1"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
			}
			else if(obstacles_[ii].name == "PortalOutput2"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
			}
			else if(obstacles_[ii].name == "Rockfall"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].GetComponent<Renderer>().enabled = false;
				obstacles_[ii].transform.FindChild("Stalaktit1").transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.FindChild("Stalaktit1").GetComponent<Renderer>().enabled = false;
				obstacles_[ii].transform.FindChild("Stalaktit2").transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.FindChild("Stalaktit2").GetComponent<Renderer>().enabled = false;
				obstacles_[ii].transform.FindChild("Stalaktit3").transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.FindChild("Stalaktit3").GetComponent<Renderer>().enabled = false;
				obstacles_[ii].transform.FindChild("Stalaktit4").transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.FindChild("Stalaktit4").GetComponent<Renderer>().enabled = false;
				obstacles_[ii].transform.FindChild("Stalaktit5").transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.FindChild("Stalaktit5").GetComponent<Renderer>().enabled = false;
				obstacles_[ii].transform.FindChild("RockfallTriggerer").transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.FindChild("Potolok").transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.FindChild("Potolok").GetComponent<Renderer>().enabled = false;
				// RockDown is optional, so its parts are hidden only when it exists.
				if (obstacles_[ii].transform.FindChild("RockDown"))
				{
					obstacles_[ii].transform.FindChild("RockDown").transform.GetComponent<Collider>().enabled = false;
					obstacles_[ii].transform.FindChild("RockDown").GetComponent<Renderer>().enabled = false;
					obstacles_[ii].transform.FindChild("RockDown").transform.FindChild("RockEnter").transform.GetComponent<Collider>().enabled = false;
					obstacles_[ii].transform.FindChild("RockDown").transform.FindChild("RockEnter").GetComponent<Renderer>().enabled = false;
					obstacles_[ii].transform.FindChild("RockDown").transform.FindChild("RockExit").transform.GetComponent<Collider>().enabled = false;
					obstacles_[ii].transform.FindChild("RockDown").transform.FindChild("RockExit").GetComponent<Renderer>().enabled = false;
					obstacles_[ii].transform.FindChild("RockDown").transform.FindChild("Potolok").transform.GetComponent<Collider>().enabled = false;
					obstacles_[ii].transform.FindChild("RockDown").transform.FindChild("Potolok").GetComponent<Renderer>().enabled = false;
					obstacles_[ii].transform.FindChild("RockDown").transform.FindChild("RockUkazatel").transform.GetComponent<Collider>().enabled = false;
					obstacles_[ii].transform.FindChild("RockDown").transform.FindChild("RockUkazatel").GetComponent<Renderer>().enabled = false;
				}
			}
		}
	 	
		// Puts every Slow object back at the bob baseline so its next swing starts from a known
		// height.
		GameObject[] slows_positions = GameObject.FindGameObjectsWithTag("Slow");
		for (int ii = 0; ii < slows_positions.Length; ii++) 
		{
			slows_positions[ii].transform.position = new Vector3(slows_positions[ii].transform.position.x, shariki_default_h, slows_positions[ii].transform.position.z);
		}
		
		//OBSTACLES Restart
		if(reason == "Death" || reason == "Restart")
		{
			// stupid_obstacles was just rebuilt, so this is the level's first obstacle, and the
			// list must not be empty here.
			SleepGameObject(stupid_obstacles[0].gameObject);
		}
		// Schedules the first release 2 s later; the parking loop below runs before it fires, so
		// that obstacle starts from the spawn x.
		GenerateStupidObstacles();
		// Only a death restores scrollAtCrash. Other reasons keep the current scrollSpeed.
		if(reason == "Death")
			ContinueScrolling();
		
		LevelsController.Instance.StarsCollectNow = 0;
		// Destroy takes effect at the end of the frame, so both players exist briefly.
		Destroy (GameObject.FindWithTag("Player"));
		Instantiate (PlayerPrefab);
		if (Instance.Character == GameCharacter.Prey)
			PlayerManager.Instance.Restart();
		if (Instance.Character == GameCharacter.Hunter)
			PlayerManager.Instance.Restart();
		
		Time.timeScale = 1f;
		// Runs the bullet and portal hiding again 0.1 s later, in scaled time, after timeScale was
		// set back to 1.
		Invoke ("AdditionalBulletClear", 0.1f);
		Invoke ("AdditionalPortalClear", 0.1f);
		
		//Scrolling Background
		clouds_renderer.sharedMaterial.mainTextureOffset = scrollingClouds0;
		land_renderer.sharedMaterial.mainTextureOffset = scrollingLand0;
		sun_renderer.sharedMaterial.mainTextureOffset = scrollingSun0;
		montains_renderer.sharedMaterial.mainTextureOffset = scrollingMontains0;

		// The UI is reset only when no video is playing.
		if(!VideoController.Instance.isVideoPlay)
		{
			UI.Instance.SetPauseMenu(false, false, false);
			UI.Instance.DistanceMapStart();
			UI.Instance.InterfaceOn();
			UI.Instance.EscapeBlock = false;
		}
		// InitObstaclesList may have changed weaponType, so the bullet spawn point is chosen
		// again.
		SpawnDefinition();
		// Parks every queued obstacle and removes it from activeElements before the delayed
		// release takes the first one.
		for (int ii = 0; ii < stupid_obstacles.Count; ii++) 
		{
			SleepGameObject(stupid_obstacles[ii].gameObject);
		}
		Resources.UnloadUnusedAssets();

		LoadScreen.Instance.LoadPauseBannerInvoke();
		
		if(ModesManager.Instance.gameMode == ModesManager.GameMode.AlexeeseMode){
			UI.Instance.AModeStrFunc();
			UI.Instance.AModeHintShow(false);
		}
		UI.Instance.LabelShow(false, string.Empty, string.Empty);
	}
	
	/// <summary>
	/// Repeats the bullet hiding from GameRestart and calls RestartTurtle again.
	/// </summary>
	private void AdditionalBulletClear()
	{
		TurtleAI.Instance.RestartTurtle();
		GameObject[] obstacles_ = GameObject.FindGameObjectsWithTag("Obstacles");
		for (int ii = 0; ii < obstacles_.Length; ii++) 
		{
			if(obstacles_[ii].name == "Bullet"){
				obstacles_[ii].transform.GetComponent<Collider>().enabled = false;
				obstacles_[ii].transform.GetComponent<Renderer>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Hides objects found by the PortalOutput1 and PortalOutput2 tags, which the name checks in
	/// GameRestart do not cover.
	/// </summary>
	private void AdditionalPortalClear()
	{
		GameObject[] portal_1 = GameObject.FindGameObjectsWithTag("PortalOutput1");
		for (int ii = 0; ii < portal_1.Length; ii++) 
		{
			portal_1[ii].GetComponent<Renderer>().enabled = false;
			portal_1[ii].GetComponent<Collider>().enabled = false;
		}
		GameObject[] portal_2 = GameObject.FindGameObjectsWithTag("PortalOutput2");
		for (int ii = 0; ii < portal_2.Length; ii++) 
		{
			portal_2[ii].GetComponent<Renderer>().enabled = false;
			portal_2[ii].GetComponent<Collider>().enabled = false;
		}
	}
	
	/// <summary>
	/// Cancelling first keeps at most one release pending; calling this again within 2 s restarts
	/// the delay.
	/// </summary>
	public void GenerateStupidObstacles()
	{
		if(IsInvoking("GenerateStupidObstaclesInvoke"))
		{
			CancelInvoke("GenerateStupidObstaclesInvoke");
		}
		Invoke("GenerateStupidObstaclesInvoke", 2f);
		
	}
	/// <summary>
	/// Clearing definition_h lets the next swarm set a fresh bob baseline. The distance map updates
	/// even when the queue is empty.
	/// </summary>
	private void GenerateStupidObstaclesInvoke()
	{
		definition_h = false;
		if(stupid_obstacles.Count > 0)
		{
			GameObject temp = stupid_obstacles[0];
			stupid_obstacles.Remove(temp);
			activeElements.Add(temp);
			temp.GetComponent<Obstacles>().ActivateChild();
		}
		UI.Instance.DistanceMapCalculate();
	}
	
	/// <summary>
	/// Round robin: the front bullet moves to the back of the pool and is placed at the spawn point
	/// plus bullets_offsetX, keeping its own z. The shot sound plays unless the level menu is
	/// visible, but the laser animation starts in either case. spawn must already be set by
	/// SpawnDefinition.
	/// </summary>
	public void GenerateBulletObstacles()
	{
		if(bullets_obstacles.Count > 0)
		{
			GameObject temp = bullets_obstacles[0];
			
			bullets_obstacles.Remove(temp);
			bullets_obstacles.Add(temp);
			if(activeElements.Contains(temp))
			{
				activeElements.Remove(temp);
			}
			activeElements.Add(temp);
			temp.GetComponent<Obstacles>().ActivateChild();
			temp.transform.position = new Vector3(spawn.transform.position.x + bullets_offsetX, spawn.transform.position.y, temp.transform.position.z);

			if (TurtleAI.Instance.weaponType == TurtleAI.WeaponType.Shotgun && !LevelsController.Instance.LevelMenuVisible) {
				AudioManager.Instance.GetComponent<AudioSource>().PlayOneShot(AudioManager.Instance.SoundShotgunShoot);
			}
			if (TurtleAI.Instance.weaponType == TurtleAI.WeaponType.Rocket && !LevelsController.Instance.LevelMenuVisible) {
				AudioManager.Instance.GetComponent<AudioSource>().PlayOneShot(AudioManager.Instance.SoundRocketShoot);
			}
			if (TurtleAI.Instance.weaponType == TurtleAI.WeaponType.FireShotgan && !LevelsController.Instance.LevelMenuVisible) {
				AudioManager.Instance.GetComponent<AudioSource>().PlayOneShot(AudioManager.Instance.SoundLaserShoot);
			}
			if (TurtleAI.Instance.weaponType == TurtleAI.WeaponType.FireShotgan) {
				temp.transform.FindChild("Bullet").GetComponent<Animator>().Play("LaserRay");
			}
		}
	}
	
	/// <summary>
	/// Swarm, Slow, Jumper and Bullet objects leave activeElements and go back to their spawn x and
	/// default heights, while Obstacles and Crocodile objects stay listed and active. Every other
	/// tag is deactivated but is not removed from activeElements.
	/// </summary>
	public void SleepGameObject(GameObject go)
	{
		
		switch(go.tag)
		{
			
		case "Swarm":
			activeElements.Remove(go);
			go.transform.localPosition = new Vector3(swarm_spawnX, go.transform.localPosition.y, go.transform.localPosition.z);
		  break;
		  
		case "Slow":
			activeElements.Remove(go);
			go.transform.localPosition = new Vector3(swarm_spawnX, shariki_default_h, go.transform.localPosition.z);
		  break;

		case "Jumper":
			activeElements.Remove(go);
			go.transform.localPosition = new Vector3(swarm_spawnX, monkey_default_h, go.transform.localPosition.z);
		  break;
			
		case "Bullet":
			activeElements.Remove(go);
			go.transform.localPosition = new Vector3(0, go.transform.localPosition.y, go.transform.localPosition.z);
		  break;
		}
		
		if(go.tag != "Obstacles" && 
		   go.tag != "Swarm" && 
		   go.tag != "Crocodile" &&
		   go.tag != "Bullet" && 
		   go.tag != "Slow" && 
		   go.tag != "Jumper")
			EnableDisable(go, false);
			
	}
	
	/// <summary>
	/// Stops all movement and pauses the turtle without touching the lists.
	/// </summary>
	public void Pause()
	{
		canGenerate = false;
		paused = true;
		TurtleAI.Instance.TurtlePause();
	}
	
	/// <summary>
	/// Also rebuilds the obstacle queue and bullet pool, so any obstacles still waiting in the
	/// queue are replaced by the current level's full list.
	/// </summary>
	public void Resume()
	{
		canGenerate = true;
		paused = false;
		TurtleAI.Instance.TurtleResume();
		LevelsController.Instance.CheckingCurrentLevelLimit();
		LevelsController.Instance.CheckingCurrentLevelStyle();
		InitObstaclesList();
	}
	
	/// <summary>
	/// Clears only canGenerate's block; paused must already be false, as GameRestart ensures, for
	/// scrolling to resume.
	/// </summary>
	public void ContinueScrolling()
	{
		scrollSpeed = scrollAtCrash;
		canGenerate = true;
	}
	
	/// <summary>
	/// Ratio of current speed to the speed at Start: 1 at normal speed and 0 when stopped. Float
	/// division by a zero defaultScroll gives infinity or NaN rather than an exception.
	/// </summary>
	public float SpeedMultiplier()
	{
		return scrollSpeed / defaultScroll;
	}
	
	/// <summary>
	/// Lets a particle object scroll with the level for just over 2 seconds of unpaused time, then
	/// stops moving it. It moves only if its tag is one ScrollLevel handles, such as Particle.
	/// </summary>
	public IEnumerator ScrollExplosion(ParticleSystem particle)
	{
		GameObject particleGO = particle.gameObject;
		
		activeElements.Add(particleGO);
		double waited = 0d;
		while(waited <= 2)
		{
			if (!paused)
			{
				waited += Time.deltaTime;
			}
			// yield return 0 waits one frame; paused frames add nothing to waited.
			yield return 0;
		}
		activeElements.Remove(particleGO);
	}
	
	/// <summary>
	/// Unpauses at once, then finishes after waitTime seconds of unpaused time.
	/// </summary>
	public IEnumerator StartToGenerate(float waitTime, float obstacleWaitTime)
	{
		canGenerate = true;
		paused = false;
		double waited = 0d;
		while(waited <= waitTime)
		{
			if (!paused)
			{
				waited += Time.deltaTime;
			}
			yield return 0;
		}
	}
	
	private void InitObstaclesList()
	{
		CurLevel = LevelsController.Instance.CurrentLevel;
		// Clears the queue so this method can run at every Start, Resume and restart without
		// stacking entries.
		stupid_obstacles.RemoveRange(0, stupid_obstacles.Count);
		switch (CurLevel)
		{
		case 1:
			for (int ii = 0; ii < level_1.Count; ii++){
				stupid_obstacles.Add(level_1[ii]);
			} break;
		case 2:
			for (int ii = 0; ii < level_2.Count; ii++){
				stupid_obstacles.Add(level_2[ii]);
			} break;
		case 3:
			for (int ii = 0; ii < level_3.Count; ii++){
				stupid_obstacles.Add(level_3[ii]);
			} break;
		case 4:
			for (int ii = 0; ii < level_4.Count; ii++){
				stupid_obstacles.Add(level_4[ii]);
			} break;
		case 5:
			for (int ii = 0; ii < level_5.Count; ii++){
				stupid_obstacles.Add(level_5[ii]);
			} break;
		case 6:
			for (int ii = 0; ii < level_6.Count; ii++){
				stupid_obstacles.Add(level_6[ii]);
			} break;
		case 7:
			for (int ii = 0; ii < level_7.Count; ii++){
				stupid_obstacles.Add(level_7[ii]);
			} break;
		case 8:
			for (int ii = 0; ii < level_8.Count; ii++){
				stupid_obstacles.Add(level_8[ii]);
			} break;
		case 9:
			for (int ii = 0; ii < level_9.Count; ii++){
				stupid_obstacles.Add(level_9[ii]);
			} break;
		case 10:
			for (int ii = 0; ii < level_10.Count; ii++){
				stupid_obstacles.Add(level_10[ii]);
			} break;
		case 11:
			for (int ii = 0; ii < level_11.Count; ii++){
				stupid_obstacles.Add(level_11[ii]);
			} break;
		case 12:
			for (int ii = 0; ii < level_12.Count; ii++){
				stupid_obstacles.Add(level_12[ii]);
			} break;
		case 13:
			for (int ii = 0; ii < level_13.Count; ii++){
				stupid_obstacles.Add(level_13[ii]);
			} break;
		case 14:
			for (int ii = 0; ii < level_14.Count; ii++){
				stupid_obstacles.Add(level_14[ii]);
			} break;
		case 15:
			for (int ii = 0; ii < level_15.Count; ii++){
				stupid_obstacles.Add(level_15[ii]);
			} break;
		case 16:
			for (int ii = 0; ii < level_16.Count; ii++){
				stupid_obstacles.Add(level_16[ii]);
			} break;
		case 17:
			for (int ii = 0; ii < level_17.Count; ii++){
				stupid_obstacles.Add(level_17[ii]);
			} break;
		case 18:
			for (int ii = 0; ii < level_18.Count; ii++){
				stupid_obstacles.Add(level_18[ii]);
			} break;
		case 19:
			for (int ii = 0; ii < level_19.Count; ii++){
				stupid_obstacles.Add(level_19[ii]);
			} break;
		case 20:
			for (int ii = 0; ii < level_20.Count; ii++){
				stupid_obstacles.Add(level_20[ii]);
			} break;
		default:
			for (int ii = 0; ii < stupid_obstacles_default.Count; ii++){
				stupid_obstacles.Add(stupid_obstacles_default[ii]);
			} break;
		}
		
		bullets_obstacles.RemoveRange(0, bullets_obstacles.Count);
		//Weapon Type definition
		switch (CurLevel)
		{
		// Levels 1 to 5 use the shotgun, 6 to 10 rockets and 11 to 15 FireShotgan; any other
		// level, including 16 to 20, falls back to the shotgun.
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			TurtleAI.Instance.weaponType = TurtleAI.WeaponType.Shotgun;
			break;
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
			TurtleAI.Instance.weaponType = TurtleAI.WeaponType.Rocket;
			break;
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
			TurtleAI.Instance.weaponType = TurtleAI.WeaponType.FireShotgan;
			break;
		default:
			TurtleAI.Instance.weaponType = TurtleAI.WeaponType.Shotgun;
			break;
		}
		//List of Bullets
		if (TurtleAI.Instance.weaponType == TurtleAI.WeaponType.Shotgun)
		{
			// Each weapon fills the pool from its own source list and sets the matching bullet
			// speed; for example, level 7 gives rockets at 0.49.
			for (int ii = 0; ii < classic_bullets.Count; ii++){
				bullets_obstacles.Add(classic_bullets[ii]);
			}
			speed_mn_bullet = speed_mn_bullet_classic;
		}
		if (TurtleAI.Instance.weaponType == TurtleAI.WeaponType.FireShotgan)
		{
			for (int ii = 0; ii < fire_bullets.Count; ii++){
				bullets_obstacles.Add(fire_bullets[ii]);
			}
			speed_mn_bullet = speed_mn_bullet_fire_bullet;
		}
		if (TurtleAI.Instance.weaponType == TurtleAI.WeaponType.Rocket)
		{
			for (int ii = 0; ii < rockets.Count; ii++){
				bullets_obstacles.Add(rockets[ii]);
			}
			speed_mn_bullet = speed_mn_bullet_rocket;
		}
		// Rotates each source list by one: Remove drops the first match, which is still index 0.
		// The next rebuild therefore starts its pool from a different bullet.
		classic_bullets.Add(classic_bullets[0]);
		classic_bullets.Remove(classic_bullets[0]);
		fire_bullets.Add(fire_bullets[0]);
		fire_bullets.Remove(fire_bullets[0]);
		rockets.Add(rockets[0]);
		rockets.Remove(rockets[0]);
	}
}

/*
 * Runs one level. Awake removes UnityCallSDK.enemiesnum enemies and gathers every AI so their Died
 * events can be counted. Start equips the weapon chosen in Prefs, and Update ends the level once,
 * through GameOver or LevelComplete after a two-second delay, while refreshing the HUD. Button
 * handlers for pause, resume, menu, next, restart and relive reset Time.timeScale, show panels and
 * reload scenes. Many steps query UnityCallSDK with a code and branch on the first comma-separated
 * field of the reply, or call methods on the Android activity by name. The static enemiesnum
 * survives scene reloads: Relive adds the kills to it, so the reloaded level starts with that many
 * enemies removed and a smaller target.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using ChartboostSDK;

public class GameController : MonoBehaviour
{	
	#region Variables

	[Header("Canvas Gameobjects")]
	public GameObject HUD;					// The HUD gameobject
    public GameObject gameOver;             // The gameover screen
    public GameObject gameWin;              // The level complete screen
    public GameObject loading;              // The loading screen
    public GameObject pausePanel;           // The pause screen
	public GameObject luckPackage;			// 转盘入口
	public GameObject doubleCash;			// 双倍钞票入口

	[Header("Text Objects")]
	public Text gameOverText;				// The gameover text object
	public Text healthText;					// The player health text object
	public Text enemiesText;				// The enemies text object
	public Text ammo_bulletsText;           // The combined ammo and bullets text object
	public Text winCash;					// The win reward text object
    public Text totalCash;					// The total cash text object
    public FPSPlayer FPSPlayerComponent;	// Access the FPSPlayer script

	/// <summary>
	/// Backing field for Instance, filled on first access and reused afterwards.
	/// </summary>
	private static GameController myInstance;
    public int winReward;
	/// <summary>
	/// Set by whichever end condition in Update fires first, so only one ending is scheduled per
	/// scene load.
	/// </summary>
	private bool isGameover;				// Has the game ended?

	/// <summary>
	/// Update reads both each frame to detect running out of ammunition and to colour the ammo
	/// text.
	/// </summary>
	public static int bulletsLeft;			// The amount of bullets left in the magazine for current weapon
	public static int ammoLeft;				// The amount of ammo in storage that can be loaded in for current weapon

	/// <summary>
	/// Every AI in the scene, gathered in Awake; the same array is used both to subscribe to Died
	/// and to unsubscribe from it.
	/// </summary>
	private AI[] npcAIs;					// List of all NPC AI
	private int totalEnemies;				// Total amount of enemy NPCs
	private int deadEnemies;				// Total amount of enemy NPCs killed

    private WeaponsInfo weaponsInfo;

    public GameObject enemies;				// Parent of the enemy NPCs

	#endregion

	#region Properties

	/// <summary>
	/// Lazily finds the first GameController in the loaded scene and returns null when none exists.
	/// </summary>
	public static GameController Instance
	{
		get
		{
			if (myInstance == null)
				myInstance = FindObjectOfType(typeof(GameController)) as GameController;

			return myInstance;
		}
	}

    #endregion

    #region Main

    void Awake()
	{
        // Asks the Chartboost SDK to cache an interstitial at the default location before the
        // level starts.
        Chartboost.cacheInterstitial(CBLocation.Default);

        // The cast gives null if the asset is missing or of another type, and SetupWeapon reads
        // this field in Start.
        weaponsInfo = Resources.Load ("Data/Weapons/WeaponsInfo") as WeaponsInfo;
		gameOver.SetActive (false);

		isGameover = false;

        // Unity defers Destroy to the end of the frame, so the children stay in place and
        // GetChild(i) still addresses the i-th original child. For example, enemiesnum 3 destroys
        // children 0, 1 and 2. enemiesnum must not exceed the child count of enemies.
        if (UnityCallSDK.enemiesnum != 0)
		{			
			for(int i = 0; i < UnityCallSDK.enemiesnum; i ++ )
			{
				Destroy(enemies.transform.GetChild(i).gameObject);
			}
		}

        // Runs after the Destroy calls but in the same frame, so the destroyed enemies are still
        // found here; Start subtracts enemiesnum to compensate.
        npcAIs = GameObject.FindObjectsOfType<AI>();
    }


    /// <summary>
    /// Awake runs before OnEnable, so npcAIs is already filled when the handlers are attached.
    /// </summary>
    private void OnEnable()
    {
        SubscribeNPCDeath();
    }
    private void OnDisable()
    {
        UnsubscribeNPCDeath();
    }
    



    #region Death
    private void SubscribeNPCDeath()
    {
        foreach (AI ai in npcAIs)
        {
            ai.Died += OnNPCDied;
        }
    }
    private void UnsubscribeNPCDeath()
    {
        foreach (AI ai in npcAIs)
        {
           ai.Died -= OnNPCDied;
        }
    }
    /// <summary>
    /// Each raise of Died adds one kill, which Update compares against totalEnemies.
    /// </summary>
    void OnNPCDied(object sender, System.EventArgs e)
    {
        deadEnemies++;
    }

    #endregion


    /// <summary>
    /// For each of four codes, a reply whose first field is "1" or "3" triggers the matching
    /// U3dCallSDK call. For example, "3,x" splits to "3" and fires the call, while "0" or "2" does
    /// nothing.
    /// </summary>
    void Start()
	{
		//显示入口
		string m0 = UnityCallSDK.U3dCallSDKReturnString ("104", new string[]{ "104"});
		string[] m0s = m0.Split(new char[]{ ','});
		if(m0s[0] =="1"||m0s[0] =="3")
		{
            UnityCallSDK.U3dCallSDK("104", new string[]{ "104"});
		}
		string m1 = UnityCallSDK.U3dCallSDKReturnString ("126", new string[]{ "126"});
		string[] m1s = m1.Split(new char[]{ ','});
		if(m1s[0] =="1"||m1s[0] =="3")
		{
            UnityCallSDK.U3dCallSDK("126", new string[]{ "126"});
		}
		string m2 = UnityCallSDK.U3dCallSDKReturnString ("128", new string[]{ "128"});
		string[] m2s = m2.Split(new char[]{ ','});
		if(m2s[0] =="1"||m2s[0] =="3")
		{
            UnityCallSDK.U3dCallSDK("128", new string[]{ "128"});
		}
		string m3 = UnityCallSDK.U3dCallSDKReturnString ("129", new string[]{ "129"});
		string[] m3s = m3.Split(new char[]{ ','});
		if(m3s[0] =="1"||m3s[0] =="3")
		{
            UnityCallSDK.U3dCallSDK("129", new string[]{ "129"});
		}


        MusicController.Music.lowVolume();

		// Weapon stats are written before the weapon is selected, so the selection coroutine works
		// with the configured magazine and ammo.
		SetupWeapon ();
		SelectWeapon ();


		// Example: 10 AI found with enemiesnum 3 gives a target of 7 kills. If every enemy was
		// removed the target is 0, and Update completes the level straight away.
		totalEnemies = npcAIs.Length - UnityCallSDK.enemiesnum;
    }

	
	/// <summary>
	/// The three end checks run in order, and whichever sets isGameover first wins. If the player
	/// drops below 1 HP in the same frame the last enemy dies, the game-over path runs.
	/// </summary>
	void Update()
	{

        FPSPlayerComponent.FPSWalkerComponent.sprintActive = FPSPlayerComponent.InputComponent.sprintHold;
		// Any value below 1 counts as dead, e.g. 0.6, which the health text shows as 0.
		if(FPSPlayerComponent.HitPoints<1.0f && !isGameover)
		{
			isGameover = true;
			gameOverText.text = "您已死亡";
			// Invoke uses scaled time, so while paused with timeScale 0 the pending ending waits.
			Invoke("GameOver",2.0f);
		}

		if(bulletsLeft <= 0 && ammoLeft <= 0 && !isGameover)
		{
			isGameover = true;
			gameOverText.text = "弹药耗尽";
			Invoke("GameOver",2.0f);
		}

		if(deadEnemies >= totalEnemies && !isGameover)
		{
			isGameover = true;
			Invoke("LevelComplete",2.0f);
		}

		healthText.text = ((int)FPSPlayerComponent.HitPoints).ToString();
		// Example: 12 bullets and 30 ammo display as "12 \ 30"; the doubled backslash in the
		// literal is one character.
		string bullets_ammo = bulletsLeft.ToString() + " \\ " + ammoLeft.ToString();
		ammo_bulletsText.text = bullets_ammo;
		string enemies = deadEnemies.ToString() + " \\ " + totalEnemies.ToString();
		enemiesText.text = enemies;

		// Ammo at 10 or below is red, 11 to 20 yellow and above 20 white; e.g. 15 shows yellow.
		if(ammoLeft <= 10)
		{
			ammo_bulletsText.color = Color.red;
		}
		else if(ammoLeft <=20)
		{
			ammo_bulletsText.color = Color.yellow;
		}
		else
		{
			ammo_bulletsText.color = Color.white;
		}

		if(FPSPlayerComponent.HitPoints <= 20)
		{
			healthText.color = Color.red;
		}
	}
	#endregion

	#region Methods

	#region General


	///<summary>
	/// Used as a delegate, causes the GameOver panel to be active.
	///</summary>
	void GameOver()
	{
		//隐藏banner
		AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The activity is reached through UnityPlayer.currentActivity and the method is called by
		// name, so this works only on an Android player whose activity defines bannerAD.
		AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
		jo1.Call<string>("bannerAD",new object[]{0});

        Debug.Log("miroro-------------GameOver()");

		// Reached only through the delayed Invoke from Update, which has already set isGameover.
		gameOver.SetActive (true);
        HUD.SetActive(false);
    }

	///<summary>
	/// Used as a delegate, causes the level complete panel to be active.
	///</summary>
	void LevelComplete()
	{
		//显示插屏
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call<string>("chapingAD",new object[]{0});

        Debug.Log("miroro-------------LevelComplete()");

        // The key matches LevelButton's "complete"+num check. For example, selectedLvlIdx 2 writes
        // "complete3" and unlocks the button whose num is 3.
        int lvlIdx = LevelSelection.selectedLvlIdx + 1;
		
		// The flag is written only once; completing the level again leaves it at 1.
		if(PlayerPrefs.GetInt("complete" + lvlIdx, 0) == 0)
		{
			PlayerPrefs.SetInt("complete" + lvlIdx, 1);
		}

			
		winCash.text = "钞票 奖励 \t\t\t\t\t" + winReward.ToString();
		// The reward is added to the saved total before the total text is refreshed from it.
		Prefs.Instance.CurrentCash += winReward;
		totalCash.text = Prefs.Instance.CurrentCash.ToString();
		gameWin.SetActive (true);
        HUD.SetActive(false);

        //转盘
        string m0 = UnityCallSDK.U3dCallSDKReturnString("54", new string[]{ "54"});
		// The wheel entry shows when code "54" replies "1" or "3", or otherwise when code "4"
		// replies "1", "2" or "3". Each test in the else branch queries the SDK again, and with no
		// match luckPackage keeps its scene state.
		string[] m0s = m0.Split(new char[]{','});
		if(m0s[0]=="1"||m0s[0]=="3")
		{
			luckPackage.SetActive(true);
		}
		else if( UnityCallSDK.U3dCallSDKReturnString ("4", new string[]{ "4"}).Split(new char[]{ ','})[0] =="1"|| 
			UnityCallSDK.U3dCallSDKReturnString ("4", new string[]{ "4"}).Split(new char[]{ ','})[0] =="2"|| 
			UnityCallSDK.U3dCallSDKReturnString ("4", new string[]{ "4"}).Split(new char[]{ ','})[0] =="3")
		{
			luckPackage.SetActive(true);
		}

        //双倍钞票
        string m1 = UnityCallSDK.U3dCallSDKReturnString("56", new string[] { "56" });
        string[] m1s = m1.Split(new char[] { ',' });
        // Code "56" replying "1" or "3" shows doubleCash; otherwise code "6" replying "1" or "3"
        // shows it.
        if (m1s[0] == "1" || m1s[0] == "3")
        {
            doubleCash.SetActive(true);
        }
        else if (UnityCallSDK.U3dCallSDKReturnString("6", new string[] { "6" }).Split(new char[] { ',' })[0] == "1" ||
            UnityCallSDK.U3dCallSDKReturnString("6", new string[] { "6" }).Split(new char[] { ',' })[0] == "3")
        {
            doubleCash.SetActive(true);
        }

        // Runs after both branches. If "56" replied "2" and "6" replied "1", doubleCash is shown
        // above and hidden here.
        if (m1s[0] == "2")
        {
            doubleCash.SetActive(false);
        }
        // Cleared so the next level load removes no enemies.
        UnityCallSDK.enemiesnum = 0;
	}

    /// <summary>
    /// Only writes a log line.
    /// </summary>
    void showAd()
    {
        Debug.Log("miroro-------------showAd()");
    }

    /// <summary>
    /// Causes the application to Quit.
    /// </summary>
    public void Quit()
	{
        SoundController.Sound.Click();
        // Application.Quit has no effect in the Editor.
        Application.Quit ();
	}

	/// <summary>
	/// Returns to the MainMenu scene.
	/// </summary>
	public void Menu()
	{
		//显示插屏
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call<string>("chapingAD",new object[]{0});

        Debug.Log("miroro-------------()");

        SoundController.Sound.Click();
		MainMenuNew.isNextPressed = false;
		// Time.timeScale is global and survives scene loads, so a level left from the pause panel
		// would otherwise start frozen.
		Time.timeScale = 1;

        // Cleared so a level reached from the menu starts with all enemies.
        UnityCallSDK.enemiesnum = 0;
        SceneManager.LoadScene (0);
    }

	public void Next()
	{
        Debug.Log("miroro-------------Next()");

        SoundController.Sound.Click();
        // Next sets this flag to true, while Menu, Restart and Relive set it to false before
        // loading.
        MainMenuNew.isNextPressed = true;
        Time.timeScale = 1;
        UnityCallSDK.enemiesnum = 0;
		UnityCallSDK.U3dCallSDK("108", new string[]{ "108"});

        UnityCallSDK.U3dCallSDK("126", new string[] { "126" });

        SceneManager.LoadScene (0);

    }

	

	/// <summary>
	/// Restarts the current scene.
	/// </summary>
	public void Restart()
	{
		//显示插屏
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call<string>("chapingAD",new object[]{0});

        Debug.Log("miroro----GameController-----Restart-");

        // Restart leaves enemiesnum unchanged, so enemies removed by an earlier Relive stay
        // removed after the reload.
        SoundController.Sound.Click();
		MainMenuNew.isNextPressed = false;
		Time.timeScale = 1;

        loading.SetActive(true);

        // A reply of "1" or "3" for code "113" hands startScene to CallU3d2Sdk as the callback;
        // any other reply reloads the scene after one second.
        string[] result = UnityCallSDK.U3dCallSDKReturnString("113", new string[] { "113" }).Split(new char[] { ',' });
        if (result[0] == "1" || result[0] == "3")
        {
            UnityCallSDK.Instance.CallU3d2Sdk(startScene, "113");  
        }
        else
        {
            // Invoke looks the method up by its name, so this string has to match startScene.
            Invoke("startScene", 1.0f);
        }

    }

    /// <summary>
    /// 显示复活广告
    /// </summary>
    public void ShowRelive()
    {
        Debug.Log("miroro----GameController-----ShowRelive-");
		
		AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
		// Relive is called right after the activity call, so a reload is already pending when the
		// checks below run.
		jo1.Call<string>("buy",new object[]{0});
		Relive();

//		显示激励播放
		string m0 = UnityCallSDK.U3dCallSDKReturnString ("51", new string[]{ "51"});
		string[] m0s = m0.Split(new char[]{ ','});
		// Code "51" replying "1" or "3" shows the Relive child of the game-over panel. A reply of
		// "0" or "2" falls through to the check on code "1", and any other reply does neither.
		if(m0s[0] =="1"||m0s[0] =="3")
		{
			gameOver.transform.Find ("Relive").gameObject.SetActive(true);
		}

		string m1 = UnityCallSDK.U3dCallSDKReturnString ("51", new string[]{ "51"});
		string[] m1s = m1.Split(new char[]{ ','});
		if (m1s[0]=="0"||m1s[0]=="2") {
			string m2 = UnityCallSDK.U3dCallSDKReturnString ("1", new string[]{ "1"});
			string[] m2s = m2.Split(new char[]{ ','});
			// Code "1" replying "1", "2" or "3" shows the Relive child; any other reply calls
			// Relive.
			if (m2s[0]=="1"||
				m2s[0]=="2"||
				m2s[0]=="3"){
				//			复活计费点显示，耗尽显示教费
				gameOver.transform.Find ("Relive").gameObject.SetActive(true);
			}
			else{
				Relive();
			}
		}
    }

	/// <summary>
	/// 请求复活
	/// </summary>
	public void Relive()
	{
        Debug.Log("miroro----GameController-----Relive-");
        //		复活刷怪栓怪的数量问题
        UnityCallSDK.enemiesnum += deadEnemies;
        MainMenuNew.isNextPressed = false;
		// Set before the Invoke below, since Invoke runs on scaled time and would not fire with
		// timeScale 0.
		Time.timeScale = 1;

        loading.SetActive(true);

        Invoke("startScene", 1.0f);
    }

	/// <summary>
	/// Pauses the game.
	/// </summary>
	public void pauseGame()
	{
        Debug.Log("miroro----GameController-----pauseGame-");

        //显示插屏
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call<string>("chapingAD",new object[]{0});

		SoundController.Sound.Click ();
		// Freezes scaled time, which also holds back any pending GameOver or LevelComplete Invoke.
		Time.timeScale = 0;
		pausePanel.SetActive (true);
		HUD.SetActive (false);

		//购买道具
		string m0 = UnityCallSDK.U3dCallSDKReturnString ("105", new string[]{ "105"});
		string[] m0s = m0.Split(new char[]{ ','});
		if(m0s[0] =="1"||m0s[0] =="3")
		{
			// Sends a label string rather than the code as the argument.
			UnityCallSDK.U3dCallSDK ("105", new string[]{"购买道具"});
		}
    }

	/// <summary>
	/// Resumes the game.
	/// </summary>
	public void resumeGame()
	{
        Debug.Log("miroro-----GameController-------resumeGame--");

        //显示banner
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
		jo1.Call<string>("bannerAD",new object[]{0});

		SoundController.Sound.Click ();
		Time.timeScale = 1;
		pausePanel.SetActive (false);
		HUD.SetActive (true);
	}

	private void SetupWeapon()
	{
        //显示banner
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
		jo1.Call<string>("bannerAD",new object[]{0});

        Debug.Log("miroro----GameController-----SetupWeapon-");

		// SelectedWeapon indexes the weapons array directly and must lie within its bounds.
		Weapon weapon = weaponsInfo.weapons [Prefs.Instance.SelectedWeapon];



		// When no weapon object has this name, behaviour is null and the weapon keeps its scene
		// values.
		WeaponBehavior behaviour = GetWeaponBehavior(weapon.name);
		if(behaviour != null)
		{			
            // Gives a full magazine: bullets left, clip size and reload amount all take
            // magazineSize.
            behaviour.BulletsLeft = weapon.magazineSize;
			behaviour.bulletsPerClip = weapon.magazineSize;
            behaviour.bulletsToReload = weapon.magazineSize;            
            behaviour.Ammo = weapon.ammo;
			// Any fractional part of damage is dropped by the cast.
			behaviour.damage = (int)weapon.damage;
			behaviour.shotSpread = weapon.inaccuracy;
		}		
	}

	private WeaponBehavior GetWeaponBehavior(string name)
	{
		// Scans weaponOrder in order, skipping empty slots, and returns the first object whose
		// name equals name, or null when none does.
		for(int i=0; i<FPSPlayerComponent.PlayerWeaponsComponent.weaponOrder.Length; i++)
		{
			GameObject obj = FPSPlayerComponent.PlayerWeaponsComponent.weaponOrder [i];

			if(obj != null)
			{
				if(obj.name == name)
				{
					return obj.GetComponent<WeaponBehavior>();
				}
			}
		}

		return null;
	}

	private void SelectWeapon()
	{
        Debug.Log("miroro-----GameController-------SelectWeapon--");

        //显示banner
        AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
		jo1.Call<string>("bannerAD",new object[]{0});

		Weapon weapon = weaponsInfo.weapons [Prefs.Instance.SelectedWeapon];
		WeaponBehavior behaviour = GetWeaponBehavior (weapon.name);

		if (behaviour != null) {			
			// The coroutine runs on this controller, so it stops if this object is disabled or
			// destroyed.
			StartCoroutine (FPSPlayerComponent.PlayerWeaponsComponent.SelectWeapon (behaviour.weaponNumber, false,false));
		}
	}

    public void startScene()
    {
        Debug.Log("miroro-----GameController-------startScene--");
        // Reloads by name; static fields such as enemiesnum, bulletsLeft and ammoLeft keep their
        // values across the reload.
        SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}

	private void ShowVideoAd()
	{
        // Only writes a log line.
        Debug.Log("miroro-----GameController-------ShowVideoAd--");
	}
	#endregion
	#endregion
}

/// <summary>
/// Keeps the player's coins, level and experience in PlayerPrefs and mirrors them on text meshes
/// and an experience bar. Awake marks the object to survive scene loads, seeds first-run defaults,
/// loads the stored values and sizes the bar. AddCoins and AddExperience change the totals, save
/// them at once and refresh the text through UpdateUserInfo. Each frame, Update then moves the
/// shown value fluxCoins toward coins and plays the first audioInfo clip while it climbs, so a gain
/// can tick up instead of jumping.
/// </summary>
[System.Serializable]
public class UserData : UnityEngine.MonoBehaviour {
	public UnityEngine.TextMesh coinText;
	public UnityEngine.TextMesh levelText;
	public UnityEngine.TextMesh expText;
	public UnityEngine.SpriteRenderer expBar;
	public AudioInfo[] audioInfo;
	[UnityEngine.HideInInspector]
	public float coins;
	[UnityEngine.HideInInspector]
	public float max_coins;
	/// <summary>
	/// Displayed coin amount, which lags behind coins while Update animates it; Update never leaves
	/// it above coins.
	/// </summary>
	[UnityEngine.HideInInspector]
	public float fluxCoins;
	[UnityEngine.HideInInspector]
	public int level;
	[UnityEngine.HideInInspector]
	public float experience;
	[UnityEngine.HideInInspector]
	public float lastLevelExperience;
	[UnityEngine.HideInInspector]
	public float experienceToLevel;
	/// <summary>
	/// Units per second that Update adds to fluxCoins, set by AddCoins.
	/// </summary>
	[UnityEngine.HideInInspector]
	public int incrementMuliplier;
	[UnityEngine.HideInInspector]
	public bool leveIncreased;
	[UnityEngine.HideInInspector]
	public int launchNo;
	[UnityEngine.HideInInspector]
	public int haveRated;
	[UnityEngine.HideInInspector]
	public int showPlayhere;
	[UnityEngine.HideInInspector]
	public int showTutorial;
	
	public virtual void Awake () {
		UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
		// A missing Coins key marks a first run, so every stored value gets its starting default;
		// the other keys are not checked one by one.
		if(!UnityEngine.PlayerPrefs.HasKey("Coins"))
		{
			UnityEngine.PlayerPrefs.SetFloat("Coins", 1000);
			UnityEngine.PlayerPrefs.SetFloat("MAX_COINS", 1000);
			UnityEngine.PlayerPrefs.SetInt("Level", 1);
			UnityEngine.PlayerPrefs.SetFloat("Experience", 0);
			UnityEngine.PlayerPrefs.SetFloat("LastLevelExperience", 0);
			UnityEngine.PlayerPrefs.SetFloat("ExperienceToLevel", 1000);
			UnityEngine.PlayerPrefs.SetInt("LaunchNo", 0);
			UnityEngine.PlayerPrefs.SetInt("ShowPlayhere", 0);
			UnityEngine.PlayerPrefs.SetInt("ShowTutorial", 0);
			UnityEngine.PlayerPrefs.SetInt("HaveRated", 0);
		}
		// Saves the current local time as DateTime.ToBinary text, only when the key is absent.
		if (!UnityEngine.PlayerPrefs.HasKey("LastCollectCoinTm"))
			UnityEngine.PlayerPrefs.SetString("LastCollectCoinTm", System.DateTime.Now.ToBinary().ToString());
			
		//Sync stored prefs
		coins = UnityEngine.PlayerPrefs.GetFloat("Coins");
		max_coins = UnityEngine.PlayerPrefs.GetFloat("MAX_COINS");
		level = UnityEngine.PlayerPrefs.GetInt("Level");
		experience = UnityEngine.PlayerPrefs.GetFloat("Experience");
		lastLevelExperience = UnityEngine.PlayerPrefs.GetFloat("LastLevelExperience");
		experienceToLevel = UnityEngine.PlayerPrefs.GetFloat("ExperienceToLevel");
		launchNo = UnityEngine.PlayerPrefs.GetInt("LaunchNo");
		haveRated = UnityEngine.PlayerPrefs.GetInt("HaveRated");
		
		fluxCoins = coins;
		// Bar width is progress through the current level times 148.5: experience 1500, last 1000
		// and next 2000 give 0.5 * 148.5 = 74.25.
		float expGoal = experience - lastLevelExperience;
        float expEnd = experienceToLevel - lastLevelExperience;
        float latestExpBarSize = (expGoal / expEnd) * 148.5f;
        UnityEngine.Vector3 tempExpBarScale = expBar.transform.localScale;
        tempExpBarScale.x = latestExpBarSize;
        expBar.transform.localScale = tempExpBarScale;
        showPlayhere = UnityEngine.PlayerPrefs.GetInt("ShowPlayhere");
        showTutorial = UnityEngine.PlayerPrefs.GetInt("ShowTutorial");
		UpdateUserInfo();
	}
	
	public virtual void Update () {
		if (fluxCoins < coins) {
			// MoveTowards steps at most incrementMuliplier * deltaTime and never overshoots coins;
			// a rate of 50 over a 0.02 s frame adds 1 coin.
			fluxCoins = UnityEngine.Mathf.MoveTowards(fluxCoins, coins, incrementMuliplier * UnityEngine.Time.deltaTime);
			coinText.text = fluxCoins.ToString("n2");
			// The clip is swapped in only when a different one is loaded, and an empty audioInfo
			// skips the swap.
			if(!audio.isPlaying)
			{
				if(audioInfo.Length >0 && audio.clip != audioInfo[0].audioClip)
				{
					audio.clip = audioInfo[0].audioClip;
					audio.volume = audioInfo[0].audioVolume;
				}
				audio.Play();
			}
		}
		// If coins fell below the shown value, the display snaps down instead of counting.
		if(fluxCoins > coins)
			fluxCoins = coins;
			
		// Clearing loop once caught up lets a looping clip end after its current pass.
		if(fluxCoins == coins && audio.loop)
			audio.loop = false;
	}
	
	public virtual void AddCoins(float amount, bool increment, int speed) {
		coins += amount;
		// Speed 5 gives a rate of 50 coins per second in Update.
		incrementMuliplier = speed * 10;
		UnityEngine.PlayerPrefs.SetFloat("Coins", coins);

		// max_coins holds the highest total reached and is saved only when raised.
		if (coins > max_coins) {
			max_coins = coins;
			UnityEngine.PlayerPrefs.SetFloat("MAX_COINS", coins);
		}

		// Without increment the display jumps straight to the new total, so Update has nothing to
		// animate.
		if (!increment)
			fluxCoins = coins;

		UpdateUserInfo();
	}
	
	public virtual void AddExperience(float amount) {
		experience += amount;
		UnityEngine.PlayerPrefs.SetFloat("Experience", experience);
		// At most one level is gained per call, and each threshold doubles: adding 1100 to 0
		// against 1000 gives level 2, last 1000 and next 2000.
		if (experience >= experienceToLevel) {
			level += 1;
			leveIncreased = true;
			lastLevelExperience = experienceToLevel;
			experienceToLevel *= 2;
			UnityEngine.PlayerPrefs.SetInt("Level", level);
			UnityEngine.PlayerPrefs.SetFloat("LastLevelExperience", lastLevelExperience);
			UnityEngine.PlayerPrefs.SetFloat("ExperienceToLevel", experienceToLevel);
		}
		UpdateUserInfo();
		// The bar is resized after any level change, so progress is measured within the new range:
		// 1100 in 1000–2000 gives 0.1 * 148.5 = 14.85.
		float expGoal = experience - lastLevelExperience;
        float expEnd = experienceToLevel - lastLevelExperience;
        float latestExpBarSize = (expGoal / expEnd) * 148.5f;
        UnityEngine.Vector3 tempExpBarScale = expBar.transform.localScale;
        tempExpBarScale.x = latestExpBarSize;
        expBar.transform.localScale = tempExpBarScale;
	}
	
	public virtual void UpdateUserInfo() {
		// Shows fluxCoins rather than coins so the text follows the animated value; experience
		// reads as current / threshold with no decimals.
		coinText.text = fluxCoins.ToString("n2");
        levelText.text = level.ToString();
        expText.text = experience.ToString("n0") + " / " + experienceToLevel.ToString("n0");
	}
}

/*
 * Runs a five-reel, three-row slot machine: it builds reel strips of random icon sprites, scrolls
 * them down in Update, and pays out when the last reel stops. A tap or click raycasts the button
 * sprites and calls the method named by the button's enum. Spin takes the bet, rebuilds the strips
 * so the icons already on screen become each strip's bottom three, and scores every active payline
 * before the reels move. StopReel on reel 4 adds up the line wins, queues free spins and can start
 * a pick-style bonus round, which BonusFade, ClickBonus and EndBonusGame run while inBonusGame is
 * set. faceIcons holds the 15 visible icon IDs that scoring, line drawing and animation all index,
 * and OnGUI draws the line labels, the pay table and the result banners.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
[System.Serializable]
public class VegasSlots : MonoBehaviour
{
	/// <summary>
	/// Emission is switched on while win effects run and userData.fluxCoins still differs from
	/// userData.coins, and off again once they match.
	/// </summary>
	public ParticleSystem coinShower;
	public AudioSource specialAudio;
	public GameObject scatterObject;
	public TextMesh scatterTopicObject;
	public TextMesh scatterCountObject;
	public GameObject tutorialObject;
	public Texture2D payTableImage;

	/// <summary>
	/// Chooses whether CalculatePayout counts a match from reel 0 rightward or from reel 4
	/// leftward, and which slots StopReel marks for animation.
	/// </summary>
	public PayoutOrder payoutOrder;
	/// <summary>
	/// UpdateAmountOfReels rebuilds this as exactly five entries on every GenerateNewReels call.
	/// Much of the class indexes reels 0 to 4 directly.
	/// </summary>
	[HideInInspector]
	public ReelInfo[] reelInfo;

	/// <summary>
	/// Strip length of reel 0. Reel r holds iconsPerReel + r * iconsPerReelDifference slots; 20 and
	/// 3 give 20, 23, 26, 29 and 32. Update rebuilds the reels whenever this differs from
	/// prevIconCount.
	/// </summary>
	[Range(3,100)]
	public int iconsPerReel;
	[Range(3,20)]
	public int iconsPerReelDifference;
	/// <summary>
	/// Uniform x/y scale of each slot sprite. Slot size, column spacing and reel targets are all
	/// measured from the scaled sprite bounds.
	/// </summary>
	[Range(0,5)]
	public float iconSize;
	/// <summary>
	/// Top scroll speed in world units per second. Update eases curSpinSpeed toward it from zero on
	/// each spin, so the reels speed up at the start.
	/// </summary>
	[Range(50,200)]
	public float spinSpeed;
	/// <summary>
	/// Reels scroll this many units past their target. After stopping, Update eases them back up at
	/// reboundSpeed, which gives the bounce.
	/// </summary>
	[Range(0,5)]
	public int reboundAmount;
	[Range(0,50)]
	public int reboundSpeed;
	[Range(0,20)]
	public int scatterSize;
	/// <summary>
	/// An index into betAmounts, not an amount of money. IncreaseBet wraps from this index back to
	/// 0, and MaxBet jumps to it.
	/// </summary>
	[Range(3,25)]
	public int maxBet;
	/// <summary>
	/// Stake per line. currentBet indexes it, and the total bet is lineCount times the entry. For
	/// example, 20 lines at index 3 cost 20 * 1.00 = 20.
	/// </summary>
	public float[] betAmounts = new float[18]
	{
		0.10f, 0.25f, 0.50f, 1.00f, 2.00f, 5.00f,
		10.00f, 15.00f, 20.00f, 25.00f, 50.00f, 100.00f,
		150.00f, 200.00f, 250.00f, 300.00f, 500.00f, 1000.00f
	};

	public IconInfo[] iconInfo;
	public AudioInfo[] audioInfo;
	[HideInInspector]
	public GameObject lines;
	public LinesInfo linesInfo;
	public ButtonInfo[] buttonInfo;
	public DisplayInfo[] displayInfo;
	/// <summary>
	/// Set by CalculatePayout to the BONUS count of the last evaluated line holding three or more.
	/// A nonzero value makes StopReel start the bonus game and keeps Update from starting free or
	/// auto spins until BonusFade clears it.
	/// </summary>
	[HideInInspector]
	public int tempBonusState;
	/// <summary>
	/// Free spins earned by the current spin. StopReel adds them to scattersLeft and zeroes this.
	/// </summary>
	[HideInInspector]
	public int tempScatter;
	public BonusInfo bonusInfo;

	/// <summary>
	/// True from the moment Spin accepts a bet until reel 4 stops. Most button handlers refuse to
	/// act while it is set.
	/// </summary>
	[HideInInspector]
	public bool spinning;

	//Internal Values
	private UserData userData;
	/// <summary>
	/// Fifteen world points, one per visible cell, indexed reel * 3 + row in the same layout as
	/// faceIcons. GenerateLineInfo fills them and the line renderers use them as vertices.
	/// </summary>
	private Vector3[] linePositions = new Vector3[15];
	private bool displayWinningEffects;
	private bool scatterSpinning;
	private bool generatingLine;
	private bool showPayTable;
	private bool inBonusGame;
	private bool iconsSet;
	private int prevIconCount;
	/// <summary>
	/// Free spins still queued. EngageScatters uses one per countdown.
	/// </summary>
	private int scattersLeft;
	private float bonusWinnings;
	private int lineCount;
	/// <summary>
	/// prevFaceIcons keeps the last spin's visible IDs so the next strip can start with them.
	/// faceIcons holds the IDs now in view, and faceSprites holds the slotOrder index of each cell.
	/// </summary>
	private int[] prevFaceIcons;
	private int[] faceIcons;
	private int[] faceSprites;
	private float curSpinSpeed;
	private float scatterTimer;
	private float effectsTimer;
	private float totalPayout;
	private float targetPos;
	/// <summary>
	/// Index into betAmounts, stored as a float and always cast to int before use.
	/// </summary>
	private float currentBet = 3;
	/// <summary>
	/// Target alpha for bonusInfo.fadeObjects. Value 1 shows the reel view, and 0 fades it out for
	/// the bonus round. Bonus music volume moves toward 1 - fadeValue.
	/// </summary>
	private float fadeValue = 1;
	/// <summary>
	/// Bonus items still to be chosen. ClickBonus acts only while this is above zero.
	/// </summary>
	private int picks;
	
	/// <summary>
	/// Set by the first touch so that later touches are ignored. It is cleared only when three or
	/// four fingers are down.
	/// </summary>
	private bool touching;
	/// <summary>
	/// Auto spins remaining. StartAutoSpin runs each frame while this is positive and free spins
	/// are not pending.
	/// </summary>
	private int autoSpinLeft;
	private float autoSpinTimer;

	public GUIStyle bonusFontStyle;
	public GUISkin slotSkin;
	
	/// <summary>
	/// Set when the bonus round ends so OnGUI hides the big-win banner while the bonus banner
	/// shows. Spin clears it along with both banner amounts.
	/// </summary>
	private bool justLeftBonusGame;
	private float lastbonusWinnings;
	private float lastBigWinnings;
	
	private bool showBigwin;
	private bool showLevelup;
	private bool showBonus;
	public Texture2D levelupImage;
	public Texture2D bigwinImage;
	public Texture2D bonusImage;
	public Texture2D sunrayAniImage;
	public Texture2D bonusPriceImage;
	/// <summary>
	/// OnGUI shows the big-win banner when a payout exceeds this many times the total bet. With a
	/// total bet of 20, a payout of 120 gives a ratio of 6, which is above 5.
	/// </summary>
	public int bigwinAmount = 5;
	public float sunrayFPS = 8f; // fps of sunray animation
	public Texture2D[] sunrayTextures = new Texture2D[4];
	private Texture2D sunrayTexture;

	/// <summary>
	/// Swapped onto buttonInfo[0] so it reads Stop while auto spins run and Spin otherwise.
	/// </summary>
	public Sprite spriteSpin;
	public Sprite spriteStop;

	/// <summary>
	/// Toggled by AutoSpin. It shows or hides the three choice buttons at buttonInfo 11 to 13.
	/// </summary>
	bool autoSpinShow = false;
	
	public AnimatedTextureUV Anim = null;		
	public AnimatedTextureUV LoadingAnim = null;	

	public virtual void  Awake (){
		// userData stays null if no object is tagged Player. Spin then refuses to run and AddCoins
		// skips the coin update.
		if(GameObject.FindWithTag("Player"))
			userData = GameObject.FindWithTag("Player").GetComponent<UserData>();
			
		// Starts with the free-spin panel, the bonus panel and the coin shower hidden.
		scatterObject.SetActive(false);
		bonusInfo.bonusInfoParent.SetActive(false);
		coinShower.enableEmission = false;
		
		// iconsSet is still false here, so every slot gets a random icon. Setting it afterwards
		// makes later rebuilds carry the visible icons over.
		GenerateNewReels ();
		
		// Moves each reel to its rest position so the first screen shows the top three slots that
		// PopulateFaceIcons just recorded.
		for (int i = 0; i < reelInfo.Length; i++)			
			RepositionReel (i, reelInfo[i].targetPosition);
		
		// Must follow the repositioning above, because the line points are read from the sprite
		// positions of the reels at rest.
		GenerateLineInfo ();
		// Starts with every payline active.
		lineCount = linesInfo.lineInfo.Length;
		
		UpdateText ();
		
		iconsSet = true;
		fadeValue = 1;
	}
	
	/// <summary>
	/// Cycles one slot's spriteAnimation frames a single time if StopReel marked it canAnimate.
	/// Each frame waits animatedFramesPerSecond seconds, using the value directly as a delay. Waits
	/// happen only while the reels are idle. On the last frame the sprite returns to frame 0 and
	/// canAnimate is cleared, so the cycle runs once per win.
	/// </summary>
	public virtual IEnumerator CheckForAnimatedIcons ( int r ,   int s  ){
		SlotInfo info = reelInfo [r].slotOrder [s];
		if (info.canAnimate && iconInfo[info.ID].spriteAnimation.Length > 0){
			
			int i = 0;
			while (i < iconInfo[info.ID].spriteAnimation.Length){
				if (iconInfo[info.ID].spriteAnimation[i] != null && info.sprite)
					 info.sprite.GetComponent<SpriteRenderer>().sprite = iconInfo[info.ID].spriteAnimation[i];
				
				if( !spinning )
				{
					yield return new WaitForSeconds (iconInfo[info.ID].animatedFramesPerSecond);
					
					if (( !spinning ) && ( i == (iconInfo[info.ID].spriteAnimation.Length - 1) ))
					{
						info.sprite.GetComponent<SpriteRenderer>().sprite = iconInfo[info.ID].spriteAnimation[0];
						info.canAnimate = false;
					}
				}
				i++;
			}
		}
	}

	public virtual void  Start (){
		// Requires scene objects named SunrayAnim and LoadingAnim. Both animations start hidden.
		Anim = GameObject.Find("SunrayAnim").GetComponent<AnimatedTextureUV>();
		Anim.showAnimate = false;
		
		LoadingAnim = GameObject.Find("LoadingAnim").GetComponent<AnimatedTextureUV>();
		LoadingAnim.showAnimate = false;
		
		// Loops the base-game music from audioInfo[7]. EndBonusGame restarts the same clip under
		// the same length check.
		if ( audioInfo.Length >= 8 ){
			bonusInfo.bonusBackground.audio.loop = true;
			bonusInfo.bonusBackground.audio.clip = audioInfo[7].audioClip;
			bonusInfo.bonusBackground.audio.Play();
		}
		
		if(tutorialObject != null){
			// GetInt returns 0 when the key is absent, so the tutorial shows on the first run and
			// the stored 1 hides it afterwards.
			int showTutorial = PlayerPrefs.GetInt("ShowTutorial");
			if(showTutorial == 0){
				tutorialObject.SetActive(true);
				PlayerPrefs.SetInt("ShowTutorial",1);
			}else{
				tutorialObject.SetActive(false);
			}
		}
	}

	public virtual void  Update (){
		// Rebuilds the reels whenever iconsPerReel changes, including edits made in the Inspector
		// while in edit mode.
		if (prevIconCount != iconsPerReel)
			GenerateNewReels ();
			
		// CreateLine sets this flag, and GenerateNewLine clears it, so each request builds exactly
		// one line object.
		if (generatingLine)
			GenerateNewLine ();
			
		// Clicks go to the reel buttons in the base game and to the bonus items while picks
		// remain. Any click also hides the tutorial.
		if (Input.GetMouseButtonDown(0)){
		    if (!inBonusGame) 
				Click(Input.mousePosition);
		    if (inBonusGame && picks > 0) 
				ClickBonus(Input.mousePosition);

			if(tutorialObject != null)
				tutorialObject.SetActive(false);
		}
		
		//back button on PC
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("Lobby");
		}
		
		// Only the first touch's Began phase acts, and touching latches so later touches are
		// ignored.
		if (Input.touchCount > 0 && touching == false)		
		{		
			if (Input.GetTouch(0).phase == TouchPhase.Began && touching == false )		
			{		
				touching = true;
				
				if ( !inBonusGame )
					Click(Input.GetTouch(0).position);
				if ( inBonusGame && picks > 0 )
					ClickBonus(Input.GetTouch(0).position);
			}
			
			if(tutorialObject != null)
				tutorialObject.SetActive(false);
		}
		
		// Three or four fingers down clears the latch so touch input works again.
		if ( Input.touchCount == 3 || Input.touchCount == 4 ){		
			if(touching)	
				touching = false;
		}	
		
		// MoveTowards with Time.deltaTime changes alpha by one unit per second, so a full fade
		// from 1 to 0 takes about a second.
		foreach (SpriteRenderer sprite in bonusInfo.fadeObjects){
			if (sprite.color.a != fadeValue){		
				var fadeAmount = Mathf.MoveTowards (sprite.color.a, fadeValue,Time.deltaTime);
				Color tempColor = sprite.color;
				tempColor.a = fadeAmount;
				sprite.color = tempColor;
			}	
		}

		// The bonus music volume fades as the mirror of the reel sprites, reaching full volume
		// when the reel view is fully faded out.
		if (inBonusGame)
			if (bonusInfo.bonusBackground.audio.volume != 1 - fadeValue)
		bonusInfo.bonusBackground.audio.volume = Mathf.MoveTowards (bonusInfo.bonusBackground.audio.volume,1 - fadeValue,Time.deltaTime);

		if (spinning){
			// Lerp from zero each spin gives the reels a smooth run-up to spinSpeed.
			curSpinSpeed = Mathf.Lerp (curSpinSpeed,spinSpeed,Time.deltaTime);
			
			// All reels move at the same speed, but longer strips have farther targets, so they
			// stop from left to right. With 20 slots, 3 more per reel and size 1, the targets are
			// -18, -21, -24, -27 and -30. Reel 4 always travels farthest, and StopReel treats it
			// as the last one.
			for (int r = 0; r < 5; r++){
				if (reelInfo[r].spinning == true){		
					Vector3 reelPosition = reelInfo[r].reel.transform.position;
					reelPosition.y = Mathf.MoveTowards (reelPosition.y,reelInfo[r].targetPosition - reboundAmount,curSpinSpeed * Time.deltaTime);
					reelInfo[r].reel.transform.position = reelPosition;
				}
				
				// MoveTowards lands exactly on the target, so the equality test holds once.
				// StopReel clears the reel's spinning flag at once, so it starts only one time per
				// reel.
				if (( reelInfo[r].reel.transform.position.y == (reelInfo[r].targetPosition - reboundAmount) ) && ( reelInfo[r].spinning )) {
					StartCoroutine_Auto (StopReel (r));
				}
			}
		}
		
		// Winning lines blink: each is shown for the first 0.75 s of every one-second cycle, and
		// the timer wraps at 1.
		if (displayWinningEffects){		
			if ((userData.fluxCoins != userData.coins) && !coinShower.enableEmission)
				coinShower.enableEmission = true;
			
			if ((userData.fluxCoins == userData.coins) && coinShower.enableEmission)
				coinShower.enableEmission = false;
			
			effectsTimer += Time.deltaTime;
			
			foreach(LineInfo id in linesInfo.lineInfo) {
				if (id.winner){
					if (effectsTimer < 0.75f && (!id.lineParent.activeSelf))
						id.lineParent.SetActive(true);
						
					if (effectsTimer > 0.75f){
						if (id.lineParent.activeSelf)
							id.lineParent.SetActive(false);
						
						if (effectsTimer >= 1)		
							effectsTimer = 0;
					}
				}
			}
		}
		
		// Free spins take priority over auto spins. Neither starts during the bonus round or while
		// a bonus is pending in tempBonusState.
		if (scattersLeft > 0){		
			scatterTopicObject.text = "free spins";
			
			if (scatterCountObject.text != scattersLeft.ToString())
				scatterCountObject.text = scattersLeft.ToString();
			
			if (( !inBonusGame ) && ( tempBonusState == 0 ))
				EngageScatters ();
		}
		else if(autoSpinLeft > 0){		
			scatterTopicObject.text = "autospin";
			
			if (scatterCountObject.text != autoSpinLeft.ToString())
				scatterCountObject.text = autoSpinLeft.ToString();
			
			if (( !inBonusGame ) && ( tempBonusState == 0 ))
				StartAutoSpin ();		
		}
		
		// After stopping below the target by reboundAmount, each idle reel eases back up to
		// targetPosition at reboundSpeed.
		for (int r = 0; r < reelInfo.Length; r++){
			if (reelInfo[r].spinning == false){
				if (reelInfo[r].reel.transform.position.y < reelInfo[r].targetPosition){		
					Vector3 reelPosition = reelInfo[r].reel.transform.position;
					reelPosition.y = Mathf.Lerp (reelPosition.y,reelInfo[r].targetPosition,reboundSpeed * Time.deltaTime);
					reelInfo[r].reel.transform.position = reelPosition;
				}
			}
		}
	}

	public virtual void  UpdateText (){
		// Calls the method named "Update" plus the display's enum name, such as UpdateLineCount or
		// UpdateTotalBet, passing its TextMesh. Each enum name must match one of those methods.
		foreach (DisplayInfo id in displayInfo)
			gameObject.SendMessage ("Update" + id.functionType.ToString (),id.textObject);
	}
	
	public virtual void  UpdateLineCount ( TextMesh text ){
		text.text = lineCount.ToString ();
	}
	
	public virtual void  UpdateBetAmount ( TextMesh text ){
		text.text = betAmounts [(int)currentBet].ToString ();
	}
	
	public virtual void  Lobby (){
		DarkenButtons ();
		LoadingAnim.showAnimate = true;
		Anim.showAnimate = true;
		
		Application.LoadLevel("Lobby");
	}
	
	public virtual void  PayTable (){
		showPayTable = true;
	}

	public virtual void  UpdateTotalWin ( TextMesh text ){
		// Leaves the win display blank when nothing has been won this spin. Spin resets
		// totalPayout to zero.
		if (totalPayout == 0)
			text.text = string.Empty;
		else
			text.text = totalPayout.ToString ();
	}
	
	public virtual void  UpdateTotalBet ( TextMesh text  ){
		// Total stake across active lines. For example, 10 lines at 0.50 show 5.
		float tempTotalBet = lineCount * betAmounts [(int)currentBet];
		text.text = tempTotalBet.ToString ();
	}
	
	/// <summary>
	/// Grays every button sprite while a spin or bonus runs. StopReel and the bonus round restore
	/// them through LightenButtons.
	/// </summary>
	public virtual void  DarkenButtons (){
		foreach (ButtonInfo id in buttonInfo){
			if ((id.sprite != null) && (id.sprite.GetComponent<SpriteRenderer>().material.color != Color.gray))		
				id.sprite.GetComponent<SpriteRenderer>().material.color = Color.gray;
		}
	}
	
	public virtual void  LightenButtons (){
		foreach (ButtonInfo id in buttonInfo) {
			if ((id.sprite != null) && (id.sprite.GetComponent<SpriteRenderer>().material.color != Color.white))		
				id.sprite.GetComponent<SpriteRenderer>().material.color = Color.white;
		}
	}
	
	public virtual void  Click ( Vector3 position  ){
		// Casts from this object's camera up to 100 units and matches the hit transform against
		// each button sprite.
		var ray = camera.ScreenPointToRay (position);
		RaycastHit info;
		
		if(Physics.Raycast (ray,out info, 100) ){		
			foreach (ButtonInfo id in buttonInfo){
				if((id.sprite != null) && (info.transform == id.sprite.transform)){		
					if(id.functionType == ButtonInfo.FunctionType.Spin){		
						// Pressing Spin during auto-spin only cancels the remaining spins and
						// resets the button image. Otherwise Spin is called by name with the total
						// bet.
						if ( autoSpinLeft > 0 ){
							autoSpinLeft = 0;
							scatterObject.SetActive(false);
							if(buttonInfo[0] != null && buttonInfo[0].sprite)	buttonInfo[0].sprite.GetComponent<SpriteRenderer>().sprite = spriteSpin;
						}else{
							SendMessage (id.functionType.ToString (),lineCount * betAmounts [(int)currentBet]);				
						}
					}else{
						// Other buttons call a parameterless method of the same name as their enum
						// value, such as MaxBet or AutoSpin20.
						Invoke (id.functionType.ToString (),0);
					}
				}
			}
		}
	}
	
	public virtual void  ClickBonus ( Vector3 position  ){		
		Ray ray = bonusInfo.bonusCamera.ScreenPointToRay (position);
		RaycastHit hitInfo;
		
		// Only colliders tagged Item count as bonus picks.
		if (Physics.Raycast (ray, out hitInfo, 100 ) && hitInfo.transform.tag == "Item"){
			if (audioInfo.Length > 6 && audioInfo[6].audioClip){
				bonusInfo.bonusCamera.audio.volume = audioInfo[6].audioVolume;
				bonusInfo.bonusCamera.audio.PlayOneShot (audioInfo[6].audioClip);
			}
			
			// Adds the item's value and shows it. Hiding the sprite and disabling the collider
			// stops the same item from being picked twice.
			bonusWinnings += hitInfo.collider.GetComponent<BonusObjectValue> ().Value;
			hitInfo.collider.GetComponent<BonusObjectValue>().displayValue = true;
			hitInfo.collider.GetComponent<SpriteRenderer>().enabled = false;
			hitInfo.collider.enabled = false;
			picks --;
			
			bonusInfo.bonusAmountText.text = picks.ToString ();
			
			// CheckPicks ends the round only once picks reaches zero.
			StartCoroutine_Auto (CheckPicks ());
		}
	}

	public virtual void  GenerateNewReels (){
		// The order matters: the visible IDs are saved before the old objects are destroyed, the
		// strips are filled using them, and only then are the new face icons read.
		StorePreviousFaceIcons ();
		RemovePreviousReels ();
		UpdateAmountOfReels ();
		UpdateIconsPerReel ();
		PopulateFaceIcons ();
	}

	public virtual void  MaxBet (){
		// Sets every line and the top bet index, then spins at once.
		if (!spinning  &&  !inBonusGame  &&  !scatterSpinning) {
			lineCount = linesInfo.lineInfo.Length;
			currentBet = maxBet;
			StartCoroutine_Auto (Spin (lineCount * betAmounts [(int)currentBet]));
		}
	}

	public virtual IEnumerator Spin ( float Deduction  ){
		// Refuses when a spin or bonus is running, userData is missing, or the player cannot
		// afford the deduction. Free spins pass 0, so they cost nothing. The resets at the end run
		// in every case.
		if ( !spinning  &&  !inBonusGame  && !scatterSpinning && userData && Deduction <= userData.coins){
			effectsTimer = 0;
			totalPayout = 0;
			displayWinningEffects = false;
			coinShower.enableEmission = false;
			DarkenButtons ();
			UpdateText ();
			
			if (audioInfo.Length > 0 && audioInfo[0].audioClip){
				audio.volume = audioInfo[0].audioVolume;
				audio.PlayOneShot (audioInfo[0].audioClip);
			}
			
			// The bet is taken and experience granted before the reels are rebuilt.
			// CalculatePayout scores the new face icons before anything moves, so the result is
			// fixed when the spin starts.
			userData.AddCoins (- Deduction,false,0);
			userData.fluxCoins = userData.coins;
			userData.AddExperience (betAmounts[(int) currentBet] * lineCount);
			GenerateNewReels ();
			CalculatePayout ();
			spinning = true;
		
			// Each reel's AudioSource is set to a fixed volume with panLevel 0, so the stop sounds
			// play without 3D falloff.
			for (int r = 0; r < 5; r++){
				reelInfo[r].spinning = true;
				reelInfo[r].reel.audio.volume = audioInfo[1].audioVolume;
				reelInfo[r].reel.audio.rolloffMode = AudioRolloffMode.Linear;
				reelInfo[r].reel.audio.panLevel = 0;
			}
			
			// A level-up pays a flat 500 coins. The level-up banner and sunray animation show for
			// 7 seconds while the reels spin.
			if (userData.leveIncreased) {
				userData.leveIncreased = false;
				showLevelup = true;
				AddCoins (500,true);
				displayWinningEffects = true;
				Anim.showAnimate = true;
				UpdateText ();
			}
			
			if (showLevelup) {
				yield return new WaitForSeconds( 7 );
				showLevelup = false;
				displayWinningEffects = false;
				Anim.showAnimate = false;
			}
		}
		
		// Runs after every call, accepted or not, clearing the previous spin's banners and stored
		// amounts.
		showBonus = false;
		showBigwin = false;
		showLevelup = false;
		justLeftBonusGame = false;
		Anim.showAnimate = false;
		lastBigWinnings = 0;
		lastbonusWinnings = 0;
	}
	
	public virtual void  BuyCoins (){
		LoadingAnim.showAnimate = true;
		DarkenButtons ();
		Application.LoadLevel("buycoin1");
	}
	
	public virtual void  StartAutoSpin (){
		// Called every frame while auto spins remain. The timer counts down only while the machine
		// is idle and is held at 2 during a spin, so each auto spin starts about 2 s after the
		// previous one stops. The first call starts at 0 and spins immediately.
		if (!scatterObject.activeSelf)
			scatterObject.SetActive(true);
		
		if ((!spinning) && (!inBonusGame) && (!scatterSpinning))	
			autoSpinTimer -= Time.deltaTime;
		
		if (spinning && autoSpinTimer != 2)
			autoSpinTimer = 2;
		
		if (autoSpinTimer < 0 ){
			autoSpinTimer = 0;
			autoSpinLeft--;
			
			if (autoSpinLeft == 0)
				scatterObject.SetActive(false);
			
			// Each auto spin plays all lines at the current bet index.
			lineCount = linesInfo.lineInfo.Length;
			StartCoroutine_Auto (Spin (lineCount * betAmounts [(int)currentBet]));
		}
		
		if (autoSpinLeft > 0){
			if(buttonInfo[0] != null && buttonInfo[0].sprite)	buttonInfo[0].sprite.GetComponent<SpriteRenderer>().sprite = spriteStop;			
		}else{
			if(buttonInfo[0] != null && buttonInfo[0].sprite)	buttonInfo[0].sprite.GetComponent<SpriteRenderer>().sprite = spriteSpin;
		}
	}
	
	public virtual void  AutoSpin (){
		// Toggles the three choice buttons at buttonInfo 11 to 13.
		autoSpinShow = !autoSpinShow;
		if(autoSpinShow){
			if(buttonInfo[11] != null && buttonInfo[11].sprite) buttonInfo[11].sprite.SetActive(true);
			if(buttonInfo[12] != null && buttonInfo[12].sprite) buttonInfo[12].sprite.SetActive(true);
			if(buttonInfo[13] != null && buttonInfo[13].sprite) buttonInfo[13].sprite.SetActive(true);
			
		}else{
			if(buttonInfo[11] != null && buttonInfo[11].sprite) buttonInfo[11].sprite.SetActive(false);
			if(buttonInfo[12] != null && buttonInfo[12].sprite) buttonInfo[12].sprite.SetActive(false);
			if(buttonInfo[13] != null && buttonInfo[13].sprite) buttonInfo[13].sprite.SetActive(false);
		}
	}
	
	public virtual void  AutoSpin20 (){
		// Queues 20 spins and hides the choice buttons. Update then drives StartAutoSpin, unless
		// free spins are pending.
		autoSpinLeft = 20;
		autoSpinShow = false;
		if(buttonInfo[11] != null && buttonInfo[11].sprite) buttonInfo[11].sprite.SetActive(false);
		if(buttonInfo[12] != null && buttonInfo[12].sprite) buttonInfo[12].sprite.SetActive(false);
		if(buttonInfo[13] != null && buttonInfo[13].sprite) buttonInfo[13].sprite.SetActive(false);
	}
	
	public virtual void  AutoSpin50 (){
		autoSpinLeft = 50;
		autoSpinShow = false;
		if(buttonInfo[11] != null && buttonInfo[11].sprite) buttonInfo[11].sprite.SetActive(false);
		if(buttonInfo[12] != null && buttonInfo[12].sprite) buttonInfo[12].sprite.SetActive(false);
		if(buttonInfo[13] != null && buttonInfo[13].sprite) buttonInfo[13].sprite.SetActive(false);
	}
	
	public virtual void  AutoSpin100 (){
		autoSpinLeft = 100;
		autoSpinShow = false;
		if(buttonInfo[11] != null && buttonInfo[11].sprite) buttonInfo[11].sprite.SetActive(false);
		if(buttonInfo[12] != null && buttonInfo[12].sprite) buttonInfo[12].sprite.SetActive(false);
		if(buttonInfo[13] != null && buttonInfo[13].sprite) buttonInfo[13].sprite.SetActive(false);
	}
	
	public virtual void  StorePreviousFaceIcons (){
		// After the resize, the assignment copies the reference, not the contents, so the two
		// fields can share one array. This works because UpdateIconsPerReel reads prevFaceIcons
		// before PopulateFaceIcons rewrites faceIcons.
		System.Array.Resize (ref prevFaceIcons ,reelInfo.Length * 3);
		if (iconsSet)
			prevFaceIcons = faceIcons;
	}
	
	public virtual void  PopulateFaceIcons (){
		System.Array.Resize (ref faceIcons ,reelInfo.Length * 3);
		System.Array.Resize (ref faceSprites ,reelInfo.Length * 3);
		
		for (int r = 0; r < reelInfo.Length; r++){
			// Cells r*3, r*3+1 and r*3+2 take the three topmost slots, which are in view once the
			// reel rests at targetPosition. For reel 1 with 23 slots, cells 3, 4 and 5 read slots
			// 22, 21 and 20.
			int extraIcons = r * iconsPerReelDifference;
		
			faceIcons[r * 3] = reelInfo[r].slotOrder[iconsPerReel + extraIcons - 1].ID;
			faceSprites[r * 3] = iconsPerReel + extraIcons - 1;
			faceIcons[r * 3 + 1] = reelInfo[r].slotOrder[iconsPerReel + extraIcons - 2].ID;
			faceSprites[r * 3 + 1] = iconsPerReel + extraIcons - 2;
			faceIcons[r * 3 + 2] = reelInfo[r].slotOrder[iconsPerReel + extraIcons - 3].ID;
			faceSprites[r * 3 + 2] = iconsPerReel + extraIcons - 3;
		}
	}
	
	public virtual void  CalculatePayout (){
		tempBonusState = 0;
		
		// Clears every line, active or not, so StopReel's total only includes this spin's wins.
		foreach(LineInfo tempInfo in linesInfo.lineInfo){
			tempInfo.lineParent.SetActive(false);
			tempInfo.winningValue = 0;
			tempInfo.winner = false;
		}
		
		int scatterCount = 0;
	
		// Scatters count anywhere in the 15 cells, not per line. Three or more give n * (n - 2)
		// free spins: 3 give 3, 4 give 8 and 5 give 15. With fewer than three, tempScatter keeps
		// the value StopReel left, which is 0.
		for (int i = 0; i < faceIcons.Length; i++) {
			if (iconInfo[faceIcons[i]].iconType == IconInfo.IconType.SCATTER) {
				scatterCount++;	
			}
							
			if (i == (faceIcons.Length - 1)){
				if(scatterCount >= 3){		
					tempScatter = scatterCount * (scatterCount - 2);
				}
			}
		}
		
		// Only the first lineCount lines are scored.
		for (int i = 0; i < lineCount; i++){
			int bonusCount = 0;
			
			// BONUS icons count anywhere on the line. Three or more mark the line a winner and set
			// the pick count, while its winningValue stays 0 unless the paying checks below apply.
			for (int r = 0; r < 5; r++){
				if (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.BONUS)
					bonusCount++;
				
				if (r == 4 && bonusCount >= 3){
					tempBonusState = bonusCount;
					linesInfo.lineInfo[i].winner = true;
				}
			}
			
			PayoutInfo tempInfo = new PayoutInfo();
			
			// Reel 0's icon anchors the match. A leading WILD takes the first NORMAL icon after
			// any run of wilds. An all-wild line, or a BONUS or SCATTER met after the wilds, keeps
			// the wild itself as the anchor.
			if (payoutOrder == PayoutOrder.fromLeft) {
				if (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[0]]].iconType != IconInfo.IconType.WILD)
					tempInfo.ID = faceIcons[linesInfo.lineInfo[i].lineNumbers[0]];
				
				if (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[0]]].iconType == IconInfo.IconType.WILD){		
					for (int r = 1; r < 5; r++){		
						if (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.NORMAL){		
							tempInfo.ID = faceIcons[linesInfo.lineInfo[i].lineNumbers[r]];
							break;
						}else if (r < 4 && iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.WILD){		
							continue;
						}else if ((r == 4) && (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.WILD)){		
							tempInfo.ID = faceIcons[linesInfo.lineInfo[i].lineNumbers[0]];
							break;
						}else if ((iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.BONUS) || (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.SCATTER)){		
							tempInfo.ID = faceIcons[linesInfo.lineInfo[i].lineNumbers[0]];
							break;
						}
					}
				}
				
				// Counts reels from the left until the next icon is neither the anchor nor WILD.
				// For W, A, A, B, A the anchor is A, and the count stops at 3 when it reaches B.
				for(int r = 0; r < 5; r++){		
					tempInfo.amount = tempInfo.amount + 1;
				
					if (payoutOrder == PayoutOrder.fromLeft && r < 4 && tempInfo.ID != faceIcons[linesInfo.lineInfo[i].lineNumbers[r + 1]] && iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r + 1]]].iconType != IconInfo.IconType.WILD){
						break;
					}
				}
			} 
			
			// Mirror of the left-anchored rule, anchoring on reel 4 and counting toward reel 0.
			if (payoutOrder == PayoutOrder.fromRight) {				
				if (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[4]]].iconType != IconInfo.IconType.WILD)
					tempInfo.ID = faceIcons[linesInfo.lineInfo[i].lineNumbers[4]];			
				
				if (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[4]]].iconType == IconInfo.IconType.WILD){					
					for (int r = 3; r > -1; r--){						
						if (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.NORMAL){							
							tempInfo.ID = faceIcons[linesInfo.lineInfo[i].lineNumbers[r]];
							break;
						}else if (r > 0 && iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.WILD){							
							continue;
						}else if ((r == 0) && (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.WILD)){							
							tempInfo.ID = faceIcons[linesInfo.lineInfo[i].lineNumbers[4]];
							break;
						}else if ((iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.BONUS) || (iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r]]].iconType == IconInfo.IconType.SCATTER)){							
							tempInfo.ID = faceIcons[linesInfo.lineInfo[i].lineNumbers[4]];
							break;
						}
					}
				}
				
				for(int r = 4; r > -1; r--){					
					tempInfo.amount = tempInfo.amount + 1;
				
					if ( r > 0 && tempInfo.ID != faceIcons[linesInfo.lineInfo[i].lineNumbers[r - 1]] && iconInfo[faceIcons[linesInfo.lineInfo[i].lineNumbers[r - 1]]].iconType != IconInfo.IconType.WILD){
						break;
					}
				}				
			}

			// A run of two pays only if xTwo is positive. Runs of three to five use xThree, xFour
			// and xFive. Only a NORMAL or WILD anchor pays, and the value is multiplier times the
			// per-line stake. For example, xThree 5 at 0.50 pays 2.50. winningIconIDs records the
			// row of each matched reel, starting from the side the match is counted from.
			if (tempInfo.amount == 2 && iconInfo[tempInfo.ID].xTwo > 0)
				if ((iconInfo[tempInfo.ID].iconType == IconInfo.IconType.NORMAL) || (iconInfo[tempInfo.ID].iconType == IconInfo.IconType.WILD)){		
					linesInfo.lineInfo[i].winningValue = iconInfo[tempInfo.ID].xTwo * betAmounts[(int) currentBet];
					linesInfo.lineInfo[i].winner = true;
					linesInfo.lineInfo[i].winningIconIDs = new int[2]; // RESIZE TO SUIT (0 = icon FirstReel 1 = SecondReel 2 = ThirdReel 3 = FourthReel 4 = FifthReel)
								
					if (payoutOrder == PayoutOrder.fromLeft) { // SELECT ORDER OF MATCHES
						linesInfo.lineInfo[i].winningIconIDs[0] = (int)linesInfo.lineInfo[i].LineNumbers.firstReel;
						linesInfo.lineInfo[i].winningIconIDs[1] = (int)linesInfo.lineInfo[i].LineNumbers.secondReel; 
					} if (payoutOrder == PayoutOrder.fromRight) { // SELECT ORDER OF MATCHES
						linesInfo.lineInfo[i].winningIconIDs[0] = (int)linesInfo.lineInfo[i].LineNumbers.fifthReel; 
						linesInfo.lineInfo[i].winningIconIDs[1] = (int)linesInfo.lineInfo[i].LineNumbers.forthReel; 
					}			
				}
			
			if (tempInfo.amount == 3)
				if ((iconInfo[tempInfo.ID].iconType == IconInfo.IconType.NORMAL) || (iconInfo[tempInfo.ID].iconType == IconInfo.IconType.WILD)){		
					linesInfo.lineInfo[i].winningValue = iconInfo[tempInfo.ID].xThree * betAmounts[(int) currentBet];
					linesInfo.lineInfo[i].winner = true;
					linesInfo.lineInfo[i].winningIconIDs = new int[3]; // RESIZE TO SUIT (0 = icon FirstReel 1 = SecondReel 2 = ThirdReel 3 = FourthReel 4 = FifthReel)
								
					if (payoutOrder == PayoutOrder.fromLeft) { // SELECT ORDER OF MATCHES
						linesInfo.lineInfo[i].winningIconIDs[0] = (int)linesInfo.lineInfo[i].LineNumbers.firstReel;
						linesInfo.lineInfo[i].winningIconIDs[1] = (int)linesInfo.lineInfo[i].LineNumbers.secondReel; 
						linesInfo.lineInfo[i].winningIconIDs[2] = (int)linesInfo.lineInfo[i].LineNumbers.thirdReel; 
					} if (payoutOrder == PayoutOrder.fromRight) { // SELECT ORDER OF MATCHES
						linesInfo.lineInfo[i].winningIconIDs[0] = (int)linesInfo.lineInfo[i].LineNumbers.fifthReel; 
						linesInfo.lineInfo[i].winningIconIDs[1] = (int)linesInfo.lineInfo[i].LineNumbers.forthReel; 
						linesInfo.lineInfo[i].winningIconIDs[2] = (int)linesInfo.lineInfo[i].LineNumbers.thirdReel; 
					}					
				}
			
			if (tempInfo.amount == 4)
				if ((iconInfo[tempInfo.ID].iconType == IconInfo.IconType.NORMAL) || (iconInfo[tempInfo.ID].iconType == IconInfo.IconType.WILD)){
					linesInfo.lineInfo[i].winningValue = iconInfo[tempInfo.ID].xFour * betAmounts[(int) currentBet];
					linesInfo.lineInfo[i].winner = true;
					linesInfo.lineInfo[i].winningIconIDs = new int[4]; // RESIZE TO SUIT (0 = icon FirstReel 1 = SecondReel 2 = ThirdReel 3 = FourthReel 4 = FifthReel)
								
					if (payoutOrder == PayoutOrder.fromLeft) { // SELECT ORDER OF MATCHES
						linesInfo.lineInfo[i].winningIconIDs[0] = (int)linesInfo.lineInfo[i].LineNumbers.firstReel;
						linesInfo.lineInfo[i].winningIconIDs[1] = (int)linesInfo.lineInfo[i].LineNumbers.secondReel; 
						linesInfo.lineInfo[i].winningIconIDs[2] = (int)linesInfo.lineInfo[i].LineNumbers.thirdReel; 
						linesInfo.lineInfo[i].winningIconIDs[3] = (int)linesInfo.lineInfo[i].LineNumbers.forthReel; 
					} if (payoutOrder == PayoutOrder.fromRight) { // SELECT ORDER OF MATCHES
						linesInfo.lineInfo[i].winningIconIDs[0] = (int)linesInfo.lineInfo[i].LineNumbers.fifthReel; 
						linesInfo.lineInfo[i].winningIconIDs[1] = (int)linesInfo.lineInfo[i].LineNumbers.forthReel; 
						linesInfo.lineInfo[i].winningIconIDs[2] = (int)linesInfo.lineInfo[i].LineNumbers.thirdReel; 
						linesInfo.lineInfo[i].winningIconIDs[3] = (int)linesInfo.lineInfo[i].LineNumbers.secondReel; 
					}					
				}//End Search Match
			
			if (tempInfo.amount == 5)
				if ((iconInfo[tempInfo.ID].iconType == IconInfo.IconType.NORMAL) || (iconInfo[tempInfo.ID].iconType == IconInfo.IconType.WILD)){
					linesInfo.lineInfo[i].winningValue = iconInfo[tempInfo.ID].xFive * betAmounts[(int) currentBet];
					linesInfo.lineInfo[i].winner = true;
					linesInfo.lineInfo[i].winningIconIDs = new int[5]; // RESIZE TO SUIT (0 = icon FirstReel 1 = SecondReel 2 = ThirdReel 3 = FourthReel 4 = FifthReel)
								
					if (payoutOrder == PayoutOrder.fromLeft) { // SELECT ORDER OF MATCHES
						linesInfo.lineInfo[i].winningIconIDs[0] = (int)linesInfo.lineInfo[i].LineNumbers.firstReel;
						linesInfo.lineInfo[i].winningIconIDs[1] = (int)linesInfo.lineInfo[i].LineNumbers.secondReel; 
						linesInfo.lineInfo[i].winningIconIDs[2] = (int)linesInfo.lineInfo[i].LineNumbers.thirdReel; 
						linesInfo.lineInfo[i].winningIconIDs[3] = (int)linesInfo.lineInfo[i].LineNumbers.forthReel; 
						linesInfo.lineInfo[i].winningIconIDs[4] = (int)linesInfo.lineInfo[i].LineNumbers.fifthReel; 
					} if (payoutOrder == PayoutOrder.fromRight) { // SELECT ORDER OF MATCHES
						linesInfo.lineInfo[i].winningIconIDs[0] = (int)linesInfo.lineInfo[i].LineNumbers.fifthReel; 
						linesInfo.lineInfo[i].winningIconIDs[1] = (int)linesInfo.lineInfo[i].LineNumbers.forthReel; 
						linesInfo.lineInfo[i].winningIconIDs[2] = (int)linesInfo.lineInfo[i].LineNumbers.thirdReel; 
						linesInfo.lineInfo[i].winningIconIDs[3] = (int)linesInfo.lineInfo[i].LineNumbers.secondReel; 
						linesInfo.lineInfo[i].winningIconIDs[4] = (int)linesInfo.lineInfo[i].LineNumbers.firstReel; 
					}					
				}//End Search Match
		}
	}

	public virtual IEnumerator StopReel ( int key   ){
		// Cleared first so Update does not start this coroutine again for the same reel.
		reelInfo[key].spinning = false;
		
		if (audioInfo.Length > 1 && audioInfo[1].audioClip)
			reelInfo[key].reel.audio.PlayOneShot (audioInfo[1].audioClip);
		
		// Reel 4 stops last, so its stop settles the whole spin.
		if (key == 4){
			spinning = false;
			curSpinSpeed = 0;
			audio.Stop ();
			
			float payout = 0;
			
			// Lines that did not win hold 0 after CalculatePayout, so summing every line gives
			// this spin's total.
			foreach (LineInfo tempInfo in linesInfo.lineInfo){
				if (tempInfo.winningValue > 0)
					payout += tempInfo.winningValue;
				
				if (tempInfo.winner){
					// Marks matched cells for animation. Entry m is the row on reel m, or on reel
					// 4 - m for right-anchored matches, and row k is slot Length - 1 - k. Clearing
					// the array afterwards keeps the next stop from marking it again.
					int match = 0;
					while (match < tempInfo.winningIconIDs.Length){
						if (payoutOrder == PayoutOrder.fromLeft) reelInfo[match].slotOrder[reelInfo[match].slotOrder.Length - 1 - tempInfo.winningIconIDs[match]].canAnimate = true;
						if (payoutOrder == PayoutOrder.fromRight) reelInfo[4 - match].slotOrder[reelInfo[4 - match].slotOrder.Length - 1 - tempInfo.winningIconIDs[match]].canAnimate = true;
						match++;
					}
					tempInfo.winningIconIDs = new int[0];
				}
			}
			
			if (tempScatter > 0){
				// The first free spin follows about 2 s later. The scatter sound is skipped when a
				// bonus round is starting.
				scatterTimer = 2;
				scattersLeft = scattersLeft + tempScatter;
				tempScatter = 0;
				
				if (tempBonusState == 0 && specialAudio){
					if (specialAudio.isPlaying)
						specialAudio.Stop ();
					
					specialAudio.volume = audioInfo[2].audioVolume;
					specialAudio.PlayOneShot (audioInfo[2].audioClip);
				}
			}
			
			if (tempBonusState > 0){
				// Each BONUS icon on the triggering line gives one pick.
				picks = tempBonusState;
				StartCoroutine_Auto (BonusFade ());
			}
			
			if (payout > 0){
				AddCoins (payout,true);
				displayWinningEffects = true;
				lastBigWinnings = payout;
			}
			
			// Buttons stay gray while free spins are queued, because those spins start on their
			// own.
			if (scattersLeft == 0)
				LightenButtons ();
			
			// Checks the three visible slots of every reel. Only slots marked above actually
			// animate.
			for (int r = 0; r < reelInfo.Length; r++){
				StartCoroutine_Auto (CheckForAnimatedIcons (r,reelInfo[r].slotOrder.Length - 1));
				StartCoroutine_Auto (CheckForAnimatedIcons (r,reelInfo[r].slotOrder.Length - 2));
				StartCoroutine_Auto (CheckForAnimatedIcons (r,reelInfo[r].slotOrder.Length - 3));
			}
			
			UpdateText ();
			
			// Compares the win with the total bet, which is never zero because lineCount is at
			// least 1. A win of 0 never shows the banner, which stays up for 5 seconds.
			if (lastBigWinnings / (lineCount * betAmounts[(int) currentBet]) > bigwinAmount){
				showBigwin = true;
				Anim.showAnimate = true;
				print ("Bigwin! " + lastBigWinnings);
				yield return new WaitForSeconds( 5 );
				showBigwin = false;
				Anim.showAnimate = false;
			}
		}
	}
	
	public virtual void  EngageScatters (){
		// Called every frame while free spins remain. The countdown runs only while idle and is
		// held at 3 during a spin, so later free spins start about 3 s after each stop.
		if (!scatterObject.activeSelf )
			scatterObject.SetActive(true);
		
		if (( !spinning ) && ( !inBonusGame ) )
			scatterTimer -= Time.deltaTime;
		
		if (spinning && (scatterTimer != 3))
			scatterTimer = 3;
		
		if (scatterTimer < 0){
			// Spin(0) is free and is scored with the current line count and bet index.
			StartCoroutine_Auto (Spin (0));
			
			scatterTimer = 3;
			scattersLeft --;
		
			if (scattersLeft == 0)
				scatterObject.SetActive(false);
		}
	}

	public virtual IEnumerator BonusFade (){
		// Stopping base music and setting inBonusGame first routes clicks to ClickBonus and stops
		// Update from starting spins.
		if (bonusInfo.bonusBackground.audio.isPlaying)
			bonusInfo.bonusBackground.audio.Stop ();
		
		inBonusGame = true;
		
		if (scatterObject.activeSelf)
			scatterObject.SetActive(false);
		
		bonusInfo.bonusAmountText.text = tempBonusState.ToString ();
		bonusInfo.bonusInfoParent.SetActive(true);
		// Shuffles the prize list before the prizes are given to items, so their positions change
		// each round.
		RandomArrangement (bonusInfo.winningAmounts);
		
		if (audio.isPlaying)
			audio.Stop ();
		if (audioInfo.Length > 3)
			specialAudio.PlayOneShot (audioInfo[3].audioClip);
		
		bonusInfo.bonusText.animation.Play ("ShowBonusWord");
		
		// Waits for the bonus intro animation and sound before the reels are hidden.
		yield return new WaitForSeconds( 3.1f );
		
		tempBonusState = 0;
		displayWinningEffects = false;
		coinShower.enableEmission = false;
		
		foreach (LineInfo id in linesInfo.lineInfo)
			id.lineParent.SetActive(false);
		
		// Fading to 0 hides the reel sprites through Update. Matching fluxCoins to coins stops the
		// coin shower.
		fadeValue = 0;
		userData.fluxCoins = userData.coins;
		
		foreach (ReelInfo id in reelInfo)
			id.reel.SetActive(false);
		
		if (audioInfo.Length > 4)
			specialAudio.PlayOneShot (audioInfo[4].audioClip);
		
		bonusInfo.bonusBackground.animation.Play ("BonusStart");
		
		if (audioInfo.Length > 5){
			bonusInfo.bonusBackground.audio.loop = true;
			bonusInfo.bonusBackground.audio.clip = audioInfo[5].audioClip;
			bonusInfo.bonusBackground.audio.Play();
		}
		
		// Each item is worth its shuffled amount times the per-line stake, so winningAmounts needs
		// at least as many entries as bonusItemInfo.
		for (int i = 0; i < bonusInfo.bonusItemInfo.Length; i++){
			bonusInfo.bonusItemInfo[i].@object.renderer.enabled = true;
			bonusInfo.bonusItemInfo[i].@object.collider.enabled = true;
			bonusInfo.bonusItemInfo[i].@object.GetComponent<BonusObjectValue>().Value = bonusInfo.winningAmounts[i] * betAmounts[(int) currentBet];
		}
	}

	public virtual void  RandomArrangement ( float[] values ){
		// Random.Range with ints excludes the upper bound, so each value swaps with a strictly
		// earlier index. Every value moves away from where it started: two values always trade
		// places, so a, b becomes b, a.
		for (int i = values.Length - 1; i > 0; i--){
			int r = Random.Range(0,i);
			float tempValue = values[i];
			values[i] = values[r];
			values[r] = tempValue;
		}
	}

	public virtual IEnumerator CheckPicks (){
		// The one-second wait lets the last picked value show before the round ends.
		if (picks == 0){
			yield return new WaitForSeconds( 1 );
			StartCoroutine_Auto (EndBonusGame ());
		}
	}

	public virtual IEnumerator EndBonusGame (){
		picks = 0;
		// Reveals every item's value, including unpicked ones, for 5 seconds, then clears them and
		// resets their opacity for the next round.
		bonusInfo.bonusInfoParent.SetActive(false);
		
		for (int i = 0; i < bonusInfo.bonusItemInfo.Length; i++){
			bonusInfo.bonusItemInfo[i].@object.renderer.enabled = false;
			bonusInfo.bonusItemInfo[i].@object.collider.enabled = false;
			bonusInfo.bonusItemInfo[i].@object.GetComponent<BonusObjectValue>().displayValue = true;
		}
		
		yield return new WaitForSeconds( 5 );
		
		for (int j = 0; j < bonusInfo.bonusItemInfo.Length; j++){
			bonusInfo.bonusItemInfo[j].@object.GetComponent<BonusObjectValue>().displayValue = false;
			bonusInfo.bonusItemInfo[j].valueOpacity = 0;
		}
		
		// Plays BonusEnd only if the animation has that clip.
		if (bonusInfo.bonusBackground.animation["BonusEnd"])
			bonusInfo.bonusBackground.animation.Play ("BonusEnd");
		
		if (audioInfo.Length > 8 && audioInfo[8].audioClip){
			specialAudio.audio.volume = audioInfo[8].audioVolume;
			specialAudio.audio.PlayOneShot (audioInfo[8].audioClip);
		}
		
		// Clearing inBonusGame lets clicks reach the reel buttons again. The bonus banner stays
		// until the next Spin clears it.
		inBonusGame = false;
		lastbonusWinnings = bonusWinnings;
		justLeftBonusGame = true;
		showBonus = true;
		Anim.showAnimate = true;
		
		yield return new WaitForSeconds( 1 );
		
		// Fades the reel view back in and pays the total of the picks through AddCoins.
		fadeValue = 1.0f;
		AddCoins (bonusWinnings,true);
		displayWinningEffects = true;
		bonusWinnings = 0;
		
		UpdateText ();
		
		yield return new WaitForSeconds( 1 );
		
		if (bonusInfo.bonusBackground.audio.isPlaying)
			bonusInfo.bonusBackground.audio.Stop ();
		
		if (audioInfo.Length >= 8){
			bonusInfo.bonusBackground.audio.loop = true;
			bonusInfo.bonusBackground.audio.clip = audioInfo[7].audioClip;
			bonusInfo.bonusBackground.audio.Play();
		}
		
		// Reels come back only after the base music restarts, about two seconds after the fade
		// begins.
		foreach (ReelInfo id in reelInfo)
			id.reel.SetActive(true);
	}
	
	public virtual void  IncreaseLines (){
		if (!spinning  &&  !inBonusGame  &&  !scatterSpinning) {
			// Wraps around: with 20 lines, increasing from 20 gives 1, and decreasing from 1 gives
			// 20.
			if (lineCount < linesInfo.lineInfo.Length)
				lineCount++;
			else
				lineCount = 1;
			
			UpdateText ();
			SetVisuals ();
		}
	}
	
	public virtual void  DecreaseLines (){
		if (!spinning  &&  !inBonusGame  &&  !scatterSpinning) {
			if (lineCount > 1)
				lineCount--;
			else
				lineCount = linesInfo.lineInfo.Length;
			
			UpdateText ();
			SetVisuals ();
		}
	}
	
	public virtual void  SetVisuals (){
		// Shows the first lineCount paylines and hides the rest. Blinking win effects stop so they
		// do not hide lines again.
		displayWinningEffects = false;
		
		for (int i = 1; i < (linesInfo.lineInfo.Length + 1); i++){
			if (i <= lineCount)
				linesInfo.lineInfo[i - 1].lineParent.SetActive(true);
				
			if (i > lineCount)
				linesInfo.lineInfo[i - 1].lineParent.SetActive( false );
		}
	}
	
	public virtual void  IncreaseBet (){
		if (!spinning  &&  !inBonusGame  &&  !scatterSpinning) {
			// Wraps between 0 and maxBet. The float compares exactly because it only ever holds
			// whole numbers.
			if (currentBet == maxBet)
				currentBet = 0;
			else
				currentBet = currentBet + 1;
			
			UpdateText ();
		}
	}
	
	public virtual void  DecreaseBet (){
		if (!spinning  &&  !inBonusGame  &&  !scatterSpinning) {
			if (currentBet == 0)
				currentBet = maxBet;
			else
				currentBet = currentBet - 1;
			
			UpdateText ();
		}
	}
	
	public virtual void  GenerateLineInfo (){	
		for (int r = 0; r < 5; r++){		
			for (int i = 0; i < 3; i++){		
				// The reels rest at targetPosition here, so slot Length - 1 - i is the visible
				// cell in row i. Each point is shifted by half a slot width to the cell's centre
				// and 0.5 toward the camera.
				linePositions[(r * 3) + i] = reelInfo[r].slotOrder[reelInfo[r].slotOrder.Length - 1 - i].sprite.transform.position + new Vector3(reelInfo[r].slotOrder[reelInfo[r].slotOrder.Length - 1 - i].size.x/2,0,-0.5f);
			}
		}
		
		for (int r = 0; r < linesInfo.lineInfo.Length; r++){		
			if (linesInfo.lineInfo[r].lineParent){
				linesInfo.lineInfo[r].lineParent.SetActive(false);
				
				// Each line gets its own material from lineShader, so the colour set on it affects
				// only that line.
				linesInfo.lineInfo[r].lineParent.renderer.material = new Material (linesInfo.lineShader);
				linesInfo.lineInfo[r].lineParent.renderer.sharedMaterial.color = linesInfo.lineInfo[r].thisColor;
				System.Array.Resize (ref linesInfo.lineInfo[r].lineNumbers,5);
				
				// Adds 3 per reel, so each entry indexes faceIcons and linePositions directly.
				// Rows 0, 1, 2, 1, 0 become 0, 4, 8, 10, 12.
				linesInfo.lineInfo[r].lineNumbers[0] = (int)linesInfo.lineInfo[r].LineNumbers.firstReel;
				linesInfo.lineInfo[r].lineNumbers[1] = (int)linesInfo.lineInfo[r].LineNumbers.secondReel + 3;
				linesInfo.lineInfo[r].lineNumbers[2] = (int)linesInfo.lineInfo[r].LineNumbers.thirdReel + 6;
				linesInfo.lineInfo[r].lineNumbers[3] = (int)linesInfo.lineInfo[r].LineNumbers.forthReel + 9;
				linesInfo.lineInfo[r].lineNumbers[4] = (int)linesInfo.lineInfo[r].LineNumbers.fifthReel + 12;
				
				// A label box right of centre is drawn from reel 4 backward, and any other from
				// reel 0 forward.
				if (linesInfo.lineInfo[r].lineBoxPosition.x > 0)		
					ReverseLineVisuals (r);
				else
					LineVisuals (r);
			}
		}
	}
	
	public virtual void  GenerateNewLine (){
		// Builds the structure LineVisuals expects: a LineRenderer parent with five LineRenderer
		// children in reel order. The parent is grouped under LineManager and left inactive.
		if (lines == null){
			lines = new GameObject();
			lines.name = "LineManager";
		}
		
		GameObject newLine = new GameObject();
		newLine.AddComponent("LineRenderer");
		newLine.name = "NewLine";
		
		for (int r = 0; r < 5; r++) {		
			GameObject segment = new GameObject();
			segment.AddComponent("LineRenderer");
			segment.name = "Segment " + r.ToString();
			segment.transform.parent = newLine.transform;
		}
		
		newLine.transform.parent = lines.transform;
		newLine.SetActive(false);
		
		generatingLine = false;
	}
	
	public virtual void  LineVisuals ( int ID  ){		
		// The parent renderer draws from the label box to the first cell. Child r draws from cell
		// r to cell r + 1, and the last child runs 5 units past reel 4. Each child takes its
		// predecessor's material, so all share the line colour.
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetPosition (0,linesInfo.lineInfo[ID].lineBoxPosition + new Vector3(0.5f,0,-0.5f));
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetPosition (1,linePositions[linesInfo.lineInfo[ID].lineNumbers[0]]);
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetWidth (linesInfo.lineWidth,linesInfo.lineWidth);
		Transform previousTransform = linesInfo.lineInfo[ID].lineParent.transform;
		
		for (int r = 0; r < 5; r++){		
			Transform currentTransform = linesInfo.lineInfo[ID].lineParent.transform.GetChild(r);
			
			currentTransform.renderer.material = previousTransform.gameObject.renderer.sharedMaterial;
			
			currentTransform.GetComponent<LineRenderer>().SetPosition (0,linePositions[linesInfo.lineInfo[ID].lineNumbers[r]]);
			currentTransform.GetComponent<LineRenderer>().SetWidth (linesInfo.lineWidth,linesInfo.lineWidth);
			
			if (r < 4){			
				currentTransform.GetComponent<LineRenderer>().SetPosition (1,linePositions[linesInfo.lineInfo[ID].lineNumbers[r + 1]]);
				currentTransform.GetComponent<LineRenderer>().SetWidth (linesInfo.lineWidth,linesInfo.lineWidth);
			}else{				
				currentTransform.GetComponent<LineRenderer>().SetPosition (1,linePositions[linesInfo.lineInfo[ID].lineNumbers[r]] + new Vector3(5,0,0));
				currentTransform.GetComponent<LineRenderer>().SetWidth (linesInfo.lineWidth,linesInfo.lineWidth);
			}
			
			previousTransform = currentTransform;
		}
	}

	public virtual void  ReverseLineVisuals ( int ID  ){
		// Mirror of LineVisuals: the path runs from the right-hand label box to reel 4, then
		// leftward, and the last segment runs 5 units past reel 0.
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetPosition (0,linesInfo.lineInfo[ID].lineBoxPosition - new Vector3(0.5f,0,0.5f));
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetPosition (1,linePositions[linesInfo.lineInfo[ID].lineNumbers[4]]);
		linesInfo.lineInfo[ID].lineParent.GetComponent<LineRenderer>().SetWidth (linesInfo.lineWidth,linesInfo.lineWidth);
		Transform previousTransform = linesInfo.lineInfo[ID].lineParent.transform;
		
		for (int r = 4; r > -1; r--){			
			Transform currentTransform = linesInfo.lineInfo[ID].lineParent.transform.GetChild(r);
			
			currentTransform.renderer.sharedMaterial = previousTransform.renderer.sharedMaterial;
			
			currentTransform.GetComponent<LineRenderer>().SetPosition (0,linePositions[linesInfo.lineInfo[ID].lineNumbers[r]]);
			currentTransform.GetComponent<LineRenderer>().SetWidth (linesInfo.lineWidth,linesInfo.lineWidth);
			
			if (r > 0){
				currentTransform.GetComponent<LineRenderer>().SetPosition (1,linePositions[linesInfo.lineInfo[ID].lineNumbers[r-1]]);
				currentTransform.GetComponent<LineRenderer>().SetWidth (linesInfo.lineWidth,linesInfo.lineWidth);
			}else{				
				currentTransform.GetComponent<LineRenderer>().SetPosition (1,linePositions[linesInfo.lineInfo[ID].lineNumbers[r]] - new Vector3(5,0,0));
				currentTransform.GetComponent<LineRenderer>().SetWidth (linesInfo.lineWidth,linesInfo.lineWidth);
			}
			
			previousTransform = currentTransform;
		}
	}
	
	public virtual void  UpdateAmountOfReels (   ){
		// Always creates five fresh reels parented here, each with its own AudioSource for its
		// stop sound. RemovePreviousReels has already destroyed the old objects.
		System.Array.Resize (ref reelInfo,5);
		
		for (int r = 0; r < 5; r++) {					
			reelInfo[r] = new ReelInfo();
			reelInfo[r].reel = new GameObject();
			reelInfo[r].reel.name = "Reel " + r.ToString();
			reelInfo[r].reel.transform.parent = transform;
			reelInfo[r].reel.AddComponent("AudioSource");
			reelInfo[r].reel.GetComponent<AudioSource>().playOnAwake = false;
		}
	}
	
	public virtual void  UpdateIconsPerReel (){
		for (int r = 0; r < reelInfo.Length; r++){		
			// Longer strips for later reels give the left-to-right stopping order.
			int extraIcons = r * iconsPerReelDifference;
			
			System.Array.Resize (ref reelInfo[r].slotOrder,iconsPerReel + extraIcons);
			
			for(int i = 0; i < iconsPerReel + extraIcons; i++){		
				reelInfo[r].slotOrder[i] = new SlotInfo();
				
				GameObject tempObject = new GameObject();
				
				tempObject.AddComponent("SpriteRenderer");
				tempObject.name = "Slot " + i.ToString();
				
				reelInfo[r].slotOrder[i].sprite = tempObject;
				reelInfo[r].slotOrder[i].sprite.transform.localScale = new Vector3(iconSize,iconSize,1);
				
				if (iconInfo.Length > 0){		
					int iconID;
					
					while (true){		
						// Rejection sampling: a uniform pick is kept with probability 1 /
						// (frequency + 1). Icons with frequency 0 and 3 are kept at rates 1 and
						// 0.25, so they appear about 80% and 20% of the time. The loop ends once a
						// pick is accepted.
						iconID = Random.Range(0,iconInfo.Length);
						
						float rarity = (int)iconInfo[iconID].frequency + 1;
						
						if ((1/rarity) > Random.value)
							break;
					}

					if (( !iconsSet )) 	reelInfo[r].slotOrder[i].ID = iconID;
			// On rebuilds, slots 0 to 2 take the previous visible icons in reverse, so slot 0
			// holds the old bottom row and slot 2 the old top row. These fill the same screen
			// positions before the spin scrolls down. Reel 1's slot 0 gets prev[5] and slot 2 gets
			// prev[3].
			if (( iconsSet )) 	if (i < 3 )
            {		
					reelInfo[r].slotOrder[i].ID = prevFaceIcons[( r * 3 ) + 2 - i];
            }
						else 	reelInfo[r].slotOrder[i].ID = iconID;
				
					reelInfo[r].slotOrder[i].sprite.GetComponent<SpriteRenderer>().sprite = iconInfo[reelInfo[r].slotOrder[i].ID].sprite;
					// Size comes from the scaled sprite bounds. The x formula centres five
					// columns, placing reel 0 at -2.5 widths and reel 4 at 1.5 widths, and slots
					// stack upward one height apart.
					reelInfo[r].slotOrder[i].size = new Vector2(reelInfo[r].slotOrder[i].sprite.GetComponent<SpriteRenderer>().bounds.extents.x*2,reelInfo[r].slotOrder[i].sprite.GetComponent<SpriteRenderer>().bounds.extents.y*2);
					reelInfo[r].slotOrder[i].sprite.transform.position = new Vector3(r * reelInfo[r].slotOrder[i].size.x - reelInfo[r].slotOrder[i].size.x * 2.5f,reelInfo[r].reel.transform.position.y + i * reelInfo[r].slotOrder[i].size.y,0);
				}
				
				tempObject.transform.parent = reelInfo[r].reel.transform;
			}
			
			// The reel starts one slot lower, which puts slots 0 to 2 in the window. It rests
			// after travelling N - 2 slots: with 20 slots of size 1 it starts at -1 and stops at
			// -18.
			RepositionReel (r,-reelInfo[r].slotOrder[0].size.y);
			reelInfo[r].targetPosition = reelInfo[r].slotOrder[0].size.y * -(iconsPerReel + extraIcons - 2);
		}
		
		// Recording the count keeps Update from rebuilding again next frame.
		prevIconCount = iconsPerReel;
	}
	
	public virtual void  RepositionReel ( int ID,float yPos ){
		Vector3 reelPosition = reelInfo[ID].reel.transform.position;
		reelPosition.y = yPos;
		reelInfo[ID].reel.transform.position = reelPosition;
	}
	
	public virtual void  CreateLine (){
		generatingLine = true;
	}
	
	public virtual void  RemovePreviousReels (){
		if (reelInfo.Length > 0){		
			foreach (ReelInfo id in reelInfo){		
				if (id.slotOrder.Length > 0){		
					int i = 0;		
					
					while (i < id.slotOrder.Length){
						// DestroyImmediate also works in edit mode, where this component runs.
						DestroyImmediate (id.slotOrder[i].sprite);
						i++;
					}
				}
				
				DestroyImmediate (id.reel);
			}
		}
	}

	public virtual void  AddCoins ( float amount,bool increment  ){
		if (userData)
			userData.AddCoins (amount,increment,(int)currentBet + 1);
			
			// totalPayout collects every amount added during the spin, such as line wins, level-up
			// coins and bonus wins, for UpdateTotalWin.
			totalPayout += amount;
	}
	
	public virtual void  AddExperience ( float amount   ){
		if (userData)
			userData.AddExperience (amount);
	}
	
	public virtual void  OnGUI (){
		GUI.skin = slotSkin;
		
		for (int r = 0; r < linesInfo.lineInfo.Length; r++){		
			GUI.skin.label.alignment = TextAnchor.LowerLeft;
			
			// GUI coordinates start at the top-left corner, so the screen y from
			// WorldToScreenPoint is flipped before each numbered line label is drawn.
			Vector3 screenPoint = camera.WorldToScreenPoint (linesInfo.lineInfo[r].lineBoxPosition);			
			Vector2 guiPoint = new Vector2(screenPoint.x,Screen.height - screenPoint.y);
			
			GUI.color = linesInfo.lineInfo[r].thisColor;	
			GUI.DrawTexture(new Rect(guiPoint.x-15,guiPoint.y-10,30,20),linesInfo.lineBlock);
			
			GUI.color = Color.white;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;

			GUI.Label (new Rect (guiPoint.x-25,guiPoint.y-25,50,50), ""+(r + 1));
		}
		
		if (inBonusGame) {
			foreach (BonusItemInfo tempInfo in bonusInfo.bonusItemInfo) {
				if (tempInfo.@object) {
					BonusObjectValue tempObjectValue = tempInfo.@object.GetComponent<BonusObjectValue>();					
					
					if (tempObjectValue.displayValue == true){
						Vector3 screenPoint = bonusInfo.bonusCamera.WorldToScreenPoint (tempInfo.@object.transform.position);
						Vector2 guiPoint = new Vector2(screenPoint.x + 15,Screen.height - screenPoint.y);
						
						// Revealed bonus values fade in as valueOpacity eases toward 1.
						// EndBonusGame resets it to 0.
						tempInfo.valueOpacity = Mathf.Lerp (tempInfo.valueOpacity,1,Time.deltaTime);
						
						GUI.color = new Color(1,1,1,tempInfo.valueOpacity);
						
						GUI.Label (new Rect (guiPoint.x-25,guiPoint.y-15,50,30), ""+tempObjectValue.Value,bonusFontStyle);
					}
				}
			}
		}
		
		GUI.color = Color.white;
		
		if(showPayTable){

			// The pay table scales from a 640-pixel-high layout to an 800-wide panel centred
			// horizontally. At 1280x720 the ratio is 1.125, giving a 900-wide panel at x 190.
			float ratioY = Screen.height/ 640f;			
			GUI.BeginGroup(new Rect((Screen.width - (ratioY * 800))/2,0,ratioY*800,Screen.height), "PayTable","Box");
			GUI.DrawTexture(new Rect(0,0,ratioY * 800,Screen.height),payTableImage);
			if(GUI.Button( new Rect(2.5f,2.5f,40,40),"X"))
				showPayTable = false;
			GUI.EndGroup ();
		}
		
		float width = 0f;
		// Banner images scale with the screen width against a 1280-pixel-wide layout.
		float ratio = (Screen.width/ 1280f);
		float height = 0f;
		float priceWidth = 0f;
		if( showLevelup){
			//在同时显示bigwin的情况下, 覆盖掉bigwin
			if(showBigwin || showBonus){
				showBigwin = false;
				showBonus = false;
			}
			width = levelupImage.width *ratio;
			height = levelupImage.height *ratio;
			priceWidth = bonusPriceImage.width *ratio;
			float priceHeight = bonusPriceImage.height *ratio;
			
			GUI.BeginGroup(new Rect(0,0,Screen.width,Screen.height));			
			GUI.DrawTexture(new Rect(Screen.width/2 - width/2,Screen.height/2 - height/2,width,height),levelupImage);
			GUI.DrawTexture(new Rect(Screen.width/2 - priceWidth/2,Screen.height/2 + 50,priceWidth,priceHeight),bonusPriceImage);			
			GUI.EndGroup();
		}
		
		// The big-win banner is suppressed right after a bonus round so the bonus banner shows
		// alone.
		if(showBigwin && (!justLeftBonusGame)){
			
			width = bigwinImage.width *ratio;
			height = bigwinImage.height *ratio;
			
			GUI.BeginGroup(new Rect(0,0,Screen.width,Screen.height));
			GUI.DrawTexture(new Rect(Screen.width/2 - width/2,Screen.height/2 - height/2,width,height),bigwinImage);	
			GUI.Box(new Rect ( Screen.width/2 - 150 , Screen.height/2+ 70 , 300 , 100) ,lastBigWinnings.ToString());	
			GUI.EndGroup();
		}
		
		if(showBonus){
			width = bonusImage.width *ratio;
			height = bonusImage.height *ratio;
			
			GUI.BeginGroup(new Rect(0,0,Screen.width,Screen.height));
			GUI.DrawTexture(new Rect(Screen.width/2 - width/2,Screen.height/2 - height/2,width,height),bonusImage);	
			GUI.Box(new Rect ( Screen.width/2 - 150 , Screen.height/2+ 70 , 300 , 100) ,lastbonusWinnings.ToString());	
			GUI.EndGroup();
		}
	}
}

/*
 * HUD panel script that drives the in-game top-left display: the powerup timer bar, the score
 * multiplier label, a collection fill bar for either a branding campaign or the active festival,
 * and the boss-fight fill bar. OnEnable picks the active fill object and copies its bar, label and
 * size limits into fields that later calls read. After each pickup, AnimateFillLevel computes a
 * new targetFactor and restarts the FestLevelUpdate coroutine. That coroutine grows the bar by one
 * increment, grants the reward when the bar completes, and then stores targetFactor as
 * formerTargetFactor, which becomes the starting point for the next animation.
 */
using UnityEngine;
using System.Collections;

public class TopLeftPanel : MonoBehaviour
{
	public GUIClickEventReceiver Pause;
	public UISlider panjaFillBar;
	public FestFillObject [] festFillObjects;
	public FestFillObject adItemFillObject;
	public UnityEngine.GameObject powerup_icon;
	public UnityEngine.GameObject powerup_bg;
	public UnityEngine.GameObject Timer_Border;
	public UnityEngine.GameObject Timer_bar;
	public UnityEngine.GameObject Timer_object;
	public UnityEngine.GameObject Multiplier;
	public UnityEngine.GameObject matkiPowerUpIcon;
	public UnityEngine.GameObject [] bossfightExclusionList;
	/// <summary>
	/// Fraction of enemy health already lost, from 0 to 1, that PanjaFillUpdater moves the boss bar
	/// toward.
	/// </summary>
	private float panjaFillTarget;
	public bool ispowerupActive = false;
	public UILabel m_TotalRun;
	public UILabel rewardLabel;

	/// <summary>
	/// Set in both Awake and OnEnable so other scripts reach the panel through
	/// TopLeftPanel.instance.
	/// </summary>
	public static TopLeftPanel instance;
	public AnimationCurve fillCurve;

	[HideInInspector] 
	public GameObject fillHolder;
	[HideInInspector] 
	public UILabel collectionLabel;
	[HideInInspector] 
	public UISprite festFillBar;
	[HideInInspector] 
	public float fillIncrementSize;
	[HideInInspector]
	public float fillDuration = 1f;

	/// <summary>
	/// Powerup length in seconds; Update divides frame time by it to advance currentTime from 0
	/// toward 1.
	/// </summary>
	private float ActivePowerup_duration=0;
	private float currentTime=0;
	/// <summary>
	/// fillMax and fillMin bound the bar's height in pixels, while maxHeight and minHeight bound
	/// its local y position; every fill factor from 0 to 1 is mapped linearly into both ranges.
	/// </summary>
	private int fillMax;
	private int fillMin;
	private int maxHeight;
	private int minHeight;
	private Vector3 positionTarget;
	private int heightTarget;
	/// <summary>
	/// targetFactor is where the current animation ends and formerTargetFactor is where it starts,
	/// both as fractions of a full bar.
	/// </summary>
	private float targetFactor;
	private float formerTargetFactor;
	/// <summary>
	/// Normalised progress of FestLevelUpdate; it is 0 whenever no fill animation is mid-way.
	/// </summary>
	private float festTimer;
	private FestFillObject activeFestFillObject;
	public Animator rewardAnimation;
	public UITexture Home_Greedy_Texture;
	public bool isPanjaAttackActive;
	/// <summary>
	/// Kept so OnEnable can reapply the last value passed to EnableBossfightExclusions.
	/// </summary>
	private bool enableBossfightExclusions = true;

	void Awake()
	{
		positionTarget = new Vector3(0,0,0);
		instance = this;
	}

	void OnDisable()
	{
	}

	void OnEnable()
	{
		// Requires GameManager's enemy to be set, because the boss fill fraction is read here even
		// when no boss fight is active.
		UpdatePanjaFill();
		EnableBossfightExclusions(enableBossfightExclusions);
		instance = this;
		Pause.clickType = ClickType.Pause;
		Multiplier.GetComponent<TweenScale> ().enabled = false;
		Timer_object.SetActive(false);
		matkiPowerUpIcon.SetActive(false);
		// Must run before AnimateFillLevel or ResetToTarget, since it assigns festFillBar,
		// collectionLabel and the size limits that those methods use.
		InitializeFestivalCollection();
	}

	/// <summary>
	/// Starts a timed powerup with the given sprite. Resetting currentTime and the bar's fillAmount
	/// to 0 lets Update refill the bar over the given duration.
	/// </summary>
	public void Active_Powerup(string spriteName, float duration){
		powerup_icon.GetComponent<UISprite>().spriteName = spriteName;
		matkiPowerUpIcon.SetActive (false);
		matkiPowerUpIcon.GetComponent<UISprite> ().enabled = false;
		powerup_bg.SetActive (true);
		currentTime = 0;
		if(Timer_object!=null){
			Timer_object.SetActive(true);	
		}
		Timer_bar.GetComponent<UISprite>().spriteName= "icon-bg1";
		Timer_bar.GetComponent<UISprite>().fillAmount=0f;
		ispowerupActive = true;
		ActivePowerup_duration = duration;
		InGameRightPanel.instance.DisableAll ();
	}

	/// <summary>
	/// Same sequence as Active_Powerup, but the sprite is fixed, the duration comes from the matki
	/// config's flyDuration, and powerup_bg is left as it is.
	/// </summary>
	public void ActivateMatkiPowerup()
	{
		powerup_icon.GetComponent<UISprite>().spriteName = "4xCoin";
		matkiPowerUpIcon.SetActive (false);
		matkiPowerUpIcon.GetComponent<UISprite> ().enabled = false;
		currentTime = 0;
		if(Timer_object!=null){
			Timer_object.SetActive(true);	
		}
		Timer_bar.GetComponent<UISprite>().spriteName= "icon-bg1";
		Timer_bar.GetComponent<UISprite>().fillAmount=0f;
		ispowerupActive = true;
		ActivePowerup_duration = GameManager.instance.festivalsConfig.data.matkiData.flyDuration;
		InGameRightPanel.instance.DisableAll ();
	}

	// Update is called once per frame
	void Update () {
		if (!ispowerupActive) {
			if(Timer_object!=null){
				Timer_object.SetActive(false);	
			}
		} else {
			if(!GameManager.instance._gamePaused){
					// With duration 10, each unpaused second adds 0.1, so the bar is full after 10
					// seconds of play. ispowerupActive is not cleared here, so the timer runs
					// until other code turns it off.
					currentTime = currentTime + Time.deltaTime/ActivePowerup_duration;
					Timer_bar.GetComponent<UISprite>().fillAmount = currentTime;
			}
		}
		// The multiplier is (progression level + 1) × scoreMult, capped at 60 when scoreMult is 2
		// and at 30 otherwise. For example, level 4 gives 5 with scoreMult 1, or 10 with scoreMult
		// 2.
		if(DataManager.instance.scoreMult!=2f)
		{
			Multiplier.GetComponent<UILabel>().text =Mathf.Clamp((DataManager.instance.GetProgressionLevel()+1)*DataManager.instance.scoreMult,0,30).ToString();
		}
		else
		{
			Multiplier.GetComponent<UILabel>().text =Mathf.Clamp((DataManager.instance.GetProgressionLevel()+1)*DataManager.instance.scoreMult,0,60).ToString();
		}
	}
	public void OnGreedyClick(){
	}

	public void AnimateFillLevel(){
		if(GameManager.instance.brandingManager.IsBrandingEnabled){
			// With collectionTarget 5 the increment is 0.2: 3 items give 0.6, and 5 items wrap to
			// 0. In this branding branch the reward label and animation run on every wrap to 0,
			// even when the bar was already empty.
			targetFactor = fillIncrementSize*((GameManager.instance.brandingManager.brandingItemCollected)%(GameManager.instance.brandingManager.collectionTarget));
			if (targetFactor==0f) {
				// A wrap to 0 after progress means the bar just completed, so the target becomes 1
				// to fill it fully. FestLevelUpdate then grants the reward and resets the bar to
				// 0.
				if (formerTargetFactor!=0f) {
					targetFactor = 1f;
				}
				rewardLabel.text = "+"+GameManager.instance.brandingManager.brandingConfig.data.rewardQty.ToString();
				rewardAnimation.SetTrigger("show");
				collectionLabel.text = ((targetFactor)*(GameManager.instance.brandingManager.collectionTarget)).ToString()+"/"+GameManager.instance.brandingManager.collectionTarget;
			}
		}else{
			switch(GameManager.instance.activeFestival){
			case Festival.None:
				break;
			case Festival.Janmasthami:
			case Festival.Santa:
            case Festival.RepublicDay:
				targetFactor = fillIncrementSize*((GameManager.instance.maktiCollected)%(GameManager.instance.festivalsConfig.data.matkiData.collectionTarget));
				if (targetFactor==0f) {
					if (formerTargetFactor!=0f) {
						// On completion, sky coins are queued for flyDuration × flyingSpeed, and
						// the Matki powerup and the player change are triggered at the same moment
						// the bar fills.
						FlyCoinsManager.instance.SetTotalCoinGroupsToSpawn (GameManager.instance.festivalsConfig.data.matkiData.flyDuration*PlayerController.instance.flyingSpeed);
						FlyCoinsManager.instance.SpawnSkyCoins ();
						targetFactor = 1f;
						GameManager.instance.activatePowerUp (PowerUpTypes.Matki, true);
						PlayerController.instance.EnableDisablePlayer (false);
					}
					collectionLabel.text = ((targetFactor)*(GameManager.instance.festivalsConfig.data.matkiData.collectionTarget)).ToString()+"/"+GameManager.instance.festivalsConfig.data.matkiData.collectionTarget;
				}
				break;
			case Festival.IndependenceDay:
			case Festival.Ganesha:
			case Festival.ValentinesDay:
            case Festival.Diwali:
            case Festival.Dussehra:
            case Festival.SpecialEvent:
                targetFactor = fillIncrementSize*((GameManager.instance.modakCollected)%(GameManager.instance.festivalsConfig.data.modakData.collectionTarget));
				if (targetFactor==0f) {
					if (formerTargetFactor!=0f) {
						if(DataManager.instance.getSFXState())
							AudioManager.instance.playSoundEffect (SoundEffects.NanMagnet, 0);
						targetFactor = 1f;
						rewardLabel.text = "+"+GameManager.instance.festivalsConfig.data.modakData.rewardAmount.ToString();
						rewardAnimation.SetTrigger("show");
						collectionLabel.text = ((targetFactor)*(GameManager.instance.festivalsConfig.data.modakData.collectionTarget)).ToString()+"/"+GameManager.instance.festivalsConfig.data.modakData.collectionTarget;
					}
				}
				break;
			}
		}
		// Restarting clears festTimer. Because formerTargetFactor only changes when a run
		// finishes, an interrupted animation starts over from the same starting point. The string
		// form is used so that StopCoroutine can find a coroutine started by name.
		festTimer = 0f;
		StopCoroutine("FestLevelUpdate");
		StartCoroutine("FestLevelUpdate");
	}
	/// <summary>
	/// Invoked 5 seconds after a branding reward to end the player blink started in
	/// FestLevelUpdate.
	/// </summary>
	void DeactivatePlayerBlink()
	{
		PlayerController.instance.DeActivatePlayerBlink(1);
	}

	/// <summary>
	/// Animates the bar over fillDuration seconds of unpaused time, then applies any completion
	/// reward and snaps the bar to targetFactor.
	/// </summary>
	IEnumerator FestLevelUpdate () {
		UpdateCollectionlabel();
		while (festTimer<=1f) {
			if(!GameManager.instance._gamePaused){
				festTimer += (Time.deltaTime/fillDuration);
				// If fillCurve runs from 0 to 1, the bar moves from formerTargetFactor to
				// formerTargetFactor plus one increment. For example, starting from 0.4 with
				// increment 0.2 and the curve at 0.5, the factor is 0.5; with fillMin 10 and
				// fillMax 110, the height is 60.
				float heightFactor = (fillIncrementSize * fillCurve.Evaluate(festTimer)) + formerTargetFactor;
				
				heightTarget = (int)(heightFactor * (fillMax-fillMin) +fillMin);
				festFillBar.SetDimensions(festFillBar.width,heightTarget);
				positionTarget.y = (int)(heightFactor * (maxHeight-minHeight) +minHeight);
				festFillBar.transform.localPosition = positionTarget;
			}
			yield return null;
		}
		festTimer = 0f;
		// Only a completed bar has targetFactor exactly 1. The reward depends on the mode:
		// branding gives an ad reward and a 5-second blink, matki festivals hide the holder, and
		// the other festivals add modakData.rewardAmount coins.
		if (targetFactor == 1f) {
			if(GameManager.instance.brandingManager.IsBrandingEnabled){
				GameManager.instance.brandingManager.GiveAdReward();
				PlayerController.instance.ActivatePlayerBlink();
				Invoke("DeactivatePlayerBlink",5);
			}else{
				switch(GameManager.instance.activeFestival){
				case Festival.None:
					break;
				case Festival.Janmasthami:
				case Festival.Santa:
                case Festival.RepublicDay:
					fillHolder.SetActive (false);
					break;
				case Festival.IndependenceDay:
				case Festival.Ganesha:
				case Festival.ValentinesDay:
                case Festival.Diwali:
                case Festival.Dussehra:
                case Festival.SpecialEvent: 
					DataManager.instance.addToCoins (GameManager.instance.festivalsConfig.data.modakData.rewardAmount);
					break;
				}
			}
			targetFactor = 0f;
		}
		// Saving the end point here makes the next animation start from where this one stopped.
		formerTargetFactor = targetFactor;
		heightTarget = (int)(targetFactor * (fillMax-fillMin) +fillMin);
		festFillBar.SetDimensions(festFillBar.width,heightTarget);
		positionTarget.y = (int)(targetFactor * (maxHeight-minHeight) +minHeight);
		festFillBar.transform.localPosition = positionTarget;
		UpdateCollectionlabel();
	}

	/// <summary>
	/// The label shows targetFactor scaled back to an item count. For example, 0.6 with target 5
	/// shows "3/5", and a completed bar shows "5/5" until the reset call at the end of
	/// FestLevelUpdate updates it.
	/// </summary>
	void UpdateCollectionlabel(){
		if(GameManager.instance.brandingManager.IsBrandingEnabled){
			collectionLabel.text = ((targetFactor)*(GameManager.instance.brandingManager.collectionTarget)).ToString()+"/"+GameManager.instance.brandingManager.collectionTarget;
		}else{
			switch(GameManager.instance.activeFestival){
			case Festival.None:
				break;
			case Festival.Janmasthami:
			case Festival.Santa:
            case Festival.RepublicDay:
					collectionLabel.text = ((targetFactor)*(GameManager.instance.festivalsConfig.data.matkiData.collectionTarget)).ToString()+"/"+GameManager.instance.festivalsConfig.data.matkiData.collectionTarget;
				break;
			case Festival.IndependenceDay:
			case Festival.Ganesha:
			case Festival.ValentinesDay:
            case Festival.Diwali:
            case Festival.Dussehra:
            case Festival.SpecialEvent:
					collectionLabel.text = ((targetFactor)*(GameManager.instance.festivalsConfig.data.modakData.collectionTarget)).ToString()+"/"+GameManager.instance.festivalsConfig.data.modakData.collectionTarget;
				break;
			}
		}
	}

	/// <summary>
	/// Snaps the bar to the current collected count with no animation. With Festival.None and no
	/// branding, targetFactor keeps its previous value.
	/// </summary>
	public void ResetToTarget(){
		if(GameManager.instance.brandingManager.IsBrandingEnabled){
			targetFactor = fillIncrementSize*((GameManager.instance.brandingManager.brandingItemCollected)%(GameManager.instance.brandingManager.collectionTarget));
		}else{
			switch(GameManager.instance.activeFestival){
			case Festival.None:
				break;
			case Festival.Janmasthami:
			case Festival.Santa:
            case Festival.RepublicDay:
					targetFactor = fillIncrementSize*((GameManager.instance.maktiCollected)%(GameManager.instance.festivalsConfig.data.matkiData.collectionTarget));
				break;
			case Festival.IndependenceDay:
			case Festival.Ganesha:
			case Festival.ValentinesDay:
            case Festival.Diwali:
            case Festival.Dussehra:
            case Festival.SpecialEvent:
                targetFactor = fillIncrementSize*((GameManager.instance.modakCollected)%(GameManager.instance.festivalsConfig.data.modakData.collectionTarget));
				break;
			}
		}
		heightTarget = (int)(targetFactor * (fillMax-fillMin) +fillMin);
		festFillBar.SetDimensions(festFillBar.width,heightTarget);
		positionTarget.y = (int)(targetFactor * (maxHeight-minHeight) +minHeight);
		festFillBar.transform.localPosition = positionTarget;
	}

	/// <summary>
	/// Size limits and UI references are copied only when branding or a festival is active;
	/// otherwise the earlier values stay. Each mode takes its own fill duration, and sets the
	/// increment to 1 / collectionTarget.
	/// </summary>
	void InitializeFestivalCollection(){
		SelectActiveFillObject();
		if(GameManager.instance.brandingManager.IsBrandingEnabled||GameManager.instance.activeFestival!=Festival.None){
			fillMax = activeFestFillObject.marginMax;
			fillMin = activeFestFillObject.marginMin;
			maxHeight = activeFestFillObject.heightMax;
			minHeight = activeFestFillObject.heightMin;
			fillHolder = activeFestFillObject.fillObjectHolder;
			festFillBar = activeFestFillObject.fillBar;
			collectionLabel = activeFestFillObject.collectionLabel;
		}
		if(GameManager.instance.brandingManager.IsBrandingEnabled){
			fillDuration = GameManager.instance.brandingManager.fillDuration;
			fillIncrementSize = 1f/GameManager.instance.brandingManager.collectionTarget;
			OnFestival(GameManager.instance.brandingManager.brandingItemCollected,GameManager.instance.brandingManager.collectionTarget);
		}else{
			switch(GameManager.instance.activeFestival){
			case Festival.None:
				break;
			case Festival.Janmasthami:
			case Festival.Santa:
			case Festival.RepublicDay:
				rewardAnimation.gameObject.SetActive(false);
				fillDuration = GameManager.instance.festivalsConfig.data.matkiData.fillDuration;
				fillIncrementSize = 1f/GameManager.instance.festivalsConfig.data.matkiData.collectionTarget;
				OnFestival(GameManager.instance.maktiCollected,GameManager.instance.festivalsConfig.data.matkiData.collectionTarget);
				break;
			case Festival.IndependenceDay:
			case Festival.Ganesha:
			case Festival.ValentinesDay:
            case Festival.Diwali:
            case Festival.Dussehra:
            case Festival.SpecialEvent:
                    rewardLabel.text = "+"+GameManager.instance.festivalsConfig.data.modakData.rewardAmount.ToString();
				fillDuration = GameManager.instance.festivalsConfig.data.modakData.fillDuration;
				fillIncrementSize = 1f/GameManager.instance.festivalsConfig.data.modakData.collectionTarget;
				OnFestival(GameManager.instance.modakCollected,GameManager.instance.festivalsConfig.data.modakData.collectionTarget);
				break;
			}
		}
	}

	void OnFestival(int collected, int collectionTarget){
		// With 7 items collected and a target of 5, the remainder is 2, so targetFactor is 0.4 and
		// formerTargetFactor is 0.2, one increment lower. With a remainder of 0,
		// formerTargetFactor is not changed here.
		targetFactor = fillIncrementSize*((collected)%(collectionTarget));
		if(targetFactor!=0f){
			formerTargetFactor = fillIncrementSize*((collected)%(collectionTarget)-1);
		}
		collectionLabel.text = ((targetFactor)*(collectionTarget)).ToString()+"/"+collectionTarget;
		if(targetFactor==1f){
			formerTargetFactor = 0f;
		}
		// On a fresh enable festTimer is 0, so the bar snaps into place. If an animation was
		// mid-way, the coroutine is started again from its current festTimer.
		if(festTimer == 0 || festTimer == 1f){
			ResetToTarget();
		}else{
			StartCoroutine("FestLevelUpdate");
		}
	}

	/// <summary>
	/// With branding on, the ad item object is used and every festival object is hidden. Otherwise
	/// the last festFillObjects entry whose festival matches is shown and the rest are hidden. If
	/// nothing matches, activeFestFillObject keeps its previous value.
	/// </summary>
	void SelectActiveFillObject(){
		if (GameManager.instance.brandingManager.IsBrandingEnabled) {
			activeFestFillObject = adItemFillObject;
			activeFestFillObject.fillBar.enabled = true;
			activeFestFillObject.fillBG.enabled = true;
			activeFestFillObject.collectionLabel.enabled = true;
			activeFestFillObject.festImage.enabled = true;
			activeFestFillObject.fillObjectHolder.SetActive(true);
		}else{
			adItemFillObject.fillObjectHolder.SetActive(false);
		}
		for(int i=0;i<festFillObjects.Length;i++){
			if(festFillObjects[i].festival==GameManager.instance.activeFestival&&!GameManager.instance.brandingManager.IsBrandingEnabled){
				activeFestFillObject = festFillObjects[i];
				activeFestFillObject.fillBar.enabled = true;
				activeFestFillObject.fillBG.enabled = true;
				activeFestFillObject.collectionLabel.enabled = true;
				activeFestFillObject.festImage.enabled = true;
				activeFestFillObject.fillObjectHolder.SetActive(true);
			}else{
				festFillObjects[i].fillBar.enabled = false;
				festFillObjects[i].fillBG.enabled = false;
				festFillObjects[i].collectionLabel.enabled = false;
				festFillObjects[i].festImage.enabled = false;
				festFillObjects[i].fillObjectHolder.SetActive(false);
			}
		}
	}

	public void UpdatePanjaFill(){
		if(!isPanjaAttackActive){
			// The cast gives a fractional result: health 200 and currentHealth 150 give 0.25. The
			// whole update is skipped while a panja attack is running.
			panjaFillTarget = ((float)GameManager.instance.enemy.health - GameManager.instance.enemy.currentHealth)/GameManager.instance.enemy.health;
			if(GameManager.instance.isBossFightActive){
				panjaFillBar.gameObject.SetActive(true);
				StartCoroutine("PanjaFillUpdater");
			}else{
				panjaFillBar.gameObject.SetActive(false);
			}
		}
	}

	public void EnableBossfightExclusions(bool enable){
		enableBossfightExclusions = enable;
		for(int i=0;i<bossfightExclusionList.Length;i++){
			bossfightExclusionList[i].SetActive(enable);
		}
	}

	/// <summary>
	/// Raises the slider by deltaTime / health each unpaused frame, so a full bar takes health
	/// seconds. With health 200, reaching 0.25 takes 50 seconds. The bar then snaps exactly to the
	/// target.
	/// </summary>
	IEnumerator PanjaFillUpdater () {
		while (panjaFillBar.value<panjaFillTarget) {
			if(!GameManager.instance._gamePaused){
				panjaFillBar.value += (Time.deltaTime/GameManager.instance.enemy.health);
			}
			yield return null;
		}
		panjaFillBar.value = panjaFillTarget;
		// A full bar starts the panja fight sequence, hides the bar, and sets isPanjaAttackActive,
		// which blocks UpdatePanjaFill until other code clears it.
		if(panjaFillTarget==1f){
			isPanjaAttackActive = true;
			GameManager.instance.PlayPanjaFightSequence();
			panjaFillBar.gameObject.SetActive(false);
			panjaFillTarget = 0f;
		}
	}
	/// <summary>
	/// Shows the reward popup and credits the boss-fight reward from GameManager as coins in one
	/// step, so the number displayed matches the amount added.
	/// </summary>
	public void DispenseReward(){
		rewardAnimation.gameObject.SetActive(true);
		rewardAnimation.SetTrigger("show");
		int rewardAmount = GameManager.instance.GetBossFightReward();
		rewardLabel.text = "+"+rewardAmount.ToString();
		DataManager.instance.addToCoins (rewardAmount);
	}
}

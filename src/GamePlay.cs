 /*
  * Runs one round of a landing game as a Unity component. Start loads textures, scales every rect
  * from an 800x480 layout to the screen and wires up the button callbacks. Update and OnGUI then
  * both branch on the shared GameModel._GameState. In the standing state, sliding panels let the
  * player pick classic, target or timer play. The playing state updates the aircraft list, tests
  * pairs for crashes, removes landed craft for score and spawns replacements; the paused state
  * shows resume, restart, share and sound buttons. Target level, stars, plane limit and game mode
  * persist in PlayerPrefs, and static fields such as isCheckFirst carry a target run into the
  * reloaded scene.
  */
 using UnityEngine;
using System;
using System.Collections;

public class GamePlay : MonoBehaviour
{
	
	/// <summary>
	/// Ids given to the three pause-menu buttons and matched in PausedButtonPressedEvent; RESUME is
	/// also the id that Story_Button_Event treats as a banner click.
	/// </summary>
	private const int RESUME = 1;
	private const int NEW = 2;
	private const int SHARE = 3;
	
	/// <summary>
	/// Ids for the mode, OK and setting buttons, all routed to Standing_Button_Event.
	/// </summary>
	private const int CLASSIC = 1;
	private const int TARGET = 2;
	private const int TIMER = 3;
	private const int OK = 4;
	private const int SETTING = 5;
	
	private const int TIME1 = 1;
	private const int TIME2 = 2;
	private const int TIME3 = 3;
	private const int TIME4 = 4;
	private const int TIME5 = 5;
	
	[SerializeField] private AudioClip[] _SoundClip;
	
	private Texture2D _TextureBlackBg;
	private Texture2D mTextureFrame;
	
	private Texture2D mTextureBackground;
	private Texture2D mTexturePausedBg;
	private Texture2D mTextureChain;
	private Texture2D mTextureOvertext;
	private Texture2D mTextureScore;
	private Texture2D mTextureScore2;
	private Texture2D mTextureTimerScore;
	private Texture2D mTextureMode;
	private Texture2D mTextureBlack;
	private Texture2D mTextureHelp;
	private Texture2D mTextureGameover;
	private Texture2D mTextureComplete;
	private Texture2D mTextureSpeed;
	private Texture2D mTextureTarget;
	private Texture2D mTextureHigh;
	
	private Rect mRectHigh;
	private Rect mRectFrame;
	private Rect mRectSpeed2;
	private Rect mRectBackground;
	private Rect mRectChain1;
	private Rect mRectChain2;
	private Rect mRectOvertext;
	private Rect mRectScore;
	private Rect mRectMode;
	private Rect mRectTarget;
	private Rect mRectTimer;
	private Rect mRectSpeed;
	private Rect mRectSettingMode;
	private Rect mRectGameover;
	private Rect mRectComplete;
	
	
	
	private int mDrawScore;
	/// <summary>
	/// Static, so it survives scene loads; Start resets it to zero for each round and Update raises
	/// it once per removed aircraft.
	/// </summary>
	public static int mGameScore=0;
	public static int mBoundaryNo;
	private AudioPlayer mBoomSound;
	private ParticleEmitter [] _Particle;
	private ParticleEmitter[] _ParticleWater;
	
	private GuiButton mStoryButton;
	private GuiButton mButtonTargetMode;
	private GuiButton mButtonUnlimitedMode;
	private GuiButton mButtonTimerMode;
	private GuiButton mButtonOK; 
	private GuiButton mButtonSpeed;
	private GuiButton mButtonSetting;
	private GuiButton mButtonSoundOn;
	private GuiButton mButtonSoundOff;
	
	/// <summary>
	/// Five timer-length buttons, four plane-limit choices and three pause-menu buttons, all filled
	/// in Start.
	/// </summary>
	private GuiButton [] mButtonTimer = new GuiButton[5];
	private GuiButton [] mButtonSettingMode = new GuiButton[4];
	private GuiButton []mPausedButton = new GuiButton[3];
	
	private RateusPopup _RateUsPopup;
	/// <summary>
	/// Landings needed in target mode: five times the stored "Target" level.
	/// </summary>
	private int mTargetScore;
	private bool isSettingShow;
	
	private bool isHelp = true;
	




	private GUIStyle mFont;
	private GUIStyle mScoreFont;
	private AudioPlayer _mPlayer;
	private AudioPlayer _mHeliCopterSound;
	public static bool isSpeed;
	public static bool isCheckFirst;
	/// <summary>
	/// Seconds left in timer mode. GameTimer lowers it once per elapsed second in every mode, but
	/// only timer mode ends the round when it reaches zero.
	/// </summary>
	private int mTimerToComp = 5;
	private int isSelected;
	
	public static int Mode;
	private bool isFirst;
	private bool isRing;

	/// <summary>
	/// Classic and Target match the button ids; Time1 to Time5 are the timer button ids 1 to 5 plus
	/// two, as set in Time_Button_Pressed.
	/// </summary>
	public enum GameStateMode
	{
		Classic = 1,
		Target = 2,
		Time1=3,
		Time2=4,
		Time3=5,
		Time4=6,
		Time5=7,
	}
	
	public static GameStateMode mGameStateMode;
	
	
	/// <summary>
	/// Aircraft currently in play: Update updates, collision-tests and removes entries, and
	/// GameTimer adds them.
	/// </summary>
	private System.Collections.Generic.List<PlanSuper>mListPlane = new System.Collections.Generic.List<PlanSuper>();
	
	private int mSelect;
	private int maxPlane;
	private int mStar;
	private string CheckControl;
	
	private int mCount;
	private bool isGameOver;
	private bool isGameComplete;
	private bool isMoveStart;
	private bool isTargetMode;
	private bool isMoveStartTarget;
	private bool isTimerMode;
	private bool isGameBoomSound;
	private bool isPlay;
	private string Sound;
	/// <summary>
	/// While set, the per-aircraft updates are frozen; a crash, a finished round or the high-score
	/// popup sets it.
	/// </summary>
	private bool isStopUpdate;
	/// <summary>
	/// Rotates the pause-screen banner. It is created in Start, started when the game pauses, and
	/// stopped on resume, restart or share.
	/// </summary>
	private IEnumerator _mTimerEnumerator;
	private int LocalHigh;
	private string Congrats;
	
	private Vector2 position = new Vector2();


	void Start()
	{
	 
		isFirst=false;
		mFont = new GUIStyle();
		// Font sizes scale with screen width from an 800-pixel base using integer math: at 1280
		// wide, 30*1280/800 gives 48.
		mFont.fontSize = 30*Screen.width/800;
		
		Font font = (Font) Resources.Load ("Font/SHOWG",typeof(Font));
		
		mFont.font =font ;
		
		mScoreFont = new GUIStyle();
		mScoreFont.fontSize = 25*Screen.width/800;
		
		 // One-pixel translucent black texture, stretched over the screen behind the mode panels.
		 _TextureBlackBg = new Texture2D (1, 1);
		 _TextureBlackBg.SetPixel (1, 1, Color.black*0.65f);
		 _TextureBlackBg.Apply ();
		 // Every child emitter is switched off at start; _Particle[0] is the crash effect that
		 // Update positions.
		 _Particle = GetComponentsInChildren<ParticleEmitter>();
		 
		 for (int i = 0; i < _Particle.Length; i++) {
		 	_Particle [i].emit = false;
		 }
		 
		 	// Filled by the same child lookup as _Particle.
		 	_ParticleWater = GetComponentsInChildren<ParticleEmitter>();
		 
		 for (int i = 0; i < _Particle.Length; i++) {
		 	_ParticleWater [i].emit = false;
		 }
		 
		 mBoomSound = GameObject.FindGameObjectWithTag ("AudioPlayer").GetComponent<AudioPlayer> ();
		 
		 
		 _mPlayer = GameObject.FindGameObjectWithTag ("Audio").GetComponent<AudioPlayer> ();
		 
		 _mHeliCopterSound = GameObject.FindGameObjectWithTag ("HelicopterSound").GetComponent<AudioPlayer> ();
		 	
		 
		 

		// Score and display counter start at zero; the target branch below overwrites mDrawScore
		// with the goal.
		mGameScore=0;
		mDrawScore=0;
		GameModel.getLevelCriteria (SelectBG.mSelectScreen);
		GameModel.getLevelCriteria (SelectBG.mSelectScreen - 1);
		mRectBackground = new Rect (0, 0, Screen.width, Screen.height);
	
		
		mTextureGameover = Resources.Load("GameOver/bg1") as Texture2D;
		mTextureComplete = Resources.Load("GameOver/bg2") as Texture2D;


		// The game-over and complete panels start centered horizontally but one scaled height
		// above the screen, so Update can slide them down.
		mRectGameover = new Rect ((Screen.width - ScaleX (mTextureGameover.width))/2, ScaleY (-mTextureGameover.height), ScaleX (mTextureGameover.width), ScaleY (mTextureGameover.height));
		mRectComplete = new Rect ((Screen.width - ScaleX (mTextureComplete.width))/2, ScaleY (-mTextureComplete.height), ScaleX (mTextureComplete.width), ScaleY (mTextureComplete.height));
		
		
		

		mTextureMode = Resources.Load("GameScreen/mode") as Texture2D;
		mTextureTarget = Resources.Load("GameScreen/mode1") as Texture2D;
		// The three mode panels start one scaled width left of the screen, vertically centered,
		// and Update slides them in.
		mRectMode = new Rect (ScaleX (-mTextureMode.width), (Screen.height - ScaleY (mTextureMode.height))/2, ScaleX (mTextureMode.width), ScaleY (mTextureMode.height));
		mRectTarget = new Rect (ScaleX (-mTextureMode.width), (Screen.height - ScaleY (mTextureMode.height))/2, ScaleX (mTextureMode.width), ScaleY (mTextureMode.height));
		mRectTimer = new Rect (ScaleX (-mTextureMode.width), (Screen.height - ScaleY (mTextureMode.height))/2, ScaleX (mTextureMode.width), ScaleY (mTextureMode.height));
		
		mTextureScore = Resources.Load("GameScreen/scorestrip") as Texture2D;
		mRectScore = new Rect (ScaleX (2), ScaleY (0), ScaleX (mTextureScore.width), ScaleY (mTextureScore.height));
		
		mTextureScore2 = Resources.Load("GameScreen/scorestrip2") as Texture2D;
		mTextureTimerScore = Resources.Load("GameScreen/plane-strip") as Texture2D;
		
		
		mRectSettingMode = new Rect ((Screen.width - ScaleX (mTextureMode.width))/2, (Screen.height - ScaleY (mTextureMode.height))/2, ScaleX (mTextureMode.width), ScaleY (mTextureMode.height));
		
		
		mTexturePausedBg =  Resources.Load("pause/pauseBg") as Texture2D;
		
		mTextureChain =  Resources.Load("GameOver/chain") as Texture2D;
		// Values such as 544 and 81 are positions in the 800x480 layout and pass through ScaleX
		// and ScaleY.
		mRectChain1 =  new Rect (ScaleX (544), ScaleY (81), ScaleX (mTextureChain.width), ScaleY (mTextureChain.height));
		mRectChain2 =  new Rect (ScaleX (670), ScaleY (81), ScaleX (mTextureChain.width), ScaleY (mTextureChain.height));
		
		mTextureOvertext =  Resources.Load("pause/4") as Texture2D;
		mRectOvertext = new Rect (ScaleX (0), ScaleY (0), ScaleX (mTextureOvertext.width), ScaleY (mTextureOvertext.height));
		
		
		
		mTextureHigh = Resources.Load("GameScreen/high") as Texture2D;
		mRectHigh = new Rect ((Screen.width - ScaleX (mTextureHigh.width))/2, ScaleY (-mTextureHigh.height), ScaleX (mTextureHigh.width), ScaleY (mTextureHigh.height));
		
		
		mTextureFrame= Resources.Load("pause/Frame") as Texture2D;
		mRectFrame= new Rect (ScaleX (17), (Screen.height - ScaleY (mTextureFrame.height))/2, ScaleX (mTextureFrame.width), ScaleY(mTextureFrame.height));
			
		
		
		
		
		
		// The banner's image comes from ZneGifLoader and is swapped periodically by StartTimer
		// while paused.
		mStoryButton = new GuiButton("pause/banner",0,0, 1);
		GameObject gObject = GameObject.FindGameObjectWithTag ("ZneGifLoader");
		ZneGifLoader loader = gObject.GetComponent<ZneGifLoader> ();
		mStoryButton._ButtonNormal = loader.GetAdsFirstBanner ();
		mStoryButton.X = ScaleX (40);
		mStoryButton.Y = (Screen.height - mStoryButton.Height)/2;
		mStoryButton.ButtonPressedEvent+=Story_Button_Event;
		
		
		
		// The sound-on (id 1) and sound-off (id 2) buttons share one bottom-right spot. OnGUI
		// draws, and Update polls, only the one that fits the current sound setting.
		mButtonSoundOn = new GuiButton ("pause/sound",0,0, 1);
		mButtonSoundOn.X=Screen.width - mButtonSoundOn.Width-15;
		mButtonSoundOn.Y=Screen.height - mButtonSoundOn.Height-10;
		mButtonSoundOn.ButtonPressedEvent+= Sound_Button_Event;
		
		mButtonSoundOff = new GuiButton ("pause/ccc",0,0, 2);
		mButtonSoundOff.X=Screen.width - mButtonSoundOn.Width-15;
		mButtonSoundOff.Y=Screen.height - mButtonSoundOn.Height-10;
		mButtonSoundOff.ButtonPressedEvent+= Sound_Button_Event;
		
		
		mButtonTargetMode = new GuiButton("GameScreen/target",0,0, TARGET);
		mButtonUnlimitedMode = new GuiButton("GameScreen/unlimited",0,0, CLASSIC);
		mButtonTimerMode = new GuiButton("GameScreen/timer",0,0, TIMER);
		
		
		
		// These are initial positions only; Update recomputes them every standing frame because
		// mRectMode moves. All three are centered using the target button's width.
		mButtonTargetMode.X = mRectMode.x+ (mRectMode.width-mButtonTargetMode.Width)/2;
		mButtonTargetMode.Y = mRectMode.y+ ScaleY (124);
		
		mButtonUnlimitedMode.X = mRectMode.x + (mRectMode.width-mButtonTargetMode.Width)/2;
		mButtonUnlimitedMode.Y = mRectMode.y+ ScaleY (28);
		
		mButtonTimerMode.X = mRectMode.x+ (mRectMode.width-mButtonTargetMode.Width)/2;
		mButtonTimerMode.Y = mRectMode.y+ ScaleY (220);
		
		mButtonTargetMode.ButtonPressedEvent+= Standing_Button_Event;
		mButtonUnlimitedMode.ButtonPressedEvent+= Standing_Button_Event;
		mButtonTimerMode.ButtonPressedEvent+= Standing_Button_Event;
		
		
		
		
		mButtonOK = new GuiButton("GameScreen/ok",0,0, OK);
		mButtonOK.X = mRectTarget.x + (mRectTarget.width-mButtonOK.Width)/2;
		// Update replaces this position, placing the OK button ScaleY(258) below the top of the
		// target panel.
		mButtonOK.Y = mRectTarget.y-mButtonOK.Width-10;
		mButtonOK.ButtonPressedEvent+= Standing_Button_Event;
		
		
		
		mButtonSetting = new GuiButton("GameScreen/setting",0,0, SETTING);
		mButtonSetting.X = Screen.width - (mButtonSetting.Width+ScaleX (10));
		mButtonSetting.Y = ScaleY (10);
		mButtonSetting.ButtonPressedEvent+= Standing_Button_Event;
		
		mButtonSpeed = new GuiButton("GameScreen/speed",0,0, 1);
		mButtonSpeed.X = Screen.width - (mButtonSpeed.Width+ScaleX (10));
		mButtonSpeed.Y = ScaleY (30);
		
		
		mTextureSpeed = Resources.Load ("GameScreen/speed") as Texture2D;
		mRectSpeed2 = new Rect (ScaleX (686), ScaleY (408), ScaleX (mTextureSpeed.width), ScaleY (mTextureSpeed.height));
		
		int sYpos =  (int)mRectTimer.y;
		

		// Spreads the five timer buttons over the panel height with equal gaps, treating each
		// button's width as its height. Update later overrides these positions with fixed offsets.
		for (int i = 0; i < mButtonTimer.Length; i ++) {
			mButtonTimer[i] = new GuiButton("GameScreen/timeButton/" + (i + 1) ,0,0, i+1);
			int height = (int) (mRectTimer.height - (mButtonTimer[i].Width * 5));
			height = height / 6;
			sYpos+=height;
			mButtonTimer[i].X = mRectTimer.x+ (mRectTimer.width - mButtonTimer[i].Width)/2 - ScaleX (20);
			mButtonTimer[i].Y = ScaleY (sYpos)-ScaleY (5);
			sYpos+=(int) mButtonTimer[i].Width;
			mButtonTimer[i].ButtonPressedEvent+= Time_Button_Pressed;
		}
		
		
			
		
		// Creates the four plane-limit buttons inside the settings panel.
		LoadSettingButton ();
		
		
	
		//Default Add Single Air Plane
		mListPlane.Add(new AirPlane(1));
		
		//Load Paused Button
		PausedButton ();
		
		_RateUsPopup = new RateusPopup();
		
		
		// Saved choices carried between rounds: the game-mode index, the plane limit (default 7)
		// and the star count.
		GameModel.GameMode = PlayerPrefs.GetInt ("GameMode", 0);
		maxPlane = PlayerPrefs.GetInt ("MaxPlaneOnScreen", 7);
		mStar = PlayerPrefs.GetInt ("UnLockStar", 0);
		mMaxPlaneOnScreen=maxPlane;
		

		// Every round opens in the standing state, so a mode panel is shown first.
		GameModel._GameState=GameModel.GameState.GameStateStanding;
		
		
		// isCheckFirst is set when a target round completes and the scene reloads. The new round
		// then skips the mode panel, stays in target mode and shows the next goal; for example,
		// stored level 3 gives 15 landings.
		if (isCheckFirst == true) {
			GameModel.GameMode = PlayerPrefs.GetInt ("GameMode", 0);
			maxPlane = PlayerPrefs.GetInt ("MaxPlaneOnScreen", 7);
			mMaxPlaneOnScreen=maxPlane;
			
			isTargetMode = true;
			mTargetScore = PlayerPrefs.GetInt ("Target",2)*5;
			mDrawScore = mTargetScore;
		}
		
		// Only created here; Update starts it when the game pauses.
		_mTimerEnumerator = StartTimer();
		
		
	}
	
	/// <summary>
	/// Opens the click-through address supplied by ZneGifLoader for the banner currently shown.
	/// </summary>
	private void Story_Button_Event (int aId)
	{
		switch (aId) {
		case RESUME:
			GameObject gObject = GameObject.FindGameObjectWithTag ("ZneGifLoader");
			ZneGifLoader loader = gObject.GetComponent<ZneGifLoader> ();
			AlertHandlerPlugin.GetInstance().OpenUrl (loader.GetClickUrl ());
			break;
			
		}
	}
	
	
	/// <summary>
	/// Places four buttons in one column at fixed layout offsets inside the settings panel. Each
	/// has a normal image and an "a" image, and OnGUI sets each button's state from the saved mode
	/// before drawing it.
	/// </summary>
	private void LoadSettingButton ()
	{
		float []x = {mRectSettingMode.x + ScaleX (109), mRectSettingMode.x + ScaleX (109), mRectSettingMode.x + ScaleX (109), mRectSettingMode.x + ScaleX (109)};
		float []y = {mRectSettingMode.y + ScaleY (25), mRectSettingMode.y + ScaleY (94), mRectSettingMode.y + ScaleY (165), mRectSettingMode.y + ScaleY (235)};
		
		for (int i = 0; i < mButtonSettingMode.Length; i ++) {
			mButtonSettingMode[i] = new GuiButton("GameScreen/setting/" + (i+1) , "GameScreen/setting/" + (i+1) + "a",0,0, i+1);
			mButtonSettingMode[i].X = x[i];
			mButtonSettingMode[i].Y = y[i];
			mButtonSettingMode[i].ButtonPressedEvent+= Setting_Button_Event;
			mButtonSettingMode[i].ButtonState = 1;
		}
	}


	/// <summary>
	/// Tracks whether the first touch is holding the speed icon. A touch that begins inside
	/// mRectSpeed2 sets the static isSpeed, and the end of that touch clears it. Touch y is flipped
	/// to match GUI coordinates, which grow downward.
	/// </summary>
	public void HandleSpeed ()
	{
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			position = new Vector2(touch.position.x, Screen.height - touch.position.y);
			switch (touch.phase) {
			case TouchPhase.Began:
				if (mRectSpeed2.Contains (position)) {
					isSpeed = true;
				}
				break;
			
			case TouchPhase.Ended:
				if (isSpeed) {
					isSpeed=false;
				}break;
			}
		}
	}
	
	/// <summary>
	/// Stores the chosen mode index (id minus one, so 0 to 3), which OnGUI uses to highlight the
	/// chosen button, then closes the panel.
	/// </summary>
	private void Setting_Button_Event (int aId)
	{
		CheckControl="Control Inside the Event";
		GameModel.GameMode = aId - 1;
		PlayerPrefs.SetInt ("GameMode", GameModel.GameMode);
		
		// Setting ids 1 to 4 give 6, 8, 10 and 12 aircraft, kept in maxPlane, which Update copies to
		// mMaxPlaneOnScreen every frame, and stored for the next load.
		mMaxPlaneOnScreen = 6 + (aId - 1) * 2;
		maxPlane = mMaxPlaneOnScreen;
		PlayerPrefs.SetInt ("MaxPlaneOnScreen", mMaxPlaneOnScreen);
		isSettingShow = false;
	}
	
	/// <summary>
	/// Id 1 turns sound on and starts the music player; id 2 turns it off. Pressing the button for
	/// the state already in force does nothing.
	/// </summary>
	private void Sound_Button_Event (int aId)
	{
		switch (aId)
		{
			case 1:
			if (GameModel._isSoundEnabled == false) {
				GameModel._isSoundEnabled = true;
				_mPlayer.PlaySound ();
			}
			break;
			
			
			case 2:
			if (GameModel._isSoundEnabled == true) {
				
				GameModel._isSoundEnabled = false;
				_mPlayer.StopSound ();
			}
			break;
		}
	}
	
	
	
	/// <summary>
	/// A timer button with id n gives n minutes: id 3 sets 180 seconds and mode Time3 (value 5).
	/// Setting isMoveStartTarget slides the timer panel off screen, after which Update starts play.
	/// </summary>
	private void Time_Button_Pressed (int aId)
	{
		mTimerToComp = aId * 60;
		isMoveStartTarget = true;
		mGameStateMode = (GameStateMode)(aId + 2);
	}
	
	
	
	
	/// <summary>
	/// CLASSIC starts play at once. TARGET and TIMER set isMoveStart, so the mode panel slides away
	/// while the matching second panel slides in; OK then sends that panel off.
	/// </summary>
	private void Standing_Button_Event (int aId)
	{

		switch (aId) {
		case CLASSIC:
			GameModel._GameState = GameModel.GameState.GameStatePlaying;
			break;
		case TARGET:
			mGameStateMode = GameStateMode.Target;
			isTargetMode = true;
			isMoveStart = true;
			mTargetScore = PlayerPrefs.GetInt ("Target",2)*5;
			mDrawScore = mTargetScore;
			break;
		case TIMER:
			isTargetMode = false;
			isMoveStart = true;
			isTimerMode = true;
			// Overwritten by Time_Button_Pressed once a length is picked.
			mTimerToComp = 1;
			mDrawScore = mTimerToComp;
			break;
		case OK: //Target Start
			isMoveStartTarget = true;
			break;
		case SETTING:
			//Setting Button
			isSettingShow = true;
			break;
		}
	}
	
	/// <summary>
	/// Three pause buttons in one column at layout x 520.
	/// </summary>
	private void PausedButton ()
	{
		int []aId = {RESUME, NEW, SHARE};
		int []x = {520, 520, 520};
		int [] y ={153,231, 307 };
		for (int i = 0; i < mPausedButton.Length; i++) {
			mPausedButton [i] = new GuiButton ("pause/" + (i + 1), 0, 0, aId[i]);
			mPausedButton [i].X = ScaleX (x [i]);
			mPausedButton [i].Y = ScaleY (y[i]);
			mPausedButton [i].ButtonPressedEvent+= PausedButtonPressedEvent;
		}
	}
	
	/// <summary>
	/// Resume and restart replay the music if sound is on and stop the banner coroutine. Restart
	/// also clears isCheckFirst, so the reloaded scene shows the mode panel again. Share starts the
	/// share coroutine by name, and only when none is running.
	/// </summary>
	private void PausedButtonPressedEvent (int aId)
	{
		switch (aId) {
		
		case RESUME:
			
			if (GameModel._isSoundEnabled == true)
			{
				_mPlayer.PlaySound();
			}
			StopCoroutine(_mTimerEnumerator);
			GameModel._GameState = GameModel.GameState.GameStatePlaying;
			break;
		case NEW:
			isCheckFirst=false;
			if (GameModel._isSoundEnabled == true)
			{
				_mPlayer.PlaySound();
			}
			StopCoroutine(_mTimerEnumerator);
			Application.LoadLevel("GamePlay");
			break;
		case SHARE:
			StopCoroutine(_mTimerEnumerator);
			if(!mIsProcessing)
				StartCoroutine("ShareScreenshot");
			break;
		}	
	}
	
	
	/// <summary>
	/// Endless loop: it waits the loader's current frame duration, lets the loader update that
	/// duration, then puts the loader's current banner on the story button. Because each pause
	/// restarts the same enumerator object, it resumes where it stopped.
	/// </summary>
	private IEnumerator StartTimer(){
		while (true) {
			GameObject gObject = GameObject.FindGameObjectWithTag ("ZneGifLoader");
			ZneGifLoader loader = gObject.GetComponent<ZneGifLoader> ();

			yield return new WaitForSeconds(loader.mActiveFrameChangeDuration);
			loader.setActiveTimeChangeDuration();

			mStoryButton._ButtonNormal = loader.GetAdsFirstBanner ();

		}
	}
	
	
	/// <summary>
	/// Per-frame logic, split by game state. Escape pauses from any other state; when already
	/// paused, it shows the top banner ad and returns to the BgScreen scene.
	/// </summary>
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (GameModel._GameState == GameModel.GameState.GameStatePaused) {
				if (GameModel._isSoundEnabled == true)
				{
					_mPlayer.PlaySound();
				}
				
				InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
				Application.LoadLevel("BgScreen");
				StopCoroutine(_mTimerEnumerator);	
			}
			else
			{
				if (GameModel._isSoundEnabled == true)
				{
					_mPlayer.StopSound();
				}
				
				StartCoroutine(_mTimerEnumerator);	
				GameModel._GameState=GameModel.GameState.GameStatePaused;
					
			}	
		}
	 
		// Standing: panels move 18 scaled pixels per frame, first toward the center and then,
		// after a choice, off the right edge.
		if (GameModel._GameState == GameModel.GameState.GameStateStanding) {
			mMaxPlaneOnScreen = maxPlane;
			// Skipped after a completed target round, so the mode panel stays off screen.
			if (isCheckFirst==false) {
				if (mRectMode.x < (Screen.width - mRectMode.width)/2) {
					mRectMode.x += ScaleX (18);
				}
				if (isMoveStart) {
					mRectMode.x += ScaleX (18);
					if (mRectMode.x > Screen.width) {
						isMoveStart = false;
						if (!isTargetMode && !isTimerMode) {
								GameModel._GameState = GameModel.GameState.GameStatePlaying;
						}
						
					}
				}
			}
			
			if (isTargetMode) {
				if (mRectTarget.x < (Screen.width - mRectTarget.width)/2) {
					mRectTarget.x += ScaleX (18);
				}
				
				if (isMoveStartTarget) {
					mRectTarget.x += ScaleX (18);
					if (mRectTarget.x > Screen.width) {
						isMoveStartTarget = false;
						GameModel._GameState = GameModel.GameState.GameStatePlaying;
					}
				}
			}
			
			if (isTimerMode) {
				if (mRectTimer.x < (Screen.width - mRectTimer.width)/2) {
					mRectTimer.x += ScaleX (18);
				}
				
				if (isMoveStartTarget) {
					mRectTimer.x += ScaleX (18);
					if (mRectTimer.x > Screen.width) {
						isMoveStartTarget = false;
						GameModel._GameState = GameModel.GameState.GameStatePlaying;
					}
				}
			}
			
			// Buttons follow their moving panel, so positions are recomputed before input is read.
			mButtonTargetMode.X = mRectMode.x+ (mRectMode.width-mButtonTargetMode.Width)/2;
			mButtonTargetMode.Y = mRectMode.y+ ScaleY (124);
			mButtonUnlimitedMode.X = mRectMode.x + (mRectMode.width-mButtonTargetMode.Width)/2;
			mButtonUnlimitedMode.Y = mRectMode.y+ ScaleY (28);
			mButtonTimerMode.X = mRectMode.x+ (mRectMode.width-mButtonTargetMode.Width)/2;
			mButtonTimerMode.Y = mRectMode.y+ ScaleY (220);
			
			
			mButtonTargetMode.HandleInput();
			mButtonTimerMode.HandleInput();
			mButtonUnlimitedMode.HandleInput();
			
			mButtonOK.X = mRectTarget.x + (mRectTarget.width-mButtonOK.Width)/2;
			mButtonOK.Y = mRectTarget.y + ScaleY (258);
			if (isTargetMode) {
				mButtonOK.HandleInput();
			}
			
			if (isTimerMode) {
				for (int i = 0; i < mButtonTimer.Length; i++) {
					mButtonTimer[i].HandleInput();
				}
			}
			// Fixed layout offsets place the five timer buttons down the moving timer panel.
			int sYpos = (int) mRectTimer.y;
			for (int i = 0; i < mButtonTimer.Length; i++) {
				float []y = {sYpos + ScaleY (11), sYpos + ScaleY (72), sYpos + ScaleY (134),  sYpos + ScaleY (196), sYpos + ScaleY (258)};
				mButtonTimer[i].X =  mRectTimer.x + (mRectTimer.width - mButtonTimer[i].Width)/2;
				mButtonTimer[i].Y =  y[i];
				
			}
		}
		
		// Paused: only the sound button matching the current setting takes input.
		if (GameModel._GameState == GameModel.GameState.GameStatePaused)
		{
			for(int i=0;i<mPausedButton.Length;i++)
			{
				mPausedButton[i].HandleInput();
			}
			
			mStoryButton.HandleInput();
			
			if (GameModel._isSoundEnabled==false)
			{	
				mButtonSoundOn.HandleInput();
			}
			
			if (GameModel._isSoundEnabled==true)
			{
				mButtonSoundOff.HandleInput();
			}
		}
		
		if(GameModel._GameState == GameModel.GameState.GameStatePlaying)
		{
			// The plane limit follows the setting every frame.
			mMaxPlaneOnScreen = maxPlane;

			for (int i = 0; i < _Particle.Length; i++) {
				_ParticleWater [i].emit = true;
			}
			
			
			
				// The landing flags are static on the aircraft classes. They are consumed here,
				// playing a sound once, and reset so the next landing can raise them again.
				if (AirPlane.isPlaneLand == true) {
						if (GameModel._isSoundEnabled == true) {
					GetComponent<AudioSource>().clip = _SoundClip[3];
					if ((GetComponent<AudioSource>().isPlaying == false)) {
						GetComponent<AudioSource>().Play ();
					}
				}
					AirPlane.isPlaneLand = false;

				}
			
			
			if (Helicopter.isHelicopterLand) {
				if (GameModel._isSoundEnabled == true) {
					_mHeliCopterSound.PlaySound();
				}
				
				Helicopter.isHelicopterLand = false;
				
			}
			
				
			
			// While the settings panel is open the frame ends here, so aircraft, collisions and
			// the timer all pause.
			if (isSettingShow) {
				for (int i = 0; i < mButtonSettingMode.Length; i++) {
					mButtonSettingMode[i].HandleInput();
				}
				return;
			}
			
			mButtonSetting.HandleInput();
			mButtonSpeed.HandleInput();
			
			HandleSpeed ();
			
			//Local High Score Conceptr
			LocalHighScoreModule ();
			
			//High Score Popup
			HighScorePopup ();
			
			
			
		
			// Aircraft only move while nothing has frozen play.
			if (!isStopUpdate) {
				for (int i = 0; i < mListPlane.Count; i ++) {
					mListPlane[i].Update();
				}
			}
			
			//Default Set Collid Value To False
			for (int i = 0; i < mListPlane.Count; i ++) {
				// Warnings are rebuilt from scratch each frame, so a pair that separates loses its
				// flag.
				mListPlane[i].isCollide = false;
			}
			
			
			
			//Plane Collid Module
				for (int i = 0; i < mListPlane.Count; i ++) {
					// Every ordered pair of airborne craft is checked, so each pair is seen twice.
					// Overlapping touch rects only set the warning flag and play clip 0; centers
					// closer than 30 pixels on both axes count as a crash.
					for (int j = 0; j < mListPlane.Count; j ++) {
						if (i != j) {
							if (!mListPlane[i].isPlaneOnRunway && !mListPlane[j].isPlaneOnRunway) {
								if (mListPlane[i].mRectPlanTouch.Overlaps (mListPlane[j].mRectPlanTouch)) {
								
									mListPlane[i].isCollide = true;
									mListPlane[j].isCollide = true;
									
									if (GameModel._isSoundEnabled==true)
									{
										GetComponent<AudioSource>().clip = _SoundClip[0];
										if((GetComponent<AudioSource>().isPlaying==false))
										{
											GetComponent<AudioSource>().Play();
										}
									}
									
								}
								
								// Crash test: centers at (100,200) and (120,215) differ by 20 and
								// 15, both under 30. The boom plays once per round (isPlay), the
								// crash emitter moves to the point and the round stops; break
								// leaves only the inner loop.
								if ((Mathf.Abs (mListPlane[i].mRectPlaneCollide.center.x - mListPlane[j].mRectPlaneCollide.center.x)) < 30) {
									if ((Mathf.Abs (mListPlane[i].mRectPlaneCollide.center.y - mListPlane[j].mRectPlaneCollide.center.y)) < 30) {
										if (!isPlay && GameModel._isSoundEnabled==true) {
										GetComponent<AudioSource>().Stop();
										
										mBoomSound.PlaySound();
										isPlay = true;
										}
										
										// Converts the GUI-space center to world space; its y is
										// negated when the emitter is placed.
										Vector3 collidPoint = Camera.main.ScreenToWorldPoint (new Vector3(mListPlane[i].mRectPlaneCollide.center.x, mListPlane[i].mRectPlaneCollide.center.y, 0));
										
										_mShowAnimation = true;
										_Particle [0].transform.position = new Vector3 (collidPoint.x, -collidPoint.y, 0);
										_Particle [0].emit = true;
										isGameOver = true;
										isStopUpdate = true;
										break;
									}
								}
							}
						}
					}
				}
			

			//Remove Plane Module
			for (int i = 0; i < mListPlane.Count; i ++) {
						// Removing shifts later items down, so i steps back to check the shifted
						// one. Each removal adds a point and a saved star, and in target mode
						// mDrawScore counts down the landings still needed.
						if (mListPlane[i].isPlanStateRemoval) {
							mListPlane.RemoveAt (i);
							i--;
							mGameScore++;
							mStar++;
							
							PlayerPrefs.SetInt ("UnLockStar", mStar);
							
							
							if (isTargetMode) {
								mDrawScore--;
							} else {
								mDrawScore++;
							}
							
							
							// Range(0,3) returns 0, 1 or 2, so about one replacement in three is a
							// helicopter; the rest are aeroplanes on a random path index.
							if(UnityEngine.Random.Range(0,3)==1){
								mListPlane.Add(new Helicopter());
							} else {
								mListPlane.Add(new AirPlane (UnityEngine.Random.Range(0,  GameModel.mRectPathPlane.Length)));
							}
							
							
						}
			}
			
			
			// Completion needs the score at or past the target: two landings in one frame step past it.
			if (mTargetScore <= mGameScore && isTargetMode) {
				isGameComplete = true;
				isStopUpdate = true;
			}
			
			// Timer rounds end when the countdown reaches zero. GameTimer keeps running
			// afterwards, so the count can go below zero.
			if (mTimerToComp <= 0 && isTimerMode) {
				isGameComplete = true;
				isStopUpdate = true;
			}
			
			
			GameTimer();

			if (isGameOver) {
				// The panel drops 6 unscaled pixels per frame until its top passes a centre line
				// computed from the texture height. Then the ending sound plays and the GameOver
				// scene loads.
				if (mRectGameover.y <= (Screen.height - mTextureGameover.height)/2) {
					mRectGameover.y += 6;
				} else {
				if (GameModel._isSoundEnabled==true)
				{
					GetComponent<AudioSource>().clip = _SoundClip[1];
					if((GetComponent<AudioSource>().isPlaying==false))
					{
						GetComponent<AudioSource>().Play();
					}
				}
						Application.LoadLevel("GameOver");
				}
			}
			
			
			
			if (isGameComplete) {
				if (mRectComplete.y <= (Screen.height - mRectComplete.height)/2) {
					mRectComplete.y += 6;
				} else {
				if (GameModel._isSoundEnabled==true)
				{
					GetComponent<AudioSource>().clip = _SoundClip[1];
					if((GetComponent<AudioSource>().isPlaying==false))
					{
						GetComponent<AudioSource>().Play();
					}
				}
						// A won target round raises the stored level by one and reloads this scene
						// with isCheckFirst set, so the next goal is five landings higher. Other
						// rounds go to LevelComplete.
						if (mGameStateMode == GameStateMode.Target) {
							PlayerPrefs.SetInt ("Target", PlayerPrefs.GetInt("Target",2) + 1);
							isCheckFirst = true;
							mGameStateMode = GameStateMode.Target;
							isTargetMode = true;
							Application.LoadLevel ("GamePlay");
						} else {
							isCheckFirst = false;
							Application.LoadLevel ("LevelComplete");
						}
				}
			}
		}
	}
	
	
	int _mAnimationTime;
	bool _mShowAnimation;
	
	
	/// <summary>
	/// Counts calls after a crash; after 20 more calls the counter drops back to 1 and the crash
	/// emitter stops.
	/// </summary>
	void Animation()
	{
		if (_mShowAnimation) {
			_mAnimationTime++;
			if (_mAnimationTime > 20) {
				_mAnimationTime = 1;
				_mShowAnimation = false;
				_Particle [0].emit = false;
			}
		}
	}
	
	Vector2 position1 = new Vector2();
	
	/// <summary>
	/// Closes the settings panel when the first touch lands outside mRectMode.
	/// </summary>
	void TouchHandle ()
	{
		
		if( Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			position1 = new Vector2(touch.position.x, Screen.height - touch.position.y);
			
			if (!mRectMode.Contains (position1)) {
				if (isSettingShow) {
					isSettingShow = false;
				}
			}
		}
	}
	

	private float countDuration1 = 1; // Can be anything
	float currentTime1 = 0; // Can be anything
	
	/// <summary>
	/// Whole seconds counted toward the next spawn; reset only when an aircraft is added.
	/// </summary>
	int mPlaneAddCounter = 0;
	/// <summary>
	/// Overwritten from maxPlane in Start and on every standing and playing frame.
	/// </summary>
	private int mMaxPlaneOnScreen = 6;
	
	/// <summary>
	/// Counts whole seconds: leftover time is subtracted rather than zeroed, so a 1.02-second frame
	/// carries 0.02 forward. After more than 8 counted seconds, an aircraft is added if fewer than
	/// mMaxPlaneOnScreen are present; with a limit of 6, spawning stops at 6. While the list is
	/// full the counter keeps growing, so the next spawn comes as soon as one is removed. This runs
	/// even while isStopUpdate freezes aircraft.
	/// </summary>
	void GameTimer()
	{
		currentTime1 += Time.deltaTime;
		if(currentTime1 >= countDuration1)
		{
			currentTime1 -= countDuration1;
			mPlaneAddCounter ++;
			mTimerToComp --;
		}
		
		if (mPlaneAddCounter > 8 && mListPlane.Count <= mMaxPlaneOnScreen -1) {
			if(UnityEngine.Random.Range(0,3)==1){
				mListPlane.Add(new Helicopter());
			} else {
				mListPlane.Add(new AirPlane (UnityEngine.Random.Range(0,  GameModel.mRectPathPlane.Length)));
			}
			mPlaneAddCounter = 0;
		}
	}
	
	
	/// <summary>
	/// Draws by state; the standing state shows the dim backdrop and all three panels, off-screen
	/// ones included.
	/// </summary>
	void OnGUI ()
	{
		if (GameModel._GameState == GameModel.GameState.GameStateStanding) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), _TextureBlackBg);
			GUI.DrawTexture (mRectMode, mTextureMode);
			GUI.DrawTexture (mRectTarget, mTextureTarget);
			GUI.DrawTexture (mRectTimer, mTextureMode);
			
			mButtonTargetMode.OnGui ();
			mButtonTimerMode.OnGui ();
			mButtonUnlimitedMode.OnGui ();
			int labelWidth;
			
			if (isTargetMode) {
				mButtonOK.OnGui ();
				// Label width is estimated at 20 pixels per character before scaling, then shifted
				// right by a fixed amount to center the text on the panel.
				string mTime = "    Land " + mTargetScore + " Aircrafts ";
				labelWidth = mTime.Length;
				labelWidth *= 20;
				
				GUI.Label (new Rect (mRectTarget.x + (mRectTarget.width - ScaleX (labelWidth))/2 + ScaleX (70), mRectTarget.y + ScaleX (100), 50, 50), "<color=white>" + mTime + "</color>", mFont);
				mTime = "    Successfully.";
				labelWidth = mTime.Length;
				labelWidth *= 20;
				GUI.Label (new Rect (mRectTarget.x + (mRectTarget.width - ScaleX (labelWidth))/2 + ScaleX (48), mRectTarget.y + ScaleX (150), 50, 50), "<color=white>" + mTime + "</color>", mFont);
			}

			
			else if (isTimerMode) {
				for (int i = 0; i < mButtonTimer.Length; i++) {
					mButtonTimer[i].OnGui ();
				}
			}
		}
		
		if (GameModel._GameState == GameModel.GameState.GameStatePlaying) {
			if (isTimerMode) {
				if (!isGameComplete) {
					GUI.DrawTexture (mRectScore, mTextureScore);
					GUI.Label (new Rect (mRectScore.x + ScaleX (50), mRectScore.y + ScaleY (9), 50, 50), "<color=white>" + Convert_Time (mTimerToComp) + "</color>", mScoreFont);
				
					// Timer mode shows the time left in the top strip and the landing count in a
					// strip at the bottom.
					GUI.DrawTexture (new Rect (ScaleX (2), Screen.height - mRectScore.height, mRectScore.width, mRectScore.height), mTextureTimerScore);
					// Pads to three digits by integer division: 7 shows "007", 42 shows "042" and
					// 123 shows "123".
					if (mGameScore / 100 <= 0) {
						if (mGameScore / 10 <= 0) {
							GUI.Label (new Rect (ScaleX (63), ScaleY (445), 50, 50), "<color=white>00" + mGameScore + "</color>", mScoreFont);
						} else {
							GUI.Label (new Rect (ScaleX (63), ScaleY (445), 50, 50), "<color=white>0" + mGameScore + "</color>", mScoreFont);
						}
					} else {
						GUI.Label (new Rect (ScaleX (63), ScaleY (445), 50, 50), "<color=white>" + mGameScore + "</color>", mScoreFont);
					}
				}
			} else if (isTargetMode) {
				// Target mode shows mDrawScore, the landings still needed.
				GUI.DrawTexture (mRectScore, mTextureScore2);
				if (mDrawScore / 100 <= 0) {
					if (mDrawScore / 10 <= 0) {
						GUI.Label (new Rect (mRectScore.x + ScaleX (55), mRectScore.y + ScaleY (7), 50, 50), "<color=white>00" + mDrawScore + "</color>", mScoreFont);
					} else {
						GUI.Label (new Rect (mRectScore.x + ScaleX (55), mRectScore.y + ScaleY (7), 50, 50), "<color=white>0" + mDrawScore + "</color>", mScoreFont);
					}
				} else {
					GUI.Label (new Rect (mRectScore.x + ScaleX (55), mRectScore.y + ScaleY (7), 50, 50), "<color=white>" + mDrawScore + "</color>", mScoreFont);
				}
			} else {
				GUI.DrawTexture (mRectScore, mTextureScore2);
				if (mGameScore / 100 <= 0) {
					if (mGameScore / 10 <= 0) {
						GUI.Label (new Rect (mRectScore.x + ScaleX (55), mRectScore.y + ScaleY (10), 50, 50), "<color=white>00" + mGameScore + "</color>", mScoreFont);
					} else {
						GUI.Label (new Rect (mRectScore.x + ScaleX (55), mRectScore.y + ScaleY (10), 50, 50), "<color=white>0" + mGameScore + "</color>", mScoreFont);
					}
				} else {
					GUI.Label (new Rect (mRectScore.x + ScaleX (55), mRectScore.y + ScaleY (10), 50, 50), "<color=white>" + mGameScore + "</color>", mScoreFont);
				}
			}
			
			mButtonSetting.OnGui ();
			
			// The high-score, game-over and complete panels are drawn every playing frame but sit
			// above the screen until Update slides them down.
			GUI.DrawTexture (mRectHigh, mTextureHigh);
			
			// The speed icon turns half transparent while held; the previous GUI color is restored
			// afterwards.
			if (isSpeed == false) {
				GUI.DrawTexture (mRectSpeed2, mTextureSpeed);
			} else {
				Color tempColor = GUI.color;
				GUI.color = new Color (tempColor.r, tempColor.g, tempColor.b, 0.5f);
				GUI.DrawTexture (mRectSpeed2, mTextureSpeed);
				GUI.color = tempColor;
			}
			
			//Game Plane
			for (int i = 0; i < mListPlane.Count; i ++) {
				mListPlane[i].OnGUI ();
			}
			
			//Game Over Module
			GUI.DrawTexture (mRectGameover, mTextureGameover);
			
			//Game Complete Module
			GUI.DrawTexture (mRectComplete, mTextureComplete);
			
			if (isSettingShow) {
				GUI.DrawTexture (mRectSettingMode, mTextureMode);
				for (int i = 0; i < mButtonSettingMode.Length; i++) {
					// The button whose index equals the saved mode gets state 0; the rest get
					// state 1.
					if (i == GameModel.GameMode) {
						mButtonSettingMode[i].ButtonState = 0;
					} else {
						mButtonSettingMode[i].ButtonState = 1;
					}
					mButtonSettingMode[i].OnGui();
				}
			}
	
		}
		
		if (GameModel._GameState == GameModel.GameState.GameStatePaused)
		{
			// When shown, the rate-us popup replaces the whole pause screen.
			if (_RateUsPopup.IsRateUsShow==false)
			{
				GUI.DrawTexture (mRectBackground,mTexturePausedBg);
				GUI.DrawTexture (mRectChain1,mTextureChain);
				GUI.DrawTexture (mRectChain2,mTextureChain);
				GUI.DrawTexture (mRectOvertext, mTextureOvertext);
				
				
					mStoryButton.OnGui();
				
				
				if (GameModel._isSoundEnabled==true)
				{	
					mButtonSoundOff.OnGui();
				}
				
				else
				{
					mButtonSoundOn.OnGui ();
				}
				
				for (int i = 0; i < mPausedButton.Length; i++) {
					mPausedButton [i].OnGui ();
				}
			}else{
				_RateUsPopup.OnGui();
			}
			
			
			
		}
	}
	
	
	
	
	bool isShowFirst;
	bool isShow;
	
	/// <summary>
	/// Reads the stored best every frame and does nothing unless it is above 1. The first frame the
	/// score passes it, aircraft freeze for the popup. The ring sound plays once, but isRing is
	/// only set when sound is on.
	/// </summary>
	private void LocalHighScoreModule ()
	{
		LocalHigh = PlayerPrefs.GetInt ("LocalHighScore");
		if (LocalHigh > 1) {
			if (mGameScore > LocalHigh) {
				if (!isShowFirst) {
					isStopUpdate = true;
					isShowFirst = true;
				}
				if (!isRing) {
					if (GameModel._isSoundEnabled==true)
					{
					GetComponent<AudioSource>().clip = _SoundClip[2];
					if((GetComponent<AudioSource>().isPlaying==false))
					{
						GetComponent<AudioSource>().Play();
					}
					isRing = true;
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Runs only while play is frozen by the high score, not by a crash or finished round. The
	/// banner drops ScaleY(4) per frame; once past the centre, it moves back above the screen and
	/// play resumes. isShow limits it to once per round.
	/// </summary>
	private void HighScorePopup ()
	{
		
		if (!isShow && isStopUpdate && !isGameOver && !isGameComplete) {
			mRectHigh.y+= ScaleY (4);
			if (mRectHigh.y > (Screen.height - mRectHigh.height) / 2) {
				isStopUpdate = false;
				isShow = true;
				mRectHigh.y = ScaleY (-mRectHigh.height);
			
			}
		}
	}
	
	
	/// <summary>
	/// Formats seconds as HH:MM:SS with two-digit parts: 125 gives hours 0 (integer division),
	/// minutes 2 and seconds 5, so "00:02:05".
	/// </summary>
	private string Convert_Time(int sec)
     {
       double HH = Mathf.Floor(sec / 3600);
       double temp = sec % 3600;
       double MM = Mathf.Floor((float)(temp / 60));
       double SS = Mathf.Ceil((float)(temp % 60));
       return ((HH< 10)? "0" + HH.ToString(): HH.ToString()) + ":" +
                    ((MM < 10) ? "0" + MM.ToString(): MM.ToString()) + ":" +
                    (( SS< 10) ? "0" + SS.ToString(): SS.ToString());
                    
     }

	/// <summary>
	/// Converts a percentage of the screen to pixels: 25 on an 800-pixel-wide screen gives 200.
	/// </summary>
	private double GetXValueFromPercentage(double value)
	{
		return value * Screen.width / 100;
	}
	private double GetYValueFromPercentage(double value)
	{
		return value * Screen.height / 100;

	}


	/// <summary>
	/// Set while ShareScreenshot runs, so a second tap on Share does not start another.
	/// </summary>
	bool	mIsProcessing = false;
	/// <summary>
	/// Waits for the end of the frame. On a device, it then builds an Android ACTION_SEND intent
	/// carrying the plain-text subject and body, starts it from Unity's current activity, and
	/// disposes the Java references. In the editor only the flag is toggled.
	/// </summary>
	public IEnumerator ShareScreenshot()
	{
		mIsProcessing = true;

		yield return new WaitForEndOfFrame();

		if(!Application.isEditor) {

			var intentClass = new AndroidJavaClass("android.content.Intent");
			var intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Share Via");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
			var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
			currentActivity.Dispose();
			unity.Dispose();
			intentObject.Dispose();
			intentClass.Dispose();

		}
		mIsProcessing = false;

	}

	/// <summary>
	/// Subject and text passed to the share intent.
	/// </summary>
	private string subject = "Game for You";
	private string body = "Hi! Please download exciting game for all. https://play.google.com/store/apps/details?id=com.meltevo.airtrafficrush2";

		
	
	
	/// <summary>
	/// Maps a coordinate from the 800-pixel layout width; the result equals x*width/800, so x 100
	/// on a 1280 screen gives 100 + 60 = 160.
	/// </summary>
	private float ScaleX (float x)
	{
		float screenX = ((Screen.width - 800f)/ 800) * 100;
		float reqX = (x * screenX) / 100;
		return x + reqX;
	}
	/// <summary>
	/// Same mapping for the 480-pixel layout height: y 81 on a 720 screen gives 81 + 40.5 = 121.5.
	/// </summary>
	private float ScaleY (float y)
	{
		float screenY = ((Screen.height - 480f)/480) * 100;
		float reqY = (y * screenY)/100;
		return y + reqY;
	}
	
}

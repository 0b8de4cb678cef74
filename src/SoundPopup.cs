/*
 * Runs a sound-choice popup over a black screen, with an animated ad area from ZneGifLoader,
 * optional left/right arrows, and Yes/No buttons. Pressing Yes or No stores the choice in
 * _mSoundStatus and hands off to the RateUsDropDown on the same GameObject. The choice reaches
 * GameModel._isSoundEnabled only when that dialog reports false, which also stops the GIF loader,
 * switches GameModel to Menu and raises mSoundPopupExit. While the dialog shows, Update and OnGUI
 * return early, so only the dialog draws and takes input; Escape on the popup exits the same way
 * with sound off.
 */
using UnityEngine;
using System.Linq;
using System.Runtime.InteropServices;

public class SoundPopup : MonoBehaviour {
	/// <summary>
	/// Ids reported by GuiButton.ButtonPressedEvent and dispatched in ButtonClicked.
	/// </summary>
	private const int BUTTON_ID_OK = 1;	
	private const int BUTTON_ID_NO = 2;
	private const int BUTTON_ID_LEFT = 3;
	private const int BUTTON_ID_RIGHT = 4;
	private Texture2D _TexturePopup;
	private Texture2D blackTexture;
	private int _ScreenWidth;
	private int _ScreenHeight;
	private string CountryCode="in";
	private string AppName=string.Empty;
	private string[] mTempPackage = new string[1];
	private string[] mPackageClickURL = new string[1];
	private GuiButton _mTexturePopupBg;
	private Texture2D _mPromopopup;
	private Rect _mRectPromo;
	private GuiButton _mTextureDefault;
	private Rect _mRectDefault;
	private Texture2D _mTextureSoundLogo;
	private Rect _mRectSoundLogo;
	private GuiButton _mLeftButton;
	private GuiButton _mRightButton;
	private Rect mRectTouch;
	private Texture2D mBannerTexture;
	private string mDefaultUrl="http://www.appsite.example";
	private Texture2D PackageTexture;	
	private GuiButton _mTextLabel;
	private string[] mClickPackage;
	private string GetNetworkType;
	private Rect mTempRect;
	private string URL;
	
	private int mURL_Length=1;
	private bool _isAddGifType = true;
	private bool mExitEntryStatus = true;

	private int count;
	

	
	private int _RateusCount=1;
	private int mTextureId;
	
	private Rect  _RectPopup;	
	private GuiButton mButtonSoundOk;
	private GuiButton mButtonSoundNo;
	
	
	private RateusPopup _RateUsPopup;
	private BannerAddImp _BannerAddImp;
	private bool test = true;
	
	private ZneGifLoader _GifLoader;
	private RateUsDropDown _mRateUsDialog;

	public delegate void showAlert();
	public event showAlert alertEvent;

	
	//***********************************************************//
	//***********************event function for game scene exit callback********************
	public delegate void SoundPopupExit();
	/// <summary>
	/// Raised whenever the popup is left: from Start when the game is not in the SoundPopup scene,
	/// after the rating dialog closes or is skipped, and on Escape.
	/// </summary>
	public event SoundPopupExit mSoundPopupExit;
	//**************************************************************************************//
	
	bool _mSoundStatus;
	void Start(){
		
		

		// The network country ISO is read at startup and replaces the default "in"; the telephony
		// service comes from the activity, as it has no public constructor.
		AndroidJavaObject telephonyManager = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getSystemService", "phone");
		CountryCode = telephonyManager.Call<string>("getNetworkCountryIso");
		AppName = ElnonorUtilityAndroid.GetGameName ();
		// Spaces in the game name become underscores, so "My Game" becomes "My_Game".
		AppName = AppName.Replace (" ", "_");
		_ScreenWidth = Screen.width;
		_ScreenHeight = Screen.height;

	
		_mTexturePopupBg =  new GuiButton("AdsPopupModule/base_216x12",-1);
		_mTextureDefault = new GuiButton("AdsPopupModule/default_229x19",-1);
		// Picks one of two label textures; mExitEntryStatus starts out true.
		if(mExitEntryStatus){
			_mTextLabel=new GuiButton("AdsPopupModule/sound_228x363",-1);
		}else{
			_mTextLabel=new GuiButton("AdsPopupModule/sound_230x369",-1);
		}
		mButtonSoundOk = new GuiButton("AdsPopupModule/buttonyes_229x398", BUTTON_ID_OK);
		mButtonSoundNo = new GuiButton("AdsPopupModule/buttonno_400x398", BUTTON_ID_NO);
		mButtonSoundOk.ButtonPressedEvent += ButtonClicked;
		mButtonSoundNo.ButtonPressedEvent += ButtonClicked;
		
		_mLeftButton = new GuiButton ("AdsPopupModule/left_241x312", BUTTON_ID_LEFT);
		_mRightButton = new GuiButton ("AdsPopupModule/right_523x312", BUTTON_ID_RIGHT);
		// Arrow hit areas are enlarged by 50, and HandleDownloadTouch tests these larger rects
		// rather than the drawn ones.
		_mLeftButton.IncreaseTouchAreaOfButton (50);
		_mRightButton.IncreaseTouchAreaOfButton (50);
		
		_mLeftButton.ButtonPressedEvent += ButtonClicked;
		_mRightButton.ButtonPressedEvent += ButtonClicked;
		

		
		// A single black pixel, stretched to full screen as the backdrop in OnGUI.
		blackTexture = new Texture2D (1, 1);
		blackTexture.SetPixel (0, 0, Color.black);
		blackTexture.Apply ();

		GameObject go = GameObject.FindGameObjectWithTag ("ZneGifLoader");
		_GifLoader = go.GetComponent<ZneGifLoader> ();

		// RateUsDropDown must sit on the same GameObject; this subscription is what turns its
		// false event into leaving the popup.
		_mRateUsDialog = base.GetComponent<RateUsDropDown> ();
		_mRateUsDialog._mRateUsDialogEvent += RateUsDialogCallback;
		
		// Outside the SoundPopup scene the popup signals exit straight away; only listeners
		// already subscribed at this point receive it.
		if (GameModel._GameScene != GameModel.GameScene.SoundPopup) {
			if (mSoundPopupExit != null) {
				mSoundPopupExit ();			
			}	
		}
		
	}

	/// <summary>
	/// Only false acts; true (dialog opened) is ignored. False arrives both when the dialog closes
	/// and when ShowRateUsDialog skips it, so the stored Yes/No choice is applied in either case.
	/// </summary>
	public void RateUsDialogCallback(bool aStatus)
	{
		if (aStatus == false) {
			GameModel._isSoundEnabled = _mSoundStatus;
			_GifLoader.StopElnonorGifLoader();
			GameModel._GameScene = GameModel.GameScene.Menu;
			if (mSoundPopupExit != null) {
				mSoundPopupExit ();			
			}
		} 
	}
	
	void ButtonClicked(int id){
		switch(id){
		case BUTTON_ID_OK:
			_mSoundStatus = true;
			// The sound choice is held here, not applied, until RateUsDialogCallback receives
			// false.
			_mRateUsDialog.ShowRateUsDialog();
			break;
		case BUTTON_ID_NO:
			_mSoundStatus = false;
			_mRateUsDialog.ShowRateUsDialog();
			break;
			
			
		case BUTTON_ID_LEFT:
			_GifLoader.leftButtonPressed();
			break;
		case BUTTON_ID_RIGHT:
			_GifLoader.rightButtonPressed();
			break;
		}
	}
	
	/// <summary>
	/// Static, so all instances share it. A touch counts only if its Began phase was seen here, so
	/// a touch that ends without a recorded Began is ignored.
	/// </summary>
	private static bool mTouchHandler = false;
	
	private void HandleDownloadTouch ()
	{
		if (Input.touchCount == 1) {
			Touch aTouch = Input.GetTouch (0);
			// Touch y is measured from the bottom; flipping it matches the top-left GUI rects
			// tested below.
			Vector2 aPosition = new Vector2 (aTouch.position.x, Screen.height - aTouch.position.y);
			
			switch (aTouch.phase) {
			case TouchPhase.Began:
				mTouchHandler = true;
				
				break;
			case TouchPhase.Ended:
				if (!mTouchHandler)
					return;
				mTouchHandler = false;
				
				// Inside an enlarged arrow area, a tap pages only when the arrows are shown;
				// otherwise it counts as an ad tap only if it also falls inside the ad rect.
				if(_mLeftButton._RectButtonLargeScale.Contains(aPosition)){
					if(_GifLoader.IsShowLeftRightButton()){
					_GifLoader.leftButtonPressed();
					}else{
						if(_GifLoader.GetAdsRect().Contains(aPosition)){
							_GifLoader.HandleAdsClick();
						}
					}
				}else if(_mRightButton._RectButtonLargeScale.Contains(aPosition)){
					if(_GifLoader.IsShowLeftRightButton()){
						_GifLoader.rightButtonPressed();	
					}else{
						if(_GifLoader.GetAdsRect().Contains(aPosition)){
							_GifLoader.HandleAdsClick();
						}
					}
				}else{
					if(_GifLoader.GetAdsRect().Contains(aPosition)){
						_GifLoader.HandleAdsClick();
					}
				}
				
				
				break;
			}
		}
		
	}
	
	private void Update(){
		// While the rating dialog is up, the popup takes no input at all.
		if (_mRateUsDialog.IsShowingRateUsDialog ()) {
			return;		
		}
		
		if(GameModel._GameScene == GameModel.GameScene.SoundPopup){
			HandleDownloadTouch();
			mButtonSoundOk.HandleInput();
			mButtonSoundNo.HandleInput();
			
			if(Input.GetKeyDown(KeyCode.Escape)){
				// Escape leaves with sound off whatever was chosen before, and without going
				// through the rating dialog.
				GameModel._isSoundEnabled = false ;
				_GifLoader.StopElnonorGifLoader();
				GameModel._GameScene = GameModel.GameScene.Menu;
				if (mSoundPopupExit != null) {
					mSoundPopupExit ();			
				}
			}
			
		}	
	}
	
	void  OnGUI () {
		if (_mRateUsDialog.IsShowingRateUsDialog ()) {
						return;		
				}

		if (GameModel._GameScene == GameModel.GameScene.SoundPopup) {

			// Draw order sets the layering: backdrop, panel, GIF in the default slot's rect,
			// label, arrows when shown, then Yes/No on top.
			GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), blackTexture);
						_mTexturePopupBg.OnGui ();
						// The default button is not drawn itself; only its rect and normal texture
						// are handed to the GIF loader.
						_GifLoader.drawGif(_mTextureDefault.RectButton, _mTextureDefault.GetNormalTexture());
						_mTextLabel.OnGui ();
						if(_GifLoader.IsShowLeftRightButton())
						{
						_mLeftButton.OnGui ();
						_mRightButton.OnGui ();
						}
						mButtonSoundOk.OnGui ();
						mButtonSoundNo.OnGui ();

				}
		}
	
	//ScaleX and ScaleY only for portarit mode
	public static float ScaleX(float x) {
		// Scales linearly against a 480-wide reference, so the result equals x * Screen.width /
		// 480. At width 720, aW is 50, so 100 becomes 150.
		float aW =  ((Screen.width - 480) / 480f)*100;
		float aSW = (x*aW)/100;		
		return (x + aSW);
	}
	
	public static float ScaleY(float y) {
		// Same method against an 800-high reference: at height 1280, aH is 60, so 100 becomes 160.
		float aH = ((Screen.height-800)/800f)*100;
		float aSH = (y*aH)/100;
		return (y + aSH);
	}
}

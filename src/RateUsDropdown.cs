/*
 * Shows a full-screen rating prompt with five smiley buttons and a close button, drawn with
 * immediate-mode GUI and driven by touch. ShowRateUsDialog adds one to a counter kept in
 * PlayerPrefs and shows the prompt only on even counts, and only until a smiley press has stored
 * RatedApp=1; ShowRateUsDialogFromMenu shows it with no such check. Both build the buttons, the
 * background and a black cover, then set the showing flag and raise _mRateUsDialogEvent(true).
 * Every close path clears the flag and raises the event with false, so a listener learns when to
 * move on. OnGUI and Update draw and take touches only while the flag is set and a background is
 * loaded.
 */
using UnityEngine;


public class RateUsDropDown : MonoBehaviour
{

	private Texture2D _mBackground;
	private GuiButton _mCloseButton;
	/// <summary>
	/// Five slots, filled with new buttons on each show; index i holds the button whose id is i+1.
	/// </summary>
	private GuiButton[] _mSmileyArray = new GuiButton[5];
	
	
	/// <summary>
	/// Ids come back through ButtonPressedEvent and are matched in buttonClicked: 1 to 5 rate, and
	/// 6 closes without rating.
	/// </summary>
	private const int BUTTON_SMILEY_1 = 1;
	private const int BUTTON_SMILEY_2 = 2;
	private const int BUTTON_SMILEY_3 = 3;
	private const int BUTTON_SMILEY_4 = 4;
	private const int BUTTON_SMILEY_5 = 5;
	private const int BUTTON_EXIT = 6;
	
	private Rect mScreenRect = new Rect (0,0, Screen.width, Screen.height);
	private Rect _mBackgroundRect;

	/// <summary>
	/// OnGUI, Update and IsShowingRateUsDialog read this flag; only SetDialogStatus writes it.
	/// </summary>
	private bool mIsAppShowingDialog;
	
	/// <summary>
	/// Static, so it holds across instances for the whole run. ShowRateUsDialog sets it when it
	/// decides not to show, and from then on IsRateUsDialogWillBeShow returns false.
	/// </summary>
	public static bool _mIsAlreadyShown = false;
	
	
	// Callback to send dialog state
	public delegate void DialogOpenedDelegate (bool aStatus);

	// Callback event
	public event DialogOpenedDelegate _mRateUsDialogEvent; 
	
	/// <summary>
	/// Raises the event to the current listeners and does nothing when there are none. true means
	/// the prompt opened; false means it closed or was skipped.
	/// </summary>
	public void generateEvent(bool aStatus)
	{
		// If anyone is listening to the callback, execute
		if (_mRateUsDialogEvent != null)
		{
			_mRateUsDialogEvent(aStatus);
		}
	}
	void Start ()
	{
	
	}

		
		/// <summary>
		/// Same setup as the shown branch of ShowRateUsDialog, but with no counter or RatedApp
		/// check, so this always opens the prompt and leaves _mIsAlreadyShown untouched.
		/// </summary>
		public void ShowRateUsDialogFromMenu(){
			
				_mSmileyArray [0] = new GuiButton ("rateus/smilely1", 43, _mBackgroundRect.y+161, BUTTON_SMILEY_1);
				_mSmileyArray [1] = new GuiButton ("rateus/smilely2", 105, _mBackgroundRect.y+155, BUTTON_SMILEY_2);
				_mSmileyArray [2] = new GuiButton ("rateus/smilely3", 174, _mBackgroundRect.y+144, BUTTON_SMILEY_3);
				_mSmileyArray [3] = new GuiButton ("rateus/smilely4", 252, _mBackgroundRect.y+135, BUTTON_SMILEY_4);
				_mSmileyArray [4] = new GuiButton ("rateus/smilely5", 341, _mBackgroundRect.y+121, BUTTON_SMILEY_5);
				
				// The previous cover texture is released before a new one is made, so repeated
				// shows do not pile up textures.
				Destroy (mBlackTexture);
				mBlackTexture = new Texture2D (10, 10);
				
				for (int i = 0; i < 10; i++) {
					for (int j = 0; j < 10; j++) {
						mBlackTexture.SetPixel (i, j, Color.black);
					}
				}
				
				mBlackTexture.Apply ();
				
				_mFullScreenRect = new Rect (0, 0, Screen.width, Screen.height);

				// Row width is the five button widths plus four 6-pixel gaps. For example, five
				// 60-wide buttons give 300 + 24 = 324, and startX then centres that row on screen,
				// replacing the X passed to each constructor.
				float totalDialogWidth = 0;
				for (int i = 0; i < _mSmileyArray.Length; i++) {
						totalDialogWidth += _mSmileyArray [i].Width;
				}
				float spaceBtwButton = 6;
				totalDialogWidth += spaceBtwButton * (_mSmileyArray.Length - 1);
			
			float startX = (Screen.width - totalDialogWidth) / 2;

				for (int i = 0; i < _mSmileyArray.Length; i++) {
					_mSmileyArray [i].X = startX;
					startX += spaceBtwButton + _mSmileyArray [i].Width;
				}
				
				for (int i = 0; i < _mSmileyArray.Length; i++) {

					// Aligns the bottoms of the row: each button's bottom lands at smiley 5's
					// constructed Y plus ScaleY(97). Index 4 is written last, so every pass reads
					// its original Y.
					_mSmileyArray[i].Y = _mSmileyArray [4].Y + (AlertHandlerPlugin.ScaleY(97.0f) - _mSmileyArray[i].Height);	
					// The buttons are new objects on each show, so each one gets exactly one
					// subscription.
					_mSmileyArray[i].ButtonPressedEvent += buttonClicked;

				}
				
				_mBackground = Resources.Load ("rateus/base") as Texture2D;
			// The background is scaled from its texture size by ScaleX/ScaleY, centred
			// horizontally and pinned to the top of the screen.
			_mBackgroundRect = new Rect ((Screen.width - AlertHandlerPlugin.ScaleX(_mBackground.width))/2, 0, AlertHandlerPlugin.ScaleX(_mBackground.width),AlertHandlerPlugin.ScaleY(_mBackground.height));

				_mCloseButton = new GuiButton ("rateus/exit", (Screen.width - AlertHandlerPlugin.ScaleX(_mBackground.width)) / 2 + AlertHandlerPlugin.ScaleX (_mBackground.width) - AlertHandlerPlugin.ScaleX(60), _mBackgroundRect.y + 7, BUTTON_EXIT);
				
				// Overrides the constructor X so the close button's right edge sits ScaleX(5)
				// inside the background's right edge.
				_mCloseButton.X = (Screen.width - AlertHandlerPlugin.ScaleX(_mBackground.width)) / 2 + AlertHandlerPlugin.ScaleX (_mBackground.width) - AlertHandlerPlugin.ScaleX(5) - _mCloseButton.Width;
				_mCloseButton.ButtonPressedEvent += buttonClicked;

				// The flag is set before the event, so a listener that calls IsShowingRateUsDialog
				// already sees true.
				SetDialogStatus (true);
				
				generateEvent (true);
			}

		private Rect _mFullScreenRect;

		private Texture2D mBlackTexture;
		
		public void SetDialogStatus (bool aStatus)
		{
			mIsAppShowingDialog = aStatus;
		}
		
		public bool IsAppShowingDialog ()
		{
			return mIsAppShowingDialog;
		}
		
		
		/// <summary>
		/// Predicts ShowRateUsDialog without writing PlayerPrefs, adding one to the stored count as
		/// that method would. A stored 3 gives 4, which is even, so the result is true unless
		/// RatedApp is 1 or _mIsAlreadyShown is set; a stored 2 gives 3, which is odd, so false.
		/// </summary>
		public static bool IsRateUsDialogWillBeShow ()
		{
			int count = PlayerPrefs.GetInt ("RateUSCount", 0);
			count++;
			if (count % 2 != 0 || PlayerPrefs.GetInt ("RatedApp", 0) == 1 || _mIsAlreadyShown)
				return false;
			else
				return true;
		}
		
		public void ShowRateUsDialog ()
		{
			// The counter is saved on every call, shown or not, so shows alternate: stored 0
			// becomes 1 and is skipped, 1 becomes 2 and shows, 2 becomes 3 and is skipped.
			int count = PlayerPrefs.GetInt ("RateUSCount", 0);
			count++;
			PlayerPrefs.SetInt ("RateUSCount", count);
			
			
			if (count % 2 == 0 && PlayerPrefs.GetInt("RatedApp",0) != 1) {
							
				//show Alert
				
				_mSmileyArray[0] = new GuiButton ("rateus/smilely1", 43, _mBackgroundRect.y+161, BUTTON_SMILEY_1);	
				_mSmileyArray[1] = new GuiButton ("rateus/smilely2", 105, _mBackgroundRect.y+155, BUTTON_SMILEY_2);
				_mSmileyArray[2] = new GuiButton ("rateus/smilely3", 174, _mBackgroundRect.y+144, BUTTON_SMILEY_3);
				_mSmileyArray[3] = new GuiButton ("rateus/smilely4", 252, _mBackgroundRect.y+135, BUTTON_SMILEY_4);
				_mSmileyArray[4] = new GuiButton ("rateus/smilely5", 341, _mBackgroundRect.y+121, BUTTON_SMILEY_5);
				
				Destroy (mBlackTexture);
				mBlackTexture = new Texture2D (10, 10);
				
				for (int i = 0; i < 10; i++) {
					for (int j = 0; j < 10; j++) {
						mBlackTexture.SetPixel (i, j, Color.black);
					}
				}
				
				mBlackTexture.Apply ();

				_mFullScreenRect = new Rect (0, 0, Screen.width, Screen.height);
				
				float totalDialogWidth = 0;
				for (int i = 0; i < _mSmileyArray.Length; i++) {
					totalDialogWidth += _mSmileyArray [i].Width;
				}
				float spaceBtwButton = 6;
				totalDialogWidth += spaceBtwButton * (_mSmileyArray.Length - 1);
				
				float startX = (Screen.width - totalDialogWidth) / 2;
				
				for (int i = 0; i < _mSmileyArray.Length; i++) {
					_mSmileyArray [i].X = startX;
					startX += spaceBtwButton + _mSmileyArray [i].Width;
				}
				
				for (int i = 0; i < _mSmileyArray.Length; i++) {
					_mSmileyArray[i].Y = _mSmileyArray [4].Y + (AlertHandlerPlugin.ScaleY(97.0f) - _mSmileyArray[i].Height);	
					_mSmileyArray[i].ButtonPressedEvent += buttonClicked;
				}
				
				
				

				_mBackground = Resources.Load ("rateus/base") as Texture2D;
				_mBackgroundRect = new Rect ((Screen.width - AlertHandlerPlugin.ScaleX(_mBackground.width))/2, 0, AlertHandlerPlugin.ScaleX(_mBackground.width),AlertHandlerPlugin.ScaleY(_mBackground.height));
				
				_mCloseButton = new GuiButton ("rateus/exit", (Screen.width - AlertHandlerPlugin.ScaleX(_mBackground.width)) / 2 + AlertHandlerPlugin.ScaleX (_mBackground.width) - AlertHandlerPlugin.ScaleX(60), _mBackgroundRect.y + 7, BUTTON_EXIT);
				
				_mCloseButton.X = (Screen.width - AlertHandlerPlugin.ScaleX(_mBackground.width)) / 2 + AlertHandlerPlugin.ScaleX (_mBackground.width) - AlertHandlerPlugin.ScaleX(5) - _mCloseButton.Width;
				_mCloseButton.ButtonPressedEvent += buttonClicked;
				
				
				
				
				
				
				
				SetDialogStatus (true);
				
				generateEvent (true);
			} else {
				// When skipped, listeners still get false at once, so a caller waiting for the
				// close can carry on. The static flag then blocks IsRateUsDialogWillBeShow for the
				// rest of the run.
				SetDialogStatus (false);
				generateEvent (false);
				_mIsAlreadyShown = true;
			}
			
		}
		
		
		
		/// <summary>
		/// Smileys 1 to 3 store RatedApp=1, close and call sendEmail; smileys 4 and 5 store
		/// RatedApp=1, close and call OpenUrl with the package name. Exit closes without storing
		/// anything, so the counter can bring the prompt back later. The close event fires before
		/// the email or URL call.
		/// </summary>
		private void buttonClicked (int aButtonId)
		{
			switch (aButtonId) {
			case BUTTON_SMILEY_1:
				PlayerPrefs.SetInt ("RatedApp", 1);
				SetDialogStatus (false);
				generateEvent (false);
				AlertHandlerPlugin.GetInstance ().sendEmail ();
				break;
			case BUTTON_SMILEY_2:
				PlayerPrefs.SetInt ("RatedApp", 1);
				SetDialogStatus (false);
				generateEvent (false);
				AlertHandlerPlugin.GetInstance ().sendEmail ();
				break;
			case BUTTON_SMILEY_3:
				PlayerPrefs.SetInt ("RatedApp", 1);
				SetDialogStatus (false);
				generateEvent (false);
				AlertHandlerPlugin.GetInstance ().sendEmail ();
				break;
			case BUTTON_SMILEY_4:
				PlayerPrefs.SetInt ("RatedApp", 1);
				SetDialogStatus (false);
				generateEvent (false);
				AlertHandlerPlugin.GetInstance ().OpenUrl (ElnonorUtilityAndroid.GetPackageName());
				break;
			case BUTTON_SMILEY_5:
				PlayerPrefs.SetInt ("RatedApp", 1);
				SetDialogStatus (false);
				generateEvent (false);
				AlertHandlerPlugin.GetInstance ().OpenUrl (ElnonorUtilityAndroid.GetPackageName());
				break;
			case BUTTON_EXIT:
				SetDialogStatus (false);
				generateEvent (false);
				break;
			}
		}
		
		
		
		/// <summary>
		/// Public alias of IsAppShowingDialog; SoundPopup uses it to suspend its own drawing and
		/// input.
		/// </summary>
		public bool IsShowingRateUsDialog ()
		{
			return IsAppShowingDialog ();
		}
		
		/// <summary>
		/// Draw order matters: black cover, then background, then buttons on top.
		/// </summary>
		private void OnGUI ()
		{
			// Nothing is drawn until a show call has loaded the background, even if the flag is
			// set.
			if (IsAppShowingDialog () && _mBackground != null) {
				GUI.depth = 1;
				// The cover is drawn with a black tint, and the next line replaces that tint
				// before the background and buttons are drawn.
				GUI.color = Color.black;
				GUI.DrawTexture (_mFullScreenRect, mBlackTexture);
				GUI.color = new Color (255f, 255f, 255f, 1f);
				GUI.DrawTexture (_mBackgroundRect, _mBackground);
				
				
				_mCloseButton.OnGui ();
				for (int i = 0; i < _mSmileyArray.Length; i++) {
					_mSmileyArray [i].OnGui ();
				}
				
				
			}
		}
		
		private void Update ()
		{
			
			// The buttons poll input only while there are touches and the prompt is up.
			if (Input.touchCount > 0 && _mBackground != null && IsAppShowingDialog ()) {
				_mCloseButton.HandleInput ();
				for (int i = 0; i < _mSmileyArray.Length; i++) {
					_mSmileyArray [i].HandleInput ();
				}
				
			}
			
			// Escape closes and raises false whenever a background has been loaded, whether or not
			// the prompt is currently showing.
			if (Input.GetKeyDown (KeyCode.Escape) && _mBackground != null) {

				SetDialogStatus (false);
				generateEvent (false);
			}

		}



}

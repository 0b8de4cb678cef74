/*
 * Runs a modal popup in which the player sets a name and a country, posts the score to a remote
 * page, then reads the server's reply in an alert. Start computes the scaled layout, loads
 * textures, splits the country list and restores saved values from PlayerPrefs, then starts a
 * network fetch for either the flag or the country name. Update takes input and OnGUI draws, both
 * only while the static isSubmitScorePopupIsOpen is true. Each chooses one of three views from
 * _isCountryListShowing and _isAlertShowing: the country list, the alert or the edit form. Network
 * work runs in WWW coroutines, and the flag lookup chains a page request, a URL reply and an image
 * download.
 */
using UnityEngine;
using System;
using System.Collections;
public class SubmitScore : MonoBehaviour
{
	/// <summary>
	/// ButtonClicked receives these ids from each GuiButton's ButtonPressedEvent and switches on
	/// them.
	/// </summary>
	private const int BUTTON_ID_EDITNAME = 1;
	private const int BUTTON_ID_EDITCOUNTRY = 2;
	private const int BUTTON_ID_SUBMIT = 3;
	private const int BUTTON_ID_OK = 4;
	
	/// <summary>
	/// "Not Found" acts as a sentinel: submit is refused while the name equals it, and ShowingMsg
	/// treats a country of "Not Found" like "other".
	/// </summary>
	private string mPlayerName="Not Found";
	private string mCountryName="Not Found";
	/// <summary>
	/// _TextAsset supplies the comma-separated country names, and _GuiSkin is applied at the start
	/// of each open OnGUI pass.
	/// </summary>
	[SerializeField]private TextAsset _TextAsset;
	[SerializeField]private GUISkin _GuiSkin;
	private Texture2D _TextureBg;
	private Texture2D _TexturePopup;
	private Texture2D _TextureFlagThumb;
	private Texture2D _TextureAlertPopup;
	/// <summary>
	/// Start sets _TextureFlag to the same object as _TextureFlagThumb, so the downloaded flag
	/// overwrites that texture in place.
	/// </summary>
	private Texture2D _TextureFlag;
	private Vector2 _ScrollPosition=Vector2.zero;
	private Rect _RectPopup;
	private Rect _RectFlag;
	private Rect _RectAlertPopup;
	/// <summary>
	/// The country list takes priority, then the alert, else the form is shown; _isSubmitting
	/// blocks a second submit until the reply coroutine ends.
	/// </summary>
	private bool _isCountryListShowing=false;
	private bool _isAlertShowing=false;
	private bool _isSubmitting=false;
	/// <summary>
	/// These are captured once in Start, and the rects built from them are not recomputed later.
	/// </summary>
	private int _ScreenWidth;
	private int _ScreenHeight;
	
	private GuiButton	mButtonEditName;
	private GuiButton	mButtonEditCountry;
	private GuiButton	mButtonSubmit;
	private GuiButton	mButtonOk;
	 
	/// <summary>
	/// Once opened, this stays non-null, so OnGUI copies its text into mPlayerName on every form
	/// frame.
	/// </summary>
	private TouchScreenKeyboard keyboardName;
	private GUIStyle FontScore;
	private GUIStyle FontLabel;
	
	private string [] _CountryList;
	private string _TextAssetString;
	
	private Texture2D blackTexture;
	
	private Rect _RectScrollPosition;
	private Rect _RectScrollView;
	
	/// <summary>
	/// Both are static so other scripts can read them; the popup draws and takes input only while
	/// isSubmitScorePopupIsOpen is true.
	/// </summary>
	public static bool _mIsOkButtonPressed=false;
	public static bool isSubmitScorePopupIsOpen=false;
	
	private string _FlagPageUrl= "http://www.scores.example/CountryFlag/Getflag.aspx?country=";
	private string _AlertMessage="Unable to establish connection. Please try again!";
	/// <summary>
	/// Trace text that is rewritten at each step of the submit path.
	/// </summary>
	public static string network;
	
	/// <summary>
	/// Counter appended to network each time WaitForRequest starts.
	/// </summary>
	private int i;
	// Use this for initialization
	void Start ()
	{
		// Every popup rect and button position below derives from these sizes through ScaleX and
		// ScaleY.
		_ScreenWidth = Screen.width;
		_ScreenHeight = Screen.height;
		LoadTexture ();
		_TextureFlag=_TextureFlagThumb;
		
		FontScore = new GUIStyle ();
		// The font scales from an 800-pixel-wide baseline with integer division, e.g. a width of
		// 1080 gives 27000/800 = 33.
		FontScore.fontSize = 25 * _ScreenWidth / 800;
		
		FontLabel = new GUIStyle ();
		FontLabel.fontSize = 25 * _ScreenWidth / 800;
		
		float width = ScaleX(_TexturePopup.width);
		float height = ScaleY (_TexturePopup.height);
		// The popup is centred: on a 1600x960 screen, a 400x300 texture scales to 800x600 and sits
		// at (400,180).
		_RectPopup = new Rect ((_ScreenWidth-width) / 2f,(_ScreenHeight-height) / 2f,width,height);
		
		// The alert is drawn at 130% of its scaled texture size and is also centred.
		width = ScaleX(_TextureAlertPopup.width)*130/100;
		height = ScaleY (_TextureAlertPopup.height)*130/100;
		_RectAlertPopup = new Rect ((_ScreenWidth-width) / 2f,(_ScreenHeight-height) / 2f,width,height);
		
		// Buttons are built at 0,0 and then placed at offsets measured on the 800x480 design and
		// scaled to the screen.
		mButtonEditName = new GuiButton ("SubmitPopup/edit", 0, 0, BUTTON_ID_EDITNAME);
		mButtonEditName.X = _RectPopup.x+ScaleX(16f);
		mButtonEditName.Y = _RectPopup.y+ScaleY(69f);
		
		mButtonEditCountry = new GuiButton ("SubmitPopup/edit", 0, 0, BUTTON_ID_EDITCOUNTRY);
		mButtonEditCountry.X = _RectPopup.x+ScaleX(16f);
		mButtonEditCountry.Y = _RectPopup.y+ScaleY(232f);
		
		mButtonSubmit = new GuiButton ("SubmitPopup/submit", 0, 0, BUTTON_ID_SUBMIT);

		// Both popups are centred on screen, so centring within the alert rect also centres the
		// button horizontally on the form.
		mButtonSubmit.X = _RectAlertPopup.x+((_RectAlertPopup.width-mButtonSubmit.Width)/2f);
	    mButtonSubmit.Y = _RectPopup.y+ScaleY(312f);
		
		mButtonOk = new GuiButton ("SubmitPopup/ok", 0, 0,BUTTON_ID_OK);
		// The OK button grows to 130% to match the alert; its size must be set before Y and X,
		// which use it to sit 20 design pixels above the alert's bottom and centred.
		mButtonOk.Width *= 1.3f;
		mButtonOk.Height *= 1.3f;
		mButtonOk.Y = _RectAlertPopup.y + _RectAlertPopup.height-mButtonOk.Height-ScaleY(20f);
		mButtonOk.X = _RectAlertPopup.x +((_RectAlertPopup.width-mButtonOk.Width)/2f);
		
		
		// All four buttons share one handler, which tells them apart by the id given at
		// construction.
		mButtonOk.ButtonPressedEvent += ButtonClicked;
		mButtonEditName.ButtonPressedEvent += ButtonClicked;
		mButtonEditCountry.ButtonPressedEvent += ButtonClicked;
		mButtonSubmit.ButtonPressedEvent += ButtonClicked;
		
		// A 1x1 black pixel is stretched full screen as a backdrop; Apply commits the SetPixel
		// change.
		blackTexture=new Texture2D(1,1);
		blackTexture.SetPixel(0, 0, Color.black);
		blackTexture.Apply();
		
		// The asset text must be read before GetAllCountryList splits it.
		_TextAssetString=_TextAsset.text;
		GetAllCountryList();
		
		_RectScrollPosition = new Rect (0, 0, _ScreenWidth, _ScreenHeight);
		// Content height allows one 60-design-pixel row per country, matching the y step in
		// OnGUI's list loop.
		_RectScrollView = new Rect (0,0, _ScreenWidth, _CountryList.Length * ScaleY(60f));
		
		if(PlayerPrefs.HasKey("PlayerName"))
		{
			mPlayerName=PlayerPrefs.GetString("PlayerName");	
		}
		else
		{
			mPlayerName="Not Found";
		}

		// A saved country lets the flag be fetched at once; otherwise the server is asked for a
		// country, and its reply then starts the flag fetch.
		if(PlayerPrefs.HasKey("Country"))
		{
			mCountryName=PlayerPrefs.GetString("Country");
			GetFlagFromServer();
		}
		else
		{
			mCountryName="Not Found";
			GetCountryNameFromServer();
		}
		
		_RectFlag= new Rect(_RectPopup.x+ScaleX(301.0f),_RectPopup.y+ScaleY(150.0f),ScaleX(90.0f),ScaleY(70.0f));
	}
	
	private void LoadTexture ()
	{
		// Start reads the popup and alert widths from these, so they must be loaded before the
		// layout is computed.
		_TextureBg = Resources.Load ("pauseBg/pauseBg") as Texture2D;
		_TexturePopup = Resources.Load ("SubmitPopup/popup") as Texture2D;
		_TextureFlagThumb=Resources.Load ("SubmitPopup/thumbnail") as Texture2D;
		_TextureAlertPopup=Resources.Load ("SubmitPopup/Alert") as Texture2D;
	}
	private void GetAllCountryList()
	{
		// Split keeps every piece as-is, including spaces and empty entries, and each piece
		// becomes one list row.
		_CountryList=_TextAssetString.Split(',');
	}
	private void ButtonClicked(int id)
	{
		switch(id)
		{
		case BUTTON_ID_EDITNAME:
			// The tap is ignored while the earlier keyboard is still active, so a second keyboard
			// does not open over it.
			if(keyboardName!=null && !keyboardName.Equals(string.Empty) && keyboardName.active==true)
			{	
				return;
			}
	    	// The keyboard is prefilled with the saved name, which OnGUI keeps in sync while
	    	// typing.
	    	mPlayerName=PlayerPrefs.GetString("PlayerName");
		    keyboardName = TouchScreenKeyboard.Open(mPlayerName);
		   break;
		case BUTTON_ID_EDITCOUNTRY:
			_isCountryListShowing=true;
			break;
		case BUTTON_ID_SUBMIT:
		    // A submit goes ahead only when no request is pending and a real name is set;
		    // WaitForRequest clears the flag when it finishes.
		    if (!_isSubmitting && !String.IsNullOrEmpty(mPlayerName) && (mPlayerName.CompareTo("Not Found") != 0))
		   	{
				_isSubmitting=true;
				// now we need to put the data to the specified webpage
				string tempName = mPlayerName.Replace(' ', '_');
				string tempCountry = mCountryName.Replace(' ', '_');
				// The name, country and current GamePlay.mGameScore are appended as query fields.
				string ScoreLink = ScoreScene.GetScoreLink() + "&Name=" + tempName + "&Country=" + tempCountry + "&Score=" + GamePlay.mGameScore;
				WWW mData = new WWW(ScoreLink);
				StartCoroutine(WaitForRequest(mData));
				
				network=" StartCoroutine  1";
			}
			break;
		
		case BUTTON_ID_OK:
				// OK hides the bottom banner, closes the popup and sets _mIsOkButtonPressed;
				// because the popup closes too, OnGUI no longer clears that flag.
				InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
			    // The state is set to game over just before the check, so the GameOver scene is
			    // the one loaded.
			    GameModel._GameState=GameModel.GameState.GameStateGameOver;
				_isAlertShowing=false;
				_mIsOkButtonPressed=true;
				isSubmitScorePopupIsOpen=false;
			
			if(GameModel._GameState==GameModel.GameState.GameStateGameOver)
			{
				Application.LoadLevel("GameOver");	
			}
			else if(GameModel._GameState==GameModel.GameState.GameStateCompleted)
			{
				Application.LoadLevel("LevelComplete");	
			}
			
			break;
		}
										
	}
	IEnumerator WaitForRequest(WWW www) 
	{
		// The counter is bumped and appended to the trace before the wait.
		i++;
		network=network+string.Empty+i;
	    // Yielding the WWW suspends the coroutine until the download finishes.
	    yield return www;
		
	    // check for errors
	    if (www.error == null)
	    {
			string data = www.text;
			// On success the body goes to ShowingMsg; on error null is passed, which leaves the
			// failure message.
			ShowingMsg(data);
			network="Inside waitForRequest  2";
			Debug.Log("WWW Ok!: " + www.text);
	    } 
	    else 
	    {
	    	Debug.Log("WWW Error: "+ www.error);
			network="Inside waitForRequest  3";
			ShowingMsg(null);
	    }
		
		Debug.Log(www.isDone);
		// Dispose releases the request once its text has been read.
		www.Dispose();
		
		network="Inside waitForRequest  4";
		// The alert is shown after either outcome, and submitting is allowed again.
		_isAlertShowing=true;
		_isSubmitting=false;
	} 
	
	/// <summary>
	/// Starts from the failure text; null input keeps it, as does a reply without four fields and a
	/// numeric rank. Otherwise the reply has five trailing characters stripped, then splits on '#'
	/// into name, country, score and rank.
	/// </summary>
	private void ShowingMsg(string str)
	{
		string titleText="Connection failure";
		// The failure text is reset on every call, so an earlier success message never lingers.
		this._AlertMessage = "Unable to establish \nconnection. Please try again!";
		   
		 // Replies shorter than five characters also keep the failure message.
		 if (str!=null && str.Length >= 5)
			{
				
				// Example: "Ann#India#120#1" followed by any five characters becomes
				// "Ann#India#120#1", which splits into four fields.
				str=str.Remove(str.Length - 5, 5);
				string[] msgArray=str.Split('#');
				// Fields beyond the fourth are ignored.
				if (msgArray.Length < 4)
				{
					return;
				}
				string mName = msgArray[0];
				
				string mCountry = msgArray[1];
				string mScore = msgArray[2];
				string mRank = msgArray[3];
				
				Debug.Log("mName"+mName+"mCountry"+mCountry+"mScore"+mScore+"mRank"+mRank);
				int rank;
				// A non-numeric rank keeps the failure text.
				if (!int.TryParse(mRank, out rank))
				{
					return;
				}
				
				// Rank 1 greets the name from the reply and adds the country unless it is a
				// placeholder.
				if(rank==1)
				{
					titleText="Congratulations";
					// "other" in three casings, plus the "Not Found" sentinel, count as having no
					// country.
					if (mCountry == "other" || mCountry == "Not Found" || mCountry == "OTHER" || mCountry == "Other")
						{
							_AlertMessage = "Hello! \n"+maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mName))) + "! you have highest\nscore in the World.";
						    
                        }
                    else
						{
							_AlertMessage ="Hello \n"+ maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mName)))+ "! you made your country\n( " + RemoveSpaceAndOtherSymbol(mCountry) +" ) proud since \nyou have highest score\nin the World.";
						}	
					
				}
				else
				if(rank==0)
				{
						// Rank 0 builds a try-again text from the reply's name, country and score;
						// the branch with a country also greets mPlayerName.
						titleText="Try again";
						if (mCountry == "other" || mCountry == "Not Found" || mCountry == "OTHER" || mCountry == "Other")
						{
							this._AlertMessage = maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mName))) + " has highest score " + mScore + ".\n\nNow its your turn :)" ;
								
                        }
                        else
						{
							this._AlertMessage = "Hello! \n"+ maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mPlayerName))) + " ,\n" + maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mName))) +" from " + maxString13(RemoveSpaceAndOtherSymbol(mCountry)) +"\nhas highest score " + mScore + ".\nNow its your turn :)";
						}	
					
				}
				else
				{
					// Any other parsed rank, including negative ones, gets the top-10 message with
					// the local player name.
					titleText="Congratulations";
					_AlertMessage ="Hello! \n"+ maxString12(RemoveSpaceAndOtherSymbol(FirstCharToUpper(mPlayerName))) + "! You are among\nthe top 10 scorers in the world :)";
					
				}	
								    	
			}
	}

	/// <summary>
	/// Past 12 characters keeps 12 plus "..", e.g. a 20-character name shows as 14 characters.
	/// </summary>
	private string maxString12(string str)
	{
		if(str.Length>12)
		{			
			return str.Substring(0,12)+"..";
		}
		return str;
	}
	/// <summary>
	/// Like maxString12 with a 13-character cut, so a 22-character country shows as 15 characters.
	/// </summary>
	private string maxString13(string str)
	{
		if(str.Length>13)
		{			
			return str.Substring(0,13)+"..";
		}
		return str;
	}
	/// <summary>
	/// Strings longer than 18 keep their first 19 characters plus "..", so a 25-character name
	/// shows as 21.
	/// </summary>
	private string maxString18(string str)
	{
		if(str.Length>18)
		{			
			return str.Substring(0,19)+"..";
		}
		return str;
	}
	// Replace # and _ with spaces
    private string RemoveSpaceAndOtherSymbol(string str)
	{
		// This reverses the underscore encoding applied on submit, so names are displayed with
		// spaces.
		str=str.Replace('#',' ');
		str=str.Replace('_',' ');
		return str;
	}
	
	// put First Letter upper
	private string FirstCharToUpper(string input)
	{
	    // Null or empty input returns the "Not Found" sentinel; otherwise only the first character
	    // is upper-cased, e.g. "ann" gives "Ann".
	    if (!String.IsNullOrEmpty(input))
        {
        	return input.Substring(0, 1).ToUpper() + input.Substring(1, input.Length - 1);
        }
        else return "Not Found";
	}
	
	
	void OnGUI()
	{
		if(isSubmitScorePopupIsOpen==true)
		{
			// Each open pass clears this flag, and only the OK handler sets it again, at the same
			// moment it closes the popup.
			_mIsOkButtonPressed=false;
			GUI.skin = _GuiSkin;
			// The full black backdrop sits behind all three views.
			GUI.DrawTexture(new Rect( 0, 0, _ScreenWidth,_ScreenHeight ), blackTexture );
			if(_isCountryListShowing==false)
			{
			    Color clr = GUI.color;
				// The background and a second black layer are drawn at 30% alpha to dim the scene;
				// the colour is then restored so later widgets draw opaque.
				GUI.color = new Color(clr.r, clr.g, clr.b, 0.3f);
				GUI.DrawTexture(new Rect( 0, 0, _ScreenWidth,_ScreenHeight ), _TextureBg );
				GUI.DrawTexture(new Rect( 0, 0, _ScreenWidth,_ScreenHeight ), blackTexture );
				GUI.color = clr;
				if(_isAlertShowing==false)
				{
					GUI.DrawTexture(_RectPopup,_TexturePopup);
					
					mButtonEditName.OnGui();
					mButtonEditCountry.OnGui();
					mButtonSubmit.OnGui();
			
	    			// After the first keyboard opens, any non-empty text is copied every frame and
	    			// saved, so edits persist as typed.
	    			if(keyboardName != null) 
			    	{			     
			       		if (!keyboardName.text.Equals(String.Empty))
			       		{
			       			mPlayerName = keyboardName.text;
			         	}
                 		PlayerPrefs.SetString("PlayerName", mPlayerName);	
			   		}
				
					// The flag shows the thumbnail until WaitForRequestFlagTexture fills the
					// shared texture.
					GUI.DrawTexture(_RectFlag, _TextureFlag);
					
					GUI.Label(new Rect(_RectAlertPopup.x+ScaleX(95f),_RectAlertPopup.y+ScaleY(140f),ScaleX(400f),ScaleY(60f)),"<color=White>"+maxString18(mPlayerName)+"</color>",FontScore);
					GUI.Label(new Rect(_RectAlertPopup.x+ScaleX(95f),_RectAlertPopup.y+ScaleY(308f),ScaleX(400f),ScaleY(60f)),"<color=White>"+maxString18(mCountryName)+"</color>",FontScore);
				
				}
				else
				{
					// The alert view shows only the image, the message and OK.
					GUI.DrawTexture(_RectAlertPopup,_TextureAlertPopup);
					GUI.Label(new Rect(_RectAlertPopup.x+ScaleX(35f),_RectAlertPopup.y+ScaleY(91f),ScaleX(220),ScaleY(80f)),"<color=White>"+this._AlertMessage+"</color>",FontLabel);
					mButtonOk.OnGui();
				}
		    }
		    else
		    {
				float y=0;
				// Begin the scroll view
				_ScrollPosition = GUI.BeginScrollView(_RectScrollPosition, _ScrollPosition, _RectScrollView);
				for(int i=0;i<_CountryList.Length;i++)
				{	
					// Rows step by 60 design pixels but each button is 25 high; tapping one saves
					// the country, closes the list and fetches its flag.
					if(GUI.Button(new Rect(0, y, _ScreenWidth, ScaleY(25)),"<color=white>"+_CountryList[i]+"</color>",FontScore) )
					{
						mCountryName=_CountryList[i];
						_isCountryListShowing=false;
							
						PlayerPrefs.SetString("Country",mCountryName);
						GetFlagFromServer();
					}
				
					y+=ScaleY(60f);
				}
			
				GUI.EndScrollView();
		    }
		}
	}


	void Update()
	{
	if(isSubmitScorePopupIsOpen==true)
	{
		if(_isCountryListShowing==false)
		{
		if(_isAlertShowing==false)
		{
			// On the form, Escape closes the popup and shows the top banner.
			mButtonEditName.HandleInput();
			mButtonEditCountry.HandleInput();
			mButtonSubmit.HandleInput();
			
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				isSubmitScorePopupIsOpen=false;
				InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
				
			}
		}
		else
		{
			// In the alert, Escape hides the top banner and goes to the main menu.
			mButtonOk.HandleInput();
			if(Input.GetKeyDown(KeyCode.Escape))
			{		
				InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
				GameModel._GameScene=GameModel.GameScene.Menu;
				Application.LoadLevel("MainMenu");
			}		
		}
		}
		else
		{
			// In the list, Escape returns to the form, and a one-finger drag scrolls.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				_isCountryListShowing=false;
			}
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				Vector2 pos = new Vector2(touch.position.x,Screen.height - touch.position.y);
				switch(touch.phase)
				{
					case TouchPhase.Began:
						break;
					case TouchPhase.Moved :
						// Get movement of the finger since last frame
					
						float deltaTimeFactor = Time.deltaTime / touch.deltaTime;
						// To prevent "0/0" (computing NaN)
						if (deltaTimeFactor == 0f||float.IsNaN(deltaTimeFactor) || float.IsInfinity(deltaTimeFactor))     
						{
							// Zero, NaN or infinite ratios fall back to 1, which uses the raw
							// touch delta.
							deltaTimeFactor = 1f;
						}
						// The ratio of frame time to touch time rescales the drag, e.g.
						// 0.016/0.032 halves it; a positive upward touch delta raises the scroll
						// offset, so the content follows the finger.
						Vector2 touchDeltaPosition = touch.deltaPosition * deltaTimeFactor;
						// Move content by the same amount the finger moved
						_ScrollPosition.y += touchDeltaPosition.y;
						break;
				}
			}
		}
		}
	}
	
	/// <summary>
	/// This is the first of three chained requests: the flag page returns a URL as text, and that
	/// URL is then downloaded into _TextureFlag.
	/// </summary>
	private void GetFlagFromServer()
	{
		
		// Spaces and '#' in the country become underscores, and the URL is trimmed before the
		// request.
		string uri = _FlagPageUrl+ RemoveSpace(mCountryName);
		WWW mData = new WWW(uri.Trim());
	    StartCoroutine(WaitForRequestFlagLink(mData));
		
	}
	/// <summary>
	/// Turns '#' and spaces into underscores for use in the flag query.
	/// </summary>
	private string RemoveSpace(string str)
	{
		str=str.Replace('#', '_');
		str=str.Replace('#', '_');
		str=str.Replace(' ', '_');
		return str;
	}
	//Waiting for response
	IEnumerator WaitForRequestFlagLink(WWW www) 
	{
	    yield return www;
		// check for errors
	    if (www.error == null)
	    {
			string data = www.text;
			// The whole response body is treated as the image URL for the next request.
			GetFlagTextureFromServer(data);
			Debug.Log("WWW Ok!: " + www.text);
	    } 
	    else 
	    {
	    	Debug.Log("WWW Error: "+ www.error);
	    }    
		www.Dispose();
	}
	
	private void GetFlagTextureFromServer(string str)
	{
		// The URL text is trimmed before it is requested.
		WWW mData = new WWW(str.Trim());
	    StartCoroutine(WaitForRequestFlagTexture(mData));
		
	}
	
	IEnumerator WaitForRequestFlagTexture(WWW www) 
	{
	    yield return www;
		// check for errors
	    if (www.error == null)
	    {
				// LoadImageIntoTexture replaces the shared texture's contents, so OnGUI shows the
				// new flag without swapping references.
				www.LoadImageIntoTexture(_TextureFlag);
				Debug.Log("WWW Ok!: " + www.text);
				
	    } 
	    else 
	    {
	    	Debug.Log("WWW Error: "+ www.error);
	    }    
		www.Dispose();
	}
	
	/// <summary>
	/// Runs only when no country is saved; the whole response body is taken as the country name.
	/// </summary>
	private void GetCountryNameFromServer()
	{
		
		string uri = "http://scores.example/score/TopTenScore.aspx?ScoreModule=1";
		WWW mData = new WWW(uri);
	    StartCoroutine(WaitForCountry(mData));
	}
	
	  IEnumerator WaitForCountry(WWW www) 
	{
	    yield return www;
		// check for errors
	    if (www.error == null)
	    {
			string data = www.text;
			// The reply is saved so later starts skip this request, and then its flag is fetched.
			mCountryName=data;
			PlayerPrefs.SetString("Country",mCountryName);
			GetFlagFromServer();
			Debug.Log("WWW Ok!: " + www.text);
	    } 
	    else 
	    {
	    	Debug.Log("WWW Error: "+ www.error);
	    }    
		www.Dispose();
	}
	
	 /// <summary>
	 /// Scales a length designed for an 800-wide screen, which works out to x*Screen.width/800,
	 /// e.g. 100 at 1280 wide gives 160.
	 /// </summary>
	 float ScaleX(float x)
    {
       float width =(Screen.width-800.0f)/800.0f * 100;
       float addvalue = (x * width / 100);
       return x+addvalue;
    }

   
    /// <summary>
    /// Scales the same way against a 480-high design, e.g. 60 on a 720-high screen gives 90.
    /// </summary>
    float ScaleY(float y)
    {
        float height =(Screen.height-480.0f)/480.0f * 100;
        float addvalue = (y * height / 100);
        return y+addvalue;
    }
}

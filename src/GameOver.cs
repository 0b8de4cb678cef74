/*
 * Builds the game-over screen: it records the finished round's score in PlayerPrefs, draws the
 * result panel with three buttons, and downloads the best score's name, country and flag to show
 * beside it. Start saves the scores, lays out the textures, and sends the score request.
 * WaitForRequest hands the reply to GetAllNameScoreAndCountry, which sets _isAllScoreGot. Update
 * sees that flag and starts the two-step flag download once, whose texture OnGUI then draws. OnGUI
 * and HandleInput both check the shared SubmitScore and rate-us popup flags, so only the top layer
 * is drawn and takes input.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour 
{
	//Background
	private Texture2D _mTextureBg;
	private Texture2D _mTextureChain;
	private Texture2D _mTextureHead;


	//Rect
	private Rect _mRectBg;
	private Rect _mRectChain1;
	private Rect _mRectChain2;
	private Rect _mRectHead;

	//Rect's for BLank i.e AddPopup  
	private Texture2D _mTextureBlank;
	private Rect _mRectBlank;

	/// <summary>
	/// Filled by LoadButton in the order submit, replay, rate us, and drawn and polled every frame
	/// by OnGUI and HandleInput.
	/// </summary>
	private GuiButton[] mButton = new GuiButton[3];

	//Button Ids
	private const int SUBMIT = 1;
	private const int REPLAY = 2;
	private const int RATEUS = 3;
	
	/// <summary>
	/// Placeholders that are shown until the score reply is parsed; they are not changed if the
	/// request fails.
	/// </summary>
	private string _GlobalName = "Not Found";
	private string _GlobalCountry = "Not Found";
	private string _GlobalScore = "00";
	/// <summary>
	/// _isAllScoreGot is set by the parser, and _isFlagGet makes Update start the flag download
	/// only once.
	/// </summary>
	private bool _isAllScoreGot = false;
	private bool _isFlagGet = false;

	/// <summary>
	/// Base of the flag lookup request; GetFlagFromServer appends the country and a count
	/// parameter.
	/// </summary>
	private string _FlagPageUrl = "http://www.adserver.example/CountryFlag/Getflag.aspx?country=";

	//Rate Us
	private RateusPopup _RateUsPopup;
	//Ad Stuffs
	private BannerAddImp _BannerAddImp;
	private AddFullFrame _AddFrame;

	//Label Stuffs
	private GUIStyle FontScore;
	private int _LocalTopScore;

	/// <summary>
	/// Best local score, copied in Start; the submit button does nothing unless it is above zero.
	/// </summary>
	private int mScoreCheck;

	//TexterMakerStuffs
	private Texture2D mFlagThumbnail;
	private Rect _RectFlag;

	void Start () 
	{
		FontScore = new  GUIStyle ();
		// Font size grows with screen width from 24 at 800 pixels, so a 1600-pixel-wide screen
		// gives 48.
		FontScore.fontSize=24*Screen.width/800;
		// Adds this round's score to the running "star" total on every visit to this screen.
		PlayerPrefs.SetInt ("star", PlayerPrefs.GetInt ("star") + GamePlay.mGameScore);
		int topScore=PlayerPrefs.GetInt("LocalHighScore");
		if (GamePlay.mGameScore > topScore)
		{
			PlayerPrefs.SetInt ("LocalHighScore", GamePlay.mGameScore);
		}
		// Read again after the possible update so that the best score shown already includes this
		// round.
		int topScore1=PlayerPrefs.GetInt("LocalHighScore");
		_LocalTopScore = topScore1;
		mScoreCheck = topScore1;

		//Getting Background Texture.
	 	_mTextureBg = Resources.Load( "GameOver/bg")as Texture2D;
		_mRectBg = new Rect (0, 0,Screen.width,Screen.height);

		_mTextureHead = Resources.Load( "GameOver/head") as Texture2D;
		// Positions and sizes are given in 800x480 layout units and stretched by ScaleX and ScaleY
		// to the real screen.
		_mRectHead = new Rect (ScaleX(0f),ScaleY(0f),ScaleX(_mTextureHead.width),ScaleY(_mTextureHead.height));

		_mTextureChain = Resources.Load( "GameOver/chain") as Texture2D;
		_mRectChain1 = new Rect (ScaleX(535f),ScaleY(65f),ScaleX(_mTextureChain.width),ScaleY(_mTextureChain.height));
		_mRectChain2 = new Rect (ScaleX(669f),ScaleY(65f),ScaleX(_mTextureChain.width),ScaleY(_mTextureChain.height));

		//Flag Thumbnail
		_RectFlag =  new Rect (ScaleX(185f),ScaleY(85f),ScaleX(84f),ScaleY(84f));
		//Blank
		_mTextureBlank = Resources.Load( "pauseBg/pauseBg")as Texture2D;
		_mRectBlank = new Rect (0, 0,Screen.width,Screen.height);


		// Buttons are created before the popup and ad components, and the score request is sent
		// last, once everything that OnGUI reads exists.
		LoadButton ();
		_RateUsPopup=new RateusPopup();
		//Banner Ad Loaded
		InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
		_BannerAddImp = gameObject.GetComponent<BannerAddImp>();
		_AddFrame = gameObject.GetComponent<AddFullFrame>();
		
		GetScoreData();
	
	}
	
	/// <summary>
	/// Creates the three buttons from the parallel id and position arrays and routes their presses
	/// to Button_PressedEvent.
	/// </summary>
	void LoadButton(){
		int[] ids = new int[3]{SUBMIT,REPLAY,RATEUS};
		int[] xs = new int[3]{513,513,513};
		int[] ys = new int[3]{145,220,297};
		for(int i=0; i<mButton.Length; i++){
			// Button textures load from "GameOver/1" to "GameOver/3", and the position is set
			// after construction through X and Y.
			mButton[i] = new GuiButton("GameOver/"+(i+1),0f,0f,ids[i]);
			mButton[i].X = ScaleX(xs[i]);
			mButton[i].Y = ScaleY(ys[i]);
			mButton[i].ButtonPressedEvent +=new GuiButton.ButtonPressed(Button_PressedEvent);
		}

	}
	
	void Button_PressedEvent(int aId){
		switch(aId){
			case SUBMIT:
			// Submitting opens the shared submit popup only when a positive best score exists,
			// which stops OnGUI and HandleInput on this screen.
			if(mScoreCheck>0){
				InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
				SubmitScore.isSubmitScorePopupIsOpen=true;
			}
				break;
			case REPLAY:
				InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
				// The game state is set back to playing before the GamePlay scene is loaded.
				GameModel._GameState=GameModel.GameState.GameStatePlaying;
				Application.LoadLevel ("GamePlay");
				break;
			case RATEUS:
				InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
				_RateUsPopup.IsRateUsShow=true;
				break;
		}
	}
	
	void Update () 
	{

		// The flag request depends on the parsed country, so it waits for the parser; setting
		// _isFlagGet first keeps it to one request.
		if (_isAllScoreGot && !_isFlagGet) {
			_isFlagGet = true;
			GetFlagFromServer();
		}
		HandleInput ();
	}
	
	void OnGUI () 
	{
		// Only one layer is active at a time: the submit popup, then the rate-us popup, then the
		// full-frame ad, and only then the panel itself.
		if (!SubmitScore.isSubmitScorePopupIsOpen) 
		{
			if(!_RateUsPopup.IsRateUsShow)
			{
				if(!_AddFrame.isShowingFrameAdd)
				{
					GUI.DrawTexture (_mRectBg , _mTextureBg);
					GUI.DrawTexture (_mRectChain1,_mTextureChain);
					GUI.DrawTexture (_mRectChain2,_mTextureChain);
					GUI.DrawTexture (_mRectHead,_mTextureHead);
					for(int i=0; i<mButton.Length; i++){
						mButton[i].OnGui();
					}

					// mFlagThumbnail stays unset until WaitForRequestFlagTexture assigns the
					// downloaded texture.
					GUI.DrawTexture (_RectFlag,mFlagThumbnail);

					string TempName=FirstCharToUpper(_GlobalName);
					// The name is cut to 12 characters plus "..", so the later maxString18 call
					// never shortens it further.
					TempName=maxString12(TempName);
					string TempScore=_GlobalScore;

					string TempCountry=FirstCharToUpper(_GlobalCountry);

					GUI.Label (new Rect(ScaleX(61),ScaleY(160),50,50),"<color=White>   Name : "+maxString18(TempName)+"</color>",FontScore);
					GUI.Label (new Rect(ScaleX(61),ScaleY(200),50,50),"<color=White>Country : "+maxString18(TempCountry)+"</color>",FontScore);
					GUI.Label (new Rect(ScaleX(61),ScaleY(240),50,50),"<color=White>   Score : "+TempScore+"</color>",FontScore);
					// The current score is padded to three digits by integer division, so 7 shows
					// as "007", 42 as "042" and 150 as "150"; the best score below uses the same
					// rule.
					if(GamePlay.mGameScore/100<=0){
						if(GamePlay.mGameScore/10<=0){
							GUI.Label (new Rect(ScaleX(61),ScaleY(338),50,50),"<color=white>Current : 00" +GamePlay. mGameScore+"</color>",FontScore);
						}
						else{
							GUI.Label (new Rect(ScaleX(61),ScaleY(338),50,50),"<color=white>Current : 0" +GamePlay. mGameScore+"</color>",FontScore);
						}
					}
					else{
						GUI.Label (new Rect(ScaleX(61),ScaleY(338),50,50),"<color=white>Current : " +GamePlay. mGameScore+"</color>",FontScore);
					}
					if(_LocalTopScore/100<=0){
						if(_LocalTopScore/10<=0){
							GUI.Label (new Rect(ScaleX(61),ScaleY(379),50,50),"<color=white>    Best : 00" +_LocalTopScore+"</color>",FontScore);
						}
						else{
							GUI.Label (new Rect(ScaleX(61),ScaleY(379),50,50),"<color=white>    Best : 0" +_LocalTopScore+"</color>",FontScore);
						}
					}
					else{
						GUI.Label (new Rect(ScaleX(61),ScaleY(379),50,50),"<color=white>    Best : " +_LocalTopScore+"</color>",FontScore);
					}

					// While the panel is visible the banner is placed with these arguments; the
					// full-frame ad branch below passes different ones.
					_BannerAddImp.SetXAndY(true,Screen.width - 500,100.0f,true);
				}
				else
				{
					// While the full-frame ad is up, a full-screen backdrop replaces the panel.
					GUI.DrawTexture (_mRectBlank , _mTextureBlank);
					_BannerAddImp.SetXAndY(false,Screen.width,80.0f,false);
				}
			}
			else
			{
				_RateUsPopup.OnGui();
			}
		}
	}
	private void HandleInput()
	{
		if (!SubmitScore.isSubmitScorePopupIsOpen) 
		{
			if(!_RateUsPopup.IsRateUsShow)
			{
				for(int i=0; i<mButton.Length; i++){
					mButton[i].HandleInput();
				}
				// Escape hides the banner and returns to the BgScreen scene.
				if (Input.GetKeyDown (KeyCode.Escape))
				{
					InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
					Application.LoadLevel ("BgScreen");
				}
			}
			else
			{
				_RateUsPopup.HandleInput();
				// With the rate-us popup open, Escape closes only the popup, which gives input
				// back to the buttons on the next frame.
				if (Input.GetKeyDown (KeyCode.Escape))
				{
					InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
					_RateUsPopup.IsRateUsShow=false;
				}

			}
		}
	}
	
	private string GetTextFromInt(int score)
	{
		string temp = "" + score;
		if (temp.Length == 1) 
		{
			temp = "0000"+ temp;
		}
		else if (temp.Length == 2) 
		{
			temp = "000"+ temp;
		}
		else if (temp.Length == 3) 
		{
			temp = "00"+ temp;
		}
		else if (temp.Length == 4) 
		{
			temp = "0"+ temp;
		}
		return temp;
	} 

	/// <summary>
	/// Sends the score request to the link from ScoreScene and lets a coroutine wait for it, so
	/// Start is not blocked.
	/// </summary>
	private void GetScoreData()
	{
		WWW www = new WWW (ScoreScene.GetScoreLink());
		StartCoroutine (WaitForRequest (www));
	}

	private IEnumerator WaitForRequest(WWW www) 
	{
		// Yielding the WWW object resumes this coroutine after the download has finished.
		yield return www;
		// check for errors
		if (www.error == null) 
		{
			var text = www.text;
			Debug.Log("WWW Ok!: " + www.text);
			// Only a successful reply is parsed; on error the placeholder name, country and score
			// stay, and _isAllScoreGot stays false.
			GetAllNameScoreAndCountry(text);

		} else {
			Debug.Log("WWW Error: "+ www.error);
		}
		
		Debug.Log (www.isDone);    
		
		www.Dispose();
	} 

	private void GetFlagFromServer()
	{
		// An empty country sends no request, and because _isFlagGet is already true, Update does
		// not try again.
		if (string.IsNullOrEmpty (_GlobalCountry)) {
			_isAllScoreGot=false;
		} else {
			var TempCount=Time.time;
			// Spaces and '#' in the country become '_', and the current Time.time is added, so
			// each request URL differs.
			var name = _FlagPageUrl + RemoveSpace (_GlobalCountry)+ "&count="+ TempCount;
			WWW www= new WWW (name.Trim());
			StartCoroutine(WaitForRequestFlagLink (www));
		}
	}
	/// <summary>
	/// Turns spaces and '#' into underscores so the country name fits into a query string.
	/// </summary>
	string RemoveSpace(string str)
	{
		string tmpstr = str.Replace ('#', '_');
		tmpstr = tmpstr.Replace ('#', '_');
		tmpstr = tmpstr.Replace (' ', '_');
		
		return tmpstr;
	}
	
	private IEnumerator WaitForRequestFlagLink(WWW www) 
	{
		yield return www;
		if (www.error == null) 
		{
			// The reply of the lookup is itself a URL, which the second request uses to fetch the
			// flag image.
			var FlagPageUrl = www.text;
			GetFlagTextureFromServer(FlagPageUrl);
		} else 
		{
			Debug.Log("WWW Error: " + www.error);
		}
		www.Dispose();
	} 
	

	private void GetFlagTextureFromServer(string str)
	{
		WWW www= new WWW (str.Trim());
		StartCoroutine(WaitForRequestFlagTexture(www));
	}
	
	private IEnumerator WaitForRequestFlagTexture(WWW www) 
	{
		yield return www;
		if (www.error == null) 
		{
			// A successful download replaces the flag texture that OnGUI draws; on error none is
			// set.
			mFlagThumbnail = www.texture;
		}else {
			Debug.Log("WWW Error: " + www.error);
		}
		www.Dispose();
	}
	/// <summary>
	/// Reads the reply as name, '#', country, '#', score, "&lt;br/&gt;", with '_' turned into a
	/// space in the name and country. For "jo_ann#new_zealand#120&lt;br/&gt;" this sets "jo ann",
	/// "new zealand" and "120" and stops at the first "&lt;br/&gt;". The ready flag is set even
	/// when the score marker is missing.
	/// </summary>
	public void GetAllNameScoreAndCountry(string str)
	{
		if (str == null) 
		{
			return;
		}
		Debug.Log("Score Screen"+str);
		char[] charArray=str.ToCharArray ();
		int i=0;
		int j=0;
		int b=0;

		string ColorString=string.Empty;
		bool isname=true;
		bool iscountry=false;
		char the = '#';

		int count=0;
		while (count < charArray.Length) 
		{

			if (charArray[count] != the && isname) 
			{
				if(charArray[count]=='_'){
					ColorString+=" ";
				}else{
					ColorString += charArray[count];
				}
				count++;
			}
			else if (charArray[count] == the && isname) 
			{
				_GlobalName=ColorString;
				ColorString=string.Empty;
				isname = false;
				iscountry = true;
				count++;
			}
			else if (charArray[count] != the && iscountry) 
			{
				if(charArray[count]=='_'){
					ColorString+=" ";
				}else{
					ColorString += charArray[count];
				}
				count++;
			}
			else if (charArray[count] == the && iscountry) 
			{
				_GlobalCountry=ColorString;
				ColorString=string.Empty;
				isname = false;
				iscountry = false;
				count++;
			}
			else if(isname==false && iscountry==false && charArray[count] != the && charArray[count] != '<')
			{
				// After the second '#', every character except '#' and '<' is collected into the
				// score.
				ColorString += charArray[count];
				count++;
			}
			else if(charArray[count]=='<' && count+4 < charArray.Length && charArray[count+1] == 'b' && charArray[count+2]=='r' && charArray[count+3]=='/' && charArray[count+4]=='>')
			{
				// A "<br/>" ends the first record; the loop breaks, so any later records in the
				// reply are ignored.
				_GlobalScore=ColorString;
				ColorString=string.Empty;
				isname = true;
				iscountry = false;
				count = count+5;
				break;
			}
			else
			{
				// Characters that fit no state, such as a third '#' or a '<' that does not start
				// "<br/>", are skipped.
				count++;
			}
			
		}

		_isAllScoreGot = true;
		
	}
	
	/// <summary>
	/// Capitalizes only the first letter; null or empty input gives "Not Found", the same text as
	/// the placeholders.
	/// </summary>
	string FirstCharToUpper(string input)
	{
		if (!string.IsNullOrEmpty (input)) 
		{
			var FirstUpperCaseString = input.Substring (0, 1).ToUpper () + input.Substring (1, input.Length - 1);
			return FirstUpperCaseString;
		}
		return "Not Found";
	}
	
	string ReplaceSpaceAndOtherSymbol(string str)
	{
		str = str.Replace ('#', '_');
		return str = str.Replace (' ', '_');
	}

	/// <summary>
	/// Strings longer than 12 characters are cut to 12 and followed by "..", so a 15-character name
	/// is shown as 14 characters.
	/// </summary>
	public string maxString12(string str)
	{
		if (str.Length > 12) {
			return str.Substring (0, 12) + "..";
		}
		return str;
	}


	/// <summary>
	/// Strings longer than 17 characters keep their first 18 characters and get "..", so a
	/// 20-character country is shown as 20 characters.
	/// </summary>
	public string maxString18(string str)
	{
		if (str.Length > 17) {
			return str.Substring (0, 18) + "..";
		}
		return str;
	}

	/// <summary>
	/// Scales a position from the 800-unit layout width to the screen, giving x * width / 800; on a
	/// 1600-pixel screen ScaleX(513) gives 1026.
	/// </summary>
	private float ScaleX(float x)
	{
		float addSize = ((float)Screen.width - 800) / 800 * 100;
		float tempPercent = (x*addSize)/100;
		return x+tempPercent;
	}

	//Scale
	private float ScaleY(float y)
	{
		// The same as ScaleX against a 480-unit layout height, so ScaleY(145) on a 960-pixel-high
		// screen gives 290.
		float addSize = ((float)Screen.height - 480) / 480 * 100;
		float tempPercent = (y*addSize)/100;
		return y+tempPercent;
	}
}

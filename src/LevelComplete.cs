/*
 * Shows the level-complete screen. On start it records progress and the best score in PlayerPrefs,
 * lays out textures and three buttons scaled from an 800x480 layout, shows the top banner and
 * requests leaderboard data from a server. The response arrives in a coroutine and is parsed into
 * the name, country and score fields that OnGUI draws each frame. Update passes input to the
 * buttons, and their pressed event loads the next level, replays, or starts the share coroutine.
 * OnGUI and HandleInput both check the submit-score and rate-us popups first, so while either
 * popup is open the screen's own buttons neither draw nor react.
 */
using System;
using System.Collections;
using UnityEngine;

public class LevelComplete : MonoBehaviour
{
	private void Start()
	{
		this.FontScore = new GUIStyle();
		// The font size scales with screen width from 24 at 800 pixels, and integer division
		// truncates the result; for example, a width of 1280 gives 30720 / 800 = 38.
		this.FontScore.fontSize = 24 * Screen.width / 800;
		// Target goes up by one each time this scene starts, counting from a default of 2, so the
		// first completion stores 3.
		PlayerPrefs.SetInt("Target", PlayerPrefs.GetInt("Target", 2) + 1);
		PlayerPrefs.SetInt("star", PlayerPrefs.GetInt("star") + GamePlay.mGameScore);
		// The current score is always added to the running star total, but the stored best is
		// replaced only when it is beaten; reading it back afterwards leaves _LocalTopScore
		// holding the larger of the two.
		int storedHighScore = PlayerPrefs.GetInt("LocalHighScore");
		if (GamePlay.mGameScore > storedHighScore)
		{
			PlayerPrefs.SetInt("LocalHighScore", GamePlay.mGameScore);
		}
		int highScore = PlayerPrefs.GetInt("LocalHighScore");
		this._LocalTopScore = highScore;
		this._mTextureBg = (Resources.Load("GameOver/bg") as Texture2D);
		this._mRectBg = new Rect(0f, 0f, Screen.width, Screen.height);
		this._mTextureHead = (Resources.Load("completed/head") as Texture2D);
		// Rects are placed in 800x480 design units and passed through ScaleX and ScaleY. A texture
		// that fails to load would throw here, because its width and height are read.
		this._mRectHead = new Rect(this.ScaleX(0f), this.ScaleY(0f), this.ScaleX(this._mTextureHead.width), this.ScaleY(this._mTextureHead.height));
		this._mTextureChain = (Resources.Load("GameOver/chain") as Texture2D);
		this._mRectChain1 = new Rect(this.ScaleX(535f), this.ScaleY(65f), this.ScaleX(this._mTextureChain.width), this.ScaleY(this._mTextureChain.height));
		this._mRectChain2 = new Rect(this.ScaleX(669f), this.ScaleY(65f), this.ScaleX(this._mTextureChain.width), this.ScaleY(this._mTextureChain.height));
		this._RectFlag = new Rect(this.ScaleX(300f), this.ScaleY(500f), this.ScaleX(84f), this.ScaleY(84f));
		this._mTextureBlank = (Resources.Load("pauseBg/pauseBg") as Texture2D);
		this._mRectBlank = new Rect(0f, 0f, Screen.width, Screen.height);
		this.LoadButton();
		this._RateUsPopup = new RateusPopup();
		InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
		// BannerAddImp and AddFullFrame are looked up on this same GameObject, and OnGUI uses both
		// of them every frame.
		this._BannerAddImp = base.GetComponent<BannerAddImp>();
		this._AddFrame = base.GetComponent<AddFullFrame>();
		// The score request starts last; until it completes, the labels show the field defaults.
		this.GetScoreData();
	}

	private void LoadButton()
	{
		int[] ids = new int[]
		{
			NEXT,
			REPLAY,
			SHARE
		};
		int[] posX = new int[]
		{
			513,
			513,
			513
		};
		int[] posY = new int[]
		{
			145,
			220,
			297
		};
		// The loop runs over mButton's fixed length of three, so ids, posX and posY must keep at
		// least three entries in matching order; button i loads the image completed/(i+1).
		for (int i = 0; i < this.mButton.Length; i++)
		{
			this.mButton[i] = new GuiButton("completed/" + (i + 1), 0f, 0f, ids[i]);
			this.mButton[i].X = this.ScaleX(posX[i]);
			this.mButton[i].Y = this.ScaleY(posY[i]);
			this.mButton[i].ButtonPressedEvent += this.Button_PressedEvent;
		}
	}

	/// <summary>
	/// NEXT and REPLAY both hide the banner and load the GamePlay scene; REPLAY also resets the
	/// game state to playing before the load.
	/// </summary>
	private void Button_PressedEvent(int aId)
	{
		switch (aId)
		{
		case NEXT:
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			Application.LoadLevel("GamePlay");
			break;
		case REPLAY:
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			GameModel._GameState = GameModel.GameState.GameStatePlaying;
			Application.LoadLevel("GamePlay");
			break;
		case SHARE:
			// mIsProcessing blocks a second share coroutine while one is still running; the banner
			// is hidden whether or not a new one starts.
			if (!this.mIsProcessing)
			{
				base.StartCoroutine("ShareScreenshot");
			}
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			break;
		}
	}

	private void Update()
	{
		this.HandleInput();
	}

	/// <summary>
	/// Drawing follows a priority order. An open submit-score popup suppresses everything, then the
	/// rate-us popup is drawn if shown, then an active full-frame ad gets a blank overlay, and only
	/// otherwise is the score board drawn. The banner is repositioned to suit each case.
	/// </summary>
	private void OnGUI()
	{
		if (!SubmitScore.isSubmitScorePopupIsOpen)
		{
			if (!this._RateUsPopup.IsRateUsShow)
			{
				if (!this._AddFrame.isShowingFrameAdd)
				{
					GUI.DrawTexture(this._mRectBg, this._mTextureBg);
					GUI.DrawTexture(this._mRectChain1, this._mTextureChain);
					GUI.DrawTexture(this._mRectChain2, this._mTextureChain);
					GUI.DrawTexture(this._mRectHead, this._mTextureHead);
					for (int i = 0; i < this.mButton.Length; i++)
					{
						this.mButton[i].OnGui();
					}
					string name = this.FirstCharToUpper(this._GlobalName);
					// maxString12 runs before maxString18, so the name is cut to 12 characters
					// plus "..", and the second cut never changes it.
					name = this.maxString12(name);
					string score = this._GlobalScore;
					string country = this.FirstCharToUpper(this._GlobalCountry);
					GUI.Label(new Rect(this.ScaleX(61f), this.ScaleY(110f), 50f, 50f), "<color=White>Name     : " + this.maxString18(name) + "</color>", this.FontScore);
					GUI.Label(new Rect(this.ScaleX(61f), this.ScaleY(170f), 50f, 50f), "<color=White>Country : " + this.maxString18(country) + "</color>", this.FontScore);
					GUI.Label(new Rect(this.ScaleX(61f), this.ScaleY(230f), 50f, 50f), "<color=White>Score    : " + score + "</color>", this.FontScore);
					// The current score is zero-padded to three digits using integer division: 7
					// gives "007", 42 gives "042", and 100 or more is shown as is.
					if (GamePlay.mGameScore / 100 > 0)
					{
						GUI.Label(new Rect(this.ScaleX(61f), this.ScaleY(338f), 50f, 50f), "<color=white>Current : " + GamePlay.mGameScore + "</color>", this.FontScore);
					}
					else if (GamePlay.mGameScore / 10 > 0)
					{
						GUI.Label(new Rect(this.ScaleX(61f), this.ScaleY(338f), 50f, 50f), "<color=white>Current : 0" + GamePlay.mGameScore + "</color>", this.FontScore);
					}
					else
					{
						GUI.Label(new Rect(this.ScaleX(61f), this.ScaleY(338f), 50f, 50f), "<color=white>Current : 00" + GamePlay.mGameScore + "</color>", this.FontScore);
					}
					// The best score uses the same padding, so 5 shows as "005".
					if (this._LocalTopScore / 100 > 0)
					{
						GUI.Label(new Rect(this.ScaleX(61f), this.ScaleY(379f), 50f, 50f), "<color=white>Best      : " + this._LocalTopScore + "</color>", this.FontScore);
					}
					else if (this._LocalTopScore / 10 > 0)
					{
						GUI.Label(new Rect(this.ScaleX(61f), this.ScaleY(379f), 50f, 50f), "<color=white>Best      : 0" + this._LocalTopScore + "</color>", this.FontScore);
					}
					else
					{
						GUI.Label(new Rect(this.ScaleX(61f), this.ScaleY(379f), 50f, 50f), "<color=white>Best      : 00" + this._LocalTopScore + "</color>", this.FontScore);
					}
					GUI.DrawTexture(this._RectFlag, this.mFlagThumbnail);
					this._BannerAddImp.SetXAndY(true, Screen.width - 500, 100f, true);
				}
				else
				{
					GUI.DrawTexture(this._mRectBlank, this._mTextureBlank);
					this._BannerAddImp.SetXAndY(false, Screen.width, 80f, false);
				}
			}
			else
			{
				this._RateUsPopup.OnGui();
				this._BannerAddImp.SetXAndY(false, Screen.width, 80f, false);
			}
		}
	}

	/// <summary>
	/// On the board, Escape leaves for the BgScreen scene; while the rate-us popup is shown, Escape
	/// only closes the popup.
	/// </summary>
	private void HandleInput()
	{
		if (!SubmitScore.isSubmitScorePopupIsOpen)
		{
			if (!this._RateUsPopup.IsRateUsShow)
			{
				for (int i = 0; i < this.mButton.Length; i++)
				{
					this.mButton[i].HandleInput();
				}
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
					Application.LoadLevel("BgScreen");
				}
			}
			else
			{
				this._RateUsPopup.HandleInput();
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
					this._RateUsPopup.IsRateUsShow = false;
				}
			}
		}
	}

	private string GetTextFromInt(int score)
	{
		string text = string.Empty + score;
		if (text.Length == 1)
		{
			text = "0000" + text;
		}
		else if (text.Length == 2)
		{
			text = "000" + text;
		}
		else if (text.Length == 3)
		{
			text = "00" + text;
		}
		else if (text.Length == 4)
		{
			text = "0" + text;
		}
		return text;
	}

	private void GetScoreData()
	{
		// ScoreScene.GetScoreLink supplies the URL, and the download runs in the WaitForRequest
		// coroutine so Start does not block.
		base.StartCoroutine(this.WaitForRequest(new WWW(ScoreScene.GetScoreLink())));
	}

	/// <summary>
	/// Yielding the WWW suspends the coroutine until the download finishes. A null error means the
	/// body is parsed; the request is disposed in both cases.
	/// </summary>
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		if (www.error == null)
		{
			string text = www.text;
			Debug.Log("WWW Ok!: " + www.text);
			this.GetAllNameScoreAndCountry(text);
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
		Debug.Log(www.isDone);
		www.Dispose();
	}

	private void GetFlagFromServer()
	{
	}

	private string RemoveSpace(string str)
	{
		string text = str.Replace('#', '_');
		text = text.Replace('#', '_');
		return text.Replace(' ', '_');
	}

	private IEnumerator WaitForRequestFlagLink(WWW www)
	{
		yield return www;
		if (www.error == null)
		{
			string text = www.text;
			this._isFlagGet = false;
			this.GetFlagTextureFromServer(text);
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
	}

	private void GetFlagTextureFromServer(string str)
	{
		base.StartCoroutine(this.WaitForRequestFlagTexture(new WWW(str.Trim())));
	}

	private IEnumerator WaitForRequestFlagTexture(WWW www)
	{
		yield return www;
		if (www.error == null)
		{
			this.mFlagThumbnail = www.texture;
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
	}

	/// <summary>
	/// Only the first record is parsed. For example, "john_doe#india#350&lt;br/&gt;..." gives the
	/// name "john doe", the country "india" and the score "350", and then the loop breaks.
	/// Underscores become spaces in the name and country but not in the score. A null string
	/// returns before _isAllScoreGot is set; a string without "&lt;br/&gt;" still sets the flag but
	/// leaves _GlobalScore unchanged.
	/// </summary>
	public void GetAllNameScoreAndCountry(string str)
	{
		if (str == null)
		{
			return;
		}
		Debug.Log("Score Screen" + str);
		char[] chars = str.ToCharArray();
		string text = string.Empty;
		bool readingName = true;
		bool readingCountry = false;
		char separator = '#';
		int index = 0;
		// The name and country fields are read in turn; after the second '#', score characters are
		// collected until the "<br/>" marker; a further '#' or a lone '<' is skipped.
		while (index < chars.Length)
		{
			if (chars[index] != separator && readingName)
			{
				if (chars[index] == '_')
				{
					text += ' ';
				}
				else
				{
					text += chars[index];
				}
				index++;
			}
			else if (chars[index] == separator && readingName)
			{
				this._GlobalName = text;
				text = string.Empty;
				readingName = false;
				readingCountry = true;
				index++;
			}
			else if (chars[index] != separator && readingCountry)
			{
				if (chars[index] == '_')
				{
					text += ' ';
				}
				else
				{
					text += chars[index];
				}
				index++;
			}
			else if (chars[index] == separator && readingCountry)
			{
				this._GlobalCountry = text;
				text = string.Empty;
				readingName = false;
				readingCountry = false;
				index++;
			}
			else if (!readingName && !readingCountry && chars[index] != separator && chars[index] != '<')
			{
				text += chars[index];
				index++;
			}
			else if (chars[index] == '<' && index + 4 < chars.Length && chars[index + 1] == 'b' && chars[index + 2] == 'r' && chars[index + 3] == '/' && chars[index + 4] == '>')
			{
				this._GlobalScore = text;
				text = string.Empty;
				readingName = true;
				readingCountry = false;
				index += 5;
				break;
			}
			else
			{
				index++;
			}
		}
		this._isAllScoreGot = true;
	}

	/// <summary>
	/// Null or empty input becomes "Not Found"; otherwise only the first character is upper-cased,
	/// so "india" becomes "India".
	/// </summary>
	private string FirstCharToUpper(string input)
	{
		if (string.IsNullOrEmpty(input))
		{
			return "Not Found";
		}
		return input.Substring(0, 1).ToUpper() + input.Substring(1, input.Length - 1);
	}

	private string ReplaceSpaceAndOtherSymbol(string str)
	{
		str = str.Replace('#', '_');
		return str.Replace(' ', '_');
	}

	public string maxString12(string str)
	{
		if (str.Length > 12)
		{
			// Text longer than 12 characters keeps 12 characters plus "..", e.g. a 20-character
			// name becomes 14 characters.
			return str.Substring(0, 12) + "..";
		}
		return str;
	}

	public string maxString18(string str)
	{
		// A string longer than 17 characters keeps its first 18 plus "..". Because maxString12
		// runs first on the name, only the country can reach this branch.
		if (str.Length > 17)
		{
			return str.Substring(0, 18) + "..";
		}
		return str;
	}

	/// <summary>
	/// Sends text only, with no image. It builds an ACTION_SEND intent of type text/plain carrying
	/// subject and body and starts it from the current Unity activity, then disposes the Java
	/// proxies. It waits for the end of the frame first, and in the editor it only toggles
	/// mIsProcessing.
	/// </summary>
	public IEnumerator ShareScreenshot()
	{
		this.mIsProcessing = true;
		yield return new WaitForEndOfFrame();
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Share Via");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), this.subject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), this.body);
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
			currentActivity.Dispose();
			unity.Dispose();
			intentObject.Dispose();
			intentClass.Dispose();
		}
		this.mIsProcessing = false;
	}

	/// <summary>
	/// Equivalent to x * Screen.width / 800; at a width of 1280 the percent is 60, so x = 535
	/// becomes 535 + 321 = 856.
	/// </summary>
	private float ScaleX(float x)
	{
		float percent = (Screen.width - 800f) / 800f * 100f;
		float offset = x * percent / 100f;
		return x + offset;
	}

	/// <summary>
	/// Scales the same way against a 480-pixel design height; for example, a height of 720 maps y =
	/// 65 to 97.5.
	/// </summary>
	private float ScaleY(float y)
	{
		float percent = (Screen.height - 480f) / 480f * 100f;
		float offset = y * percent / 100f;
		return y + offset;
	}

	/// <summary>
	/// Button ids passed to GuiButton and matched in Button_PressedEvent.
	/// </summary>
	private const int NEXT = 1;

	private const int REPLAY = 2;

	private const int SHARE = 3;

	private Texture2D _mTextureBg;

	private Texture2D _mTextureChain;

	private Texture2D _mTextureHead;

	private Rect _mRectBg;

	private Rect _mRectChain1;

	private Rect _mRectChain2;

	private Rect _mRectHead;

	private Texture2D _mTextureBlank;

	private Rect _mRectBlank;

	/// <summary>
	/// Fixed at three slots; LoadButton fills them, and the loops in OnGUI and HandleInput use this
	/// length.
	/// </summary>
	private GuiButton[] mButton = new GuiButton[3];

	/// <summary>
	/// True while ShareScreenshot is running, from its first line until it ends.
	/// </summary>
	private bool mIsProcessing;

	private bool _isAllScoreGot;

	private bool _isFlagGet;

	private RateusPopup _RateUsPopup;

	private BannerAddImp _BannerAddImp;

	private AddFullFrame _AddFrame;

	/// <summary>
	/// These defaults are shown until GetAllNameScoreAndCountry overwrites them from the server
	/// response.
	/// </summary>
	private string _GlobalName = "Not Found";

	private string _GlobalCountry = "Not Found";

	private string _GlobalScore = "00";

	private GUIStyle FontScore;

	/// <summary>
	/// The best score read back in Start, after the current score may already have replaced it.
	/// </summary>
	private int _LocalTopScore;

	private Texture2D mFlagThumbnail;

	private string _FlagPageUrl = "http://www.gamestudio.example/CountryFlag/Getflag.aspx?country=";

	private Rect _RectFlag;

	private string subject = "Game for You";

	private string body = "Hi! Please download exciting game for all. https://play.google.com/store/apps/details?id=com.gamestudio.airtrafficrush2";
}

/*
 * Runs the main menu. Start loads textures, builds seven buttons and hooks the sound popup's exit
 * event. Update and OnGUI then act only while the shared GameModel._GameScene is Menu, and they
 * branch on a private page index. On the menu page, the buttons or the shared rate-us popup handle
 * input and drawing; the help and about pages each show one full-screen texture until Escape
 * returns to the menu. Button presses load scenes, open external pages, switch pages or start a
 * text share.
 */
using System.Collections;
using UnityEngine;

public class Menu : MonoBehaviour
{
	private void Start()
	{
		this._mBackgroundTexture = (Resources.Load("Menu/bg") as Texture2D);
		this._mTextureAbout = (Resources.Load("Menu/about") as Texture2D);
		this._mTextureHelp = (Resources.Load("Menu/help") as Texture2D);
		this._mBackgroundRect = new Rect(0f, 0f, Screen.width, Screen.height);
		this._mTextureChain = (Resources.Load("Menu/chain") as Texture2D);
		// Both chain rects use ScaleX(0) for their top, which is 0 at any width, while their width
		// and height scale with the screen.
		this._mRectChain1 = new Rect(this.ScaleX(537f), this.ScaleX(0f), this.ScaleX(this._mTextureChain.width), this.ScaleY(this._mTextureChain.height));
		this._mRectChain2 = new Rect(this.ScaleX(664f), this.ScaleX(0f), this.ScaleX(this._mTextureChain.width), this.ScaleY(this._mTextureChain.height));
		this.LoadButton();
		this._mPageIndex = Menu.PageIndex.Menu;
		// Held in a public static field, so each Start replaces the instance reachable as
		// Menu._mRateUsPopUp.
		Menu._mRateUsPopUp = new RateusPopup();
		this._AudioPlayer = GameObject.FindGameObjectWithTag("Audio").GetComponent<AudioPlayer>();
		this._mSoundPopup = base.GetComponent<SoundPopup>();
		// When the sound popup raises its exit event, SoundPopupExit shows the banner again.
		this._mSoundPopup.mSoundPopupExit += this.SoundPopupExit;
	}

	public void SoundPopupExit()
	{
		InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
	}

	private void LoadButton()
	{
		int[] ids = new int[]
		{
			PLAY,
			SCORE,
			STORE,
			LIKE,
			ABOUT,
			HELP,
			SHARE
		};
		int[] posX = new int[]
		{
			522,
			522,
			522,
			440,
			528,
			619,
			708
		};
		int[] posY = new int[]
		{
			107,
			190,
			271,
			410,
			410,
			410,
			410
		};
		// These positions go to GuiButton without ScaleX or ScaleY, and button i loads the image
		// Menu/(i+1); ids, posX and posY must stay aligned with the array's seven slots.
		for (int i = 0; i < this._mMenuButton.Length; i++)
		{
			this._mMenuButton[i] = new GuiButton("Menu/" + (i + 1), posX[i], posY[i], ids[i]);
			this._mMenuButton[i].ButtonPressedEvent += this.Button_Clicked;
		}
	}

	/// <summary>
	/// SCORE only changes GameModel._GameScene, after which this component's Update and OnGUI stop
	/// acting. PLAY loads the BgScreen scene directly.
	/// </summary>
	private void Button_Clicked(int aId)
	{
		switch (aId)
		{
		case PLAY:
			Application.LoadLevel("BgScreen");
			break;
		case SCORE:
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			GameModel._GameScene = GameModel.GameScene.Score;
			break;
		case STORE:
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			Application.OpenURL("http://gamestudio.example/UC.ASPX?type=2");
			break;
		case LIKE:
			Application.OpenURL("https://www.facebook.com/pages/Game-Studio/000000000000000");
			break;
		case ABOUT:
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			this._mPageIndex = Menu.PageIndex.About;
			break;
		case HELP:
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			this._mPageIndex = Menu.PageIndex.HelpIndex;
			break;
		case SHARE:
			if (!this.mIsProcessing)
			{
				base.StartCoroutine("ShareScreenshot");
			}
			break;
		}
	}

	private void Update()
	{
		// msoundPlaying latches after the first start, so music is started at most once per Menu
		// instance, even if it later stops.
		if (GameModel._isSoundEnabled && !this.msoundPlaying && !this._AudioPlayer.IsAudioPlaying)
		{
			this.msoundPlaying = true;
			this._AudioPlayer.PlaySound();
		}
		if (GameModel._GameScene == GameModel.GameScene.Menu)
		{
			if (this._mPageIndex == Menu.PageIndex.Menu)
			{
				if (!Menu._mRateUsPopUp.IsRateUsShow)
				{
					for (int i = 0; i < this._mMenuButton.Length; i++)
					{
						this._mMenuButton[i].HandleInput();
					}
					// On the menu page, Escape leaves for the Promotion scene; with the rate-us
					// popup open it only closes the popup, and on the help or about page it
					// returns to the menu.
					if (Input.GetKeyDown(KeyCode.Escape))
					{
						InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
						Application.LoadLevel("Promotion");
					}
				}
				else
				{
					Menu._mRateUsPopUp.HandleInput();
					if (Input.GetKeyDown(KeyCode.Escape))
					{
						Menu._mRateUsPopUp.IsRateUsShow = false;
					}
				}
			}
			else if (this._mPageIndex == Menu.PageIndex.HelpIndex)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					this._mPageIndex = Menu.PageIndex.Menu;
				}
			}
			else if (this._mPageIndex == Menu.PageIndex.About && Input.GetKeyDown(KeyCode.Escape))
			{
				this._mPageIndex = Menu.PageIndex.Menu;
			}
		}
	}

	private void OnGUI()
	{
		if (GameModel._GameScene == GameModel.GameScene.Menu)
		{
			if (this._mPageIndex == Menu.PageIndex.Menu)
			{
				if (!Menu._mRateUsPopUp.IsRateUsShow)
				{
					GUI.DrawTexture(this._mBackgroundRect, this._mBackgroundTexture);
					GUI.DrawTexture(this._mRectChain1, this._mTextureChain);
					GUI.DrawTexture(this._mRectChain2, this._mTextureChain);
					for (int i = 0; i < this._mMenuButton.Length; i++)
					{
						this._mMenuButton[i].OnGui();
					}
				}
				else
				{
					Menu._mRateUsPopUp.OnGui();
				}
			}
			else if (this._mPageIndex == Menu.PageIndex.HelpIndex)
			{
				GUI.DrawTexture(this._mBackgroundRect, this._mTextureHelp);
			}
			else if (this._mPageIndex == Menu.PageIndex.About)
			{
				GUI.DrawTexture(this._mBackgroundRect, this._mTextureAbout);
			}
		}
	}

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
	/// Same as x * Screen.width / 800; for example, 522 at a width of 1600 becomes 1044.
	/// </summary>
	private float ScaleX(float x)
	{
		float percent = (Screen.width - 800f) / 800f * 100f;
		return x + x * percent / 100f;
	}

	private float ScaleY(float y)
	{
		float percent = (Screen.height - 480f) / 480f * 100f;
		return y + y * percent / 100f;
	}

	private const int PLAY = 1;

	private const int SCORE = 2;

	private const int STORE = 3;

	private const int LIKE = 4;

	private const int ABOUT = 5;

	private const int HELP = 6;

	private const int SHARE = 7;

	private Texture2D _mBackgroundTexture;

	private bool mIsProcessing;

	private Texture2D _mTextureAbout;

	private Texture2D _mTextureHelp;

	private Texture2D _mTextureChain;

	private Rect _mBackgroundRect;

	private Rect _mRectChain1;

	private Rect _mRectChain2;

	public static RateusPopup _mRateUsPopUp;

	private Menu.PageIndex _mPageIndex;

	public AudioPlayer _AudioPlayer;

	private SoundPopup _mSoundPopup;

	private GuiButton[] _mMenuButton = new GuiButton[7];

	private bool msoundPlaying;

	private string subject = "Game for You";

	private string body = "Hi! Please download exciting game for all. https://play.google.com/store/apps/details?id=com.gamestudio.airtrafficrush2";

	/// <summary>
	/// Selects which page Update and OnGUI handle; Start resets it to Menu.
	/// </summary>
	private enum PageIndex
	{
		Menu,
		HelpIndex,
		About
	}
}

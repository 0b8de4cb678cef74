/*
 * Runs the background picker: six buttons in a three by two grid, each locked or open according to
 * GameModel.mLockLevel, which UnLock derives from the star count. Update sends input to the grid,
 * or only to the OK button while the locked popup is open. OnGUI draws the background, the star
 * board, the grid with lock overlays and, on top, the dimmed popup. Choosing an open button stores
 * its choice in mSelectScreen and loads the GamePlay level.
 */
using UnityEngine;

public class SelectBG : MonoBehaviour
{
    private Texture2D _TextureBlackBg;

    /// <summary>
    /// Static, so the chosen value keeps its value across the level load into GamePlay.
    /// </summary>
    public static int mSelectScreen = 1;
    private Texture2D _mTextureBG;
    private Texture2D mTextureLock;
    private Texture2D mTextureStar;
    private Texture2D mTexturePopup;
    private Rect mRectPopUp;
    private Rect _mRectBG;
    private Rect mRectStar;
    private Rect mRectLock;

    private int mStar;
    private GUIStyle mFont; // display number of stars collected 
    private bool isLockPress = false;
    private GuiButton mOkButton;
    /// <summary>
    /// Set when a locked button is pressed, and shown in the popup text.
    /// </summary>
    private int Coin;// represent coin for unlock level

    private GuiButton[] mScreenButton = new GuiButton[6];

    private void Start()
    {
        _TextureBlackBg = new Texture2D(1, 1);
        // Multiplying black by 0.65 also scales alpha, giving a 65 percent opaque dimming layer
        // behind the popup.
        _TextureBlackBg.SetPixel(1, 1, Color.black * 0.65f);
        _TextureBlackBg.Apply();
        
        int width = Screen.width;
        mFont = new GUIStyle();
        // Font size is 4 percent of the width, for example 32 at 800 pixels.
        mFont.fontSize = 4 * width / 100;
        UnLock();
        _mTextureBG = Resources.Load("Background/bg") as Texture2D;
        _mRectBG = new Rect(0, 0, Screen.width, Screen.height);

        mTextureLock = Resources.Load("Background/lock") as Texture2D;

        mTextureStar = Resources.Load("Background/StarBoard") as Texture2D;
        mRectStar = new Rect(ScaleX(10), (Screen.height - ScaleY(mTextureStar.height)), ScaleX(mTextureStar.width), ScaleY(mTextureStar.height));

        mTexturePopup = Resources.Load("Background/mode") as Texture2D;
        // The popup is centred on screen at its scaled texture size.
        mRectPopUp = new Rect((Screen.width - ScaleX(mTexturePopup.width)) / 2, (Screen.height - ScaleY(mTexturePopup.height)) / 2,
            ScaleX(mTexturePopup.width), ScaleY(mTexturePopup.height));
        LoadBgButton();
        mOkButton = new GuiButton("GameScreen/ok", 0, 0, 1);
        // The OK button is centred horizontally in the popup and sits 20 scaled pixels above its
        // bottom edge.
        mOkButton.X = mRectPopUp.x + (mRectPopUp.width - mOkButton.Width) / 2;
        mOkButton.Y = mRectPopUp.y + (mRectPopUp.height - (mOkButton.Height + ScaleY(20)));
        mOkButton.ButtonPressedEvent += OkButton_Pressed_Event;
    }

    private void OkButton_Pressed_Event(int aId)
    {
        // Only id 1, the id given to the OK button, closes the popup.
        switch (aId)
        {
            case 1:
                isLockPress = false;
                break;
        }
    }

    private void UnLock()
    {
        // Each 200 stars opens one more background, from 2 at 200 to 6 at 1000; with mStar set to
        // 1000 here, the first branch applies and every background opens. Below 200, mLockLevel
        // keeps its current value.
        mStar = 1000;
        if (mStar >= 1000)
        {
            GameModel.mLockLevel = 6;
        }
        else if (mStar >= 800)
        {
            GameModel.mLockLevel = 5;
        }
        else if (mStar >= 600)
        {
            GameModel.mLockLevel = 4;
        }
        else if (mStar >= 400)
        {
            GameModel.mLockLevel = 3;
        }
        else if (mStar >= 200)
        {
            GameModel.mLockLevel = 2;
        }
    }

    private void LoadBgButton()
    {
        // Layout coordinates for the 800 by 480 design, in three columns over two rows; button i
        // loads texture Background/(i+1) and gets id i+1.
        int[] x = { 27, 284, 540, 27, 284, 540 };
        int[] y = { 84, 84, 84, 260, 260, 260 };

        for (int i = 0; i < mScreenButton.Length; i++)
        {
            mScreenButton[i] = new GuiButton("Background/" + (i + 1), 0, 0, i + 1);
            mScreenButton[i].X = ScaleX(x[i]);

            mScreenButton[i].Y = ScaleY(y[i]);

            mScreenButton[i].ButtonPressedEvent += Screen_ButtonPressed_Event;
        }
    }

    private void Screen_ButtonPressed_Event(int aId)
    {
        // Button id k is open when mLockLevel is at least k; mSelectScreen gets the id plus one,
        // so the third button stores 4.
        if (GameModel.mLockLevel >= aId)
        {
			InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			mSelectScreen = aId+1;
			Application.LoadLevel ("GamePlay");
            Resources.UnloadUnusedAssets();
			System.GC.Collect();
        }
        else
        {
            isLockPress = true;
            // Cost grows by 200 per button after the first: id 4 needs 600, matching the i*200
            // label drawn for index 3 in OnGUI.
            Coin = (aId * 200 - 200);
        }
    }

    private void Update()
    {
        // While the popup is open, only the OK button takes input, so the grid cannot be pressed
        // through it.
        if (!isLockPress)
        {
            for (int i = 0; i < mScreenButton.Length; i++)
            {
                mScreenButton[i].HandleInput();
            }
        }
        else
        {
            mOkButton.HandleInput();
        }

        // Escape returns to the main menu even while the popup is open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("MainMenu");
        }
    }

    private void OnGUI()
    {
        GUI.DrawTexture(_mRectBG, _mTextureBG);

        GUI.DrawTexture(mRectStar, mTextureStar);// draw start label..

        // Pads the star count to three digits using integer division: 7 shows as 007, 42 as 042
        // and 150 as 150.
        if (mStar / 100 <= 0)
        {
            if (mStar / 10 <= 0)
            {
                GUI.Label(new Rect(mRectStar.x + ScaleX(60), mRectStar.y + ScaleY(18), 50.0f, 50.0f), "<color=white>00" + mStar + "</color>", mFont);// paint stars
            }
            else
                GUI.Label(new Rect(mRectStar.x + ScaleX(60), mRectStar.y + ScaleY(18), 50.0f, 50.0f), "<color=white>0" + mStar + "</color>", mFont);
        }
        else
            GUI.Label(new Rect(mRectStar.x + ScaleX(60), mRectStar.y + ScaleY(18), 50.0f, 50.0f), "<color=white>" + mStar + "</color>", mFont);//paint stars

        for (int i = 0; i < mScreenButton.Length; i++)
        {
            mScreenButton[i].OnGui();

            // Index i is locked when i is at least mLockLevel; with level 2, the last four buttons
            // get the lock image and their cost label.
            if (i > GameModel.mLockLevel - 1)
            {
                float x = mScreenButton[i].X;
                float y = mScreenButton[i].Y;
                GUI.DrawTexture(new Rect(x, y, ScaleX(mTextureLock.width), ScaleY(mTextureLock.height)), mTextureLock);
                GUI.Label(new Rect(x + ScaleX(108), y + ScaleY(85), ScaleX(10), ScaleY(10)), "<color=white>" + (i * 200) + "</color>", mFont);
            }
        }

        if (isLockPress)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _TextureBlackBg);

            GUI.DrawTexture(mRectPopUp, mTexturePopup);// draw popup
            string str1 = "Collect " + Coin + " Coins to";

            GUI.Label(new Rect(mRectPopUp.x + ScaleX(55), mRectPopUp.y + ScaleY(106), 50.0f, 50.0f), "<color=white> " + str1 + "</color>", mFont);
            str1 = "Unlock this Background";

            GUI.Label(new Rect(mRectPopUp.x + ScaleX(30), mRectPopUp.y + ScaleY(166), 50.0f, 50.0f), "<color=white> " + str1 + "</color>", mFont);


            mOkButton.OnGui();
        }
    }

    private float ScaleX(float x)
    {
        float scaleX = ((Screen.width - 800f) / 800f) * 100f;
        float d = (((x) * scaleX) / (100));
        return (x + (d));
    }

    private float ScaleY(float y)
    {
        float scaleY = ((Screen.height - 480f) / 480f) * 100f;
        float d = (((y) * scaleY) / (100));
        return (y + d);
    }
}

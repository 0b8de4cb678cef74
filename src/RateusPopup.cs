/*
 * Shows a rate-us screen made of a full-screen background, a blinking two-image star and two
 * buttons, placed by scaling from an 800 by 480 reference. HandleInput and OnGui do nothing until
 * IsRateUsShow is set. Once it is, HandleInput swaps the star image every 15 calls and passes
 * input to both buttons, whose press events call ButtonLikeClicked or ButtonSuggestionClick.
 * Either press stores 1000 under the "rate" preference, then opens the store page or a mail draft.
 */
using UnityEngine;

public class RateusPopup : MonoBehaviour {

Texture2D _TexturePopup;
    //Alpha Black BG
    Texture2D _BlackBg;
    Texture2D _mTextureBg;
    //Button
    GuiButton _ButtonLike;
    GuiButton _ButtonSuggestion;

   
    //Background
    Rect _mRectBg;
    Rect _RectPopup;
	Rect _RectStar;
 Texture2D[] _TextureStar = new Texture2D[2];
   

    //Variable
    int _StarIndex;
    int _ScreenWidth;
    int _ScreenHeight;
    bool _isRateUsPopupShow;
	
	/// <summary>
	/// Counts HandleInput calls between star image swaps.
	/// </summary>
	int updatecount;
	
    public bool IsRateUsShow
    {
        get
        {
            return _isRateUsPopupShow;
        }
        set
        {
            _isRateUsPopupShow = value;
        }
    }

    public RateusPopup()
    {
        //Resolution
        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;

        //Background
        _mTextureBg = Resources.Load<Texture2D>("rateus/Rate-Us");
        // The background rect uses the screen size at construction and isn't updated afterwards.
        _mRectBg = new Rect(0, 0, Screen.width, Screen.height);

        //Start Image
       
        for (int i = 0; i < _TextureStar.Length; i++)
        {
            _TextureStar[i] = Resources.Load<Texture2D>("rateus/"+(i+1));
        }

        // Both the position and the size of the star rect are scaled from the reference layout.
        _RectStar = new Rect(ScaleX(240), ScaleY(127), ScaleX(_TextureStar[0].width), ScaleY(_TextureStar[0].height));

        //Like
        _ButtonLike = new GuiButton("rateus/like", 0, 0, 1);
        // Each button is created at 0,0 and then moved to its scaled reference position.
        _ButtonLike.X = ScaleX(320);
        _ButtonLike.Y = ScaleY(334);
     

        //Suggusion
        _ButtonSuggestion = new GuiButton("rateus/Sug", 0, 0, 1);
        _ButtonSuggestion.X = ScaleX(304);
        _ButtonSuggestion.Y = ScaleY(383);
        

        // Wiring the press events here is what lets a press reach ButtonLikeClicked or
        // ButtonSuggestionClick.
        _ButtonLike.ButtonPressedEvent += new GuiButton.ButtonPressed(ButtonLikeClicked);
        _ButtonSuggestion.ButtonPressedEvent += new GuiButton.ButtonPressed(ButtonSuggestionClick);



    }

    void ButtonLikeClicked(int id)
    {
		// Both buttons store the same value before leaving the app.
		PlayerPrefs.SetInt("rate",1000);
		
		Application.OpenURL("market://details?id=APP_PACKAGE_ID");
    }

    void ButtonSuggestionClick(int id)
    {
		PlayerPrefs.SetInt("rate",1000);
		
       
           SendEmail();

    }

    void SendEmail()
    {
		string PlanPath=null;
		
		string email = "support@studio.example";
		
		PlanPath = "(A)";
		
		// Subject and body are escaped before they go into the mailto link; the body is empty.
		string subject = MyEscapeURL("Feedback for Air Traffic Rush 2 "+PlanPath);
		
        string body = MyEscapeURL("");

        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);

    }
    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void HandleInput()
    {
       
        if (_isRateUsPopupShow == true)
        {
            //Star Massege
			
			updatecount++;
			
			// The star flips between its two images every 15 calls, so the blink rate follows how
			// often HandleInput is called.
			if(updatecount>=15)
			{
			  updatecount=0;
		   if (_StarIndex == 0)
            {
                _StarIndex = 1;
            }

            else

            {
                _StarIndex = 0;
            }
			}
			
			
			
           
            _ButtonLike.HandleInput();
            _ButtonSuggestion.HandleInput();
            
        }
    }
    public void OnGui()
    {
        if (_isRateUsPopupShow == true)
        {
          
                #region
            GUI.DrawTexture(_mRectBg, _mTextureBg);
			
			// _StarIndex is only ever 0 or 1, matching the two star textures.
			GUI.DrawTexture(_RectStar,_TextureStar[_StarIndex]);
            

            _ButtonLike.OnGui();
            _ButtonSuggestion.OnGui();
           
            #endregion
        }
    }
	//Helper Functions

    private float ScaleX(float x)
    {
        float scale = (((float)Screen.width - 800) / 800) * 100.0f;
        float factor = (x * scale / 100);
        return (x + factor);
    }

    private float ScaleY(float y)
    {
        float scale = (((float)Screen.height - 480) / 480) * 100.0f;
        float factor = (y * scale / 100);
        return (y + factor);
    }

}

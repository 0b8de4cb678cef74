/*
 * Drives the score screen while GameModel._GameScene is Score. It fetches a top-ten list over HTTP
 * and parses it into parallel name, country and score arrays. It then downloads flag images one
 * entry at a time, in a chain that Update restarts after each download. OnGUI draws one of two
 * views, switched by isShowScoreList: a summary panel with the top entry, the stored player name
 * and the local best score, or a scrolling list of all entries. Layout values are written for an
 * 800 by 480 screen and pass through ScaleX and ScaleY.
 */
using UnityEngine;
using System.Collections;
using System;


public class ScoreScene : MonoBehaviour
{
    private Texture2D _TextureBlackBg;
    private Texture2D _MainBg;
    /// <summary>
    /// Flag images indexed like the parsed entries; a slot stays null until its download finishes.
    /// </summary>
    private Texture2D[] mFlagThumbnail = new Texture2D[10];
    private Texture2D _TextureThumbnail;
    private Rect _RectFlag;
    private GUIStyle FontScore;
    private GuiButton _ButtonMore;
    private GuiButton _ButtonEdit;
    private Color prevColor;
    private string mStrLocalName;
    private int _ScreenWidth;
    private int _ScreenHeight;
    private int mThumbnailWidth;
    private int mThumbnailHeight;
    private int mStrLocalScore;
    private int _BestScore;
    /// <summary>
    /// _isAllScoreGot is set once parsing ends and lets Update start the flag chain; _isFlagGet is
    /// true while a flag request for mFlagIndex is pending and is cleared so the next one can
    /// start.
    /// </summary>
    private bool _isAllScoreGot = false;
    private bool _isFlagGet = false;

    private static string mGameCode = "AirTrafficRush2_U_Android";
    private static string mScoreLink = "http://scores.example/score/TopTenScore.aspx?mode=1&ecount=10&order=desc&Gamecode=" 
        + mGameCode;

    private bool isShowScoreList = false;

    /// <summary>
    /// Top edge of each list row inside the scroll view, filled in Start from the thumbnail height.
    /// </summary>
    private float[] yCoordinate = new float[10];
    private Vector2 scrollPosition = Vector2.zero;
       
    /// <summary>
    /// Parallel arrays: index i of mName, mCountry and mScore is one server entry, in the order
    /// received.
    /// </summary>
    private string[] mName = new string[10];
    private string[] mCountry = new string[10];
    private string[] mScore = new string[10];
    // player name
	private string _PlayerName = "Not Found";

    private TouchScreenKeyboard keyboardName;

    /// <summary>
    /// Entry whose flag is being fetched; being static, it is shared by every ScoreScene instance.
    /// </summary>
    private static int mFlagIndex = 0;
    private string _FlagPageUrl = "http://scores.example/CountryFlag/Getflag.aspx?country=";

	private float y;
	private int mCounter;

    #region Game Start_Update_OnGUI
    /// <summary>
    /// Appends Time.fixedTime as an extra query parameter, so the URL changes as game time
    /// advances.
    /// </summary>
    public static string GetScoreLink()
    {
        return mScoreLink + "&junk=" + Time.fixedTime;
    }

    private void Start()
    {
        // set scale
        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;
        
		// set font
		FontScore = new GUIStyle ();
		// Font grows with screen width: 12 at 480 pixels and 20 at 800, with integer division
		// truncating.
		FontScore.fontSize = 12 * _ScreenWidth / 480;
        
        // set texture
		_MainBg = Resources.Load("ScoreScreen/scorebg") as Texture2D;
		_TextureThumbnail = Resources.Load("ScoreScreen/thumbnail") as Texture2D;
        
        _RectFlag = new Rect(ScaleX(159f), ScaleY(217), ScaleX(84), ScaleY(84f));
        
        // make black transparent bg
        _TextureBlackBg = new Texture2D(1, 1);
        _TextureBlackBg.SetPixel(1, 1, Color.black);
        _TextureBlackBg.Apply();

        LoadButton();

        // Thumbnail png width
        mThumbnailWidth = _TextureThumbnail.width * _ScreenWidth / 400;
        mThumbnailHeight = _TextureThumbnail.height * _ScreenHeight / 240;

        prevColor = Camera.main.backgroundColor;
        float temp = 0;
        // Rows are stacked one thumbnail height plus a scaled 20 pixel gap apart; with a 60 pixel
        // thumbnail on a 480 high screen, rows start at 0, 80, 160 and so on.
        for (int i = 0; i < yCoordinate.Length; i++)
        {
            yCoordinate[i] = temp;
            temp += mThumbnailHeight + ScaleY(20);
        }

        //  read player name from prefs
        if (PlayerPrefs.HasKey("PlayerName"))
        {
			_PlayerName = PlayerPrefs.GetString("PlayerName");
        }
        else
        {
			_PlayerName = "Not Found";
        }

        // read local highscore from prefs
        if (PlayerPrefs.HasKey("LocalHighScore"))
        {
            _BestScore = PlayerPrefs.GetInt("LocalHighScore");
        }
        else
        {
            _BestScore = 0;
        }

        // The request is asynchronous, so the arrays stay empty and the panel shows Not Found
        // until it returns.
        GetScoreData();

    }

    private void Update()
    {

        if (GameModel._GameScene == GameModel.GameScene.Score)
        {
            // Fires one flag request at a time: the flag is set here and cleared by the download
            // coroutines, so a later Update requests the next entry.
            if (_isAllScoreGot && !_isFlagGet)
            {
                _isFlagGet = true;
                GetFlagFromServer();
            }
            if (!isShowScoreList)
            {
                // show more button
                if (!string.IsNullOrEmpty(mName[0]))
                {
                    // The More button only takes input once the first entry exists.
                    _ButtonMore.HandleInput();
                }
                _ButtonEdit.HandleInput();
                if (Input.GetKeyDown(KeyCode.Escape))
                {
					// go to menu scene
					GameModel._GameScene = GameModel.GameScene.Menu;
                }
            }
            else
            {
                // handle touch
                if (Input.touchCount > 0)
                {
                    Touch t = Input.GetTouch(0);
                    Vector2 position = new Vector2(t.position.x, (Screen.height - t.position.y));
                    switch (t.phase)
                    {
                        case TouchPhase.Began:
                            break;
                        case TouchPhase.Moved:
                            // Scales touch movement by the ratio of frame time to touch time; a
                            // zero touch interval gives infinity or NaN, which falls back to 1 so
                            // the raw delta is used.
                            float deltaTimeFactor = Time.deltaTime / t.deltaTime;
                            if (deltaTimeFactor == 0 || float.IsNaN(deltaTimeFactor) || float.IsInfinity(deltaTimeFactor))
                            {
                                deltaTimeFactor = 1;
                            }
                            Vector2 delta = t.deltaPosition * deltaTimeFactor;
                            // Only vertical drag moves the list.
                            scrollPosition.y += delta.y;
                            break;
                    }
                }

                // handle key press
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    isShowScoreList = false;
                }
            }
        }
    }

    private void OnGUI()
    {
        // Negative depth draws this GUI in front of OnGUI output with the default depth of 0.
        GUI.depth = -1;
        if (GameModel._GameScene == GameModel.GameScene.Score)
        {
            if (!isShowScoreList)
            {
                // Restores the camera colour captured in Start.
                Camera.main.backgroundColor = prevColor;
				// background
				GUI.DrawTexture (new Rect (0, 0, _ScreenWidth, _ScreenHeight), _MainBg);
                
                // draw button
                if (!string.IsNullOrEmpty(mName[0]))
                {
                    _ButtonMore.OnGui();
                }
                _ButtonEdit.OnGui();
                
                // While a keyboard exists, its text is copied and saved on every GUI pass; empty
                // text keeps the previous name, so clearing the field does not blank the stored
                // name.
                if (keyboardName != null)
                { 
					if (!keyboardName.text.Equals (string.Empty)) 
					{
						_PlayerName = keyboardName.text;
					}
					PlayerPrefs.SetString("PlayerName", _PlayerName);
				}


                GUI.color = Color.white;
				// show top player details from server if available
                if (!string.IsNullOrEmpty(mName[0]) && !string.IsNullOrEmpty(mScore[0]))
                {
                    // The top entry is shown only when both its name and score were parsed;
                    // mFlagThumbnail[0] may still be null while its download is pending.
                    string name = FirstCharToUpper(mName[0]);
                    name = maxString12(name);
                    string score = mScore[0];
                    // FirstCharToUpper turns an empty country into Not Found.
                    string country = FirstCharToUpper(mCountry[0]);

                    // maxString12 is applied a second time to a name it has already shortened.
                    // Strings over 12 characters come out as 12 characters plus "..".
                    GUI.Label(new Rect(ScaleX(182), ScaleY(321), ScaleX(200), ScaleY(60)), "<color=white> " + maxString12(name) + "</color>", FontScore);
                    GUI.Label(new Rect(ScaleX(182), ScaleY(354), ScaleX(200), ScaleY(60)), "<color=white> " + maxString12(country) + "</color>", FontScore);
                    GUI.Label(new Rect(ScaleX(182), ScaleY(386), ScaleX(200), ScaleY(60)), "<color=white> " + score + "</color>", FontScore);

                    GUI.DrawTexture(_RectFlag, mFlagThumbnail[0]);
                }
                else
                {
					// no server data
					GUI.Label (new Rect (ScaleX (182), ScaleY (321), ScaleX (200), ScaleY (60)), "<color=white> Not Found</color>", FontScore);
					GUI.Label (new Rect (ScaleX (182), ScaleY (354), ScaleX (200), ScaleY (60)), "<color=white>Not Found</color>", FontScore);
					GUI.Label (new Rect (ScaleX (182), ScaleY (386), ScaleX (200), ScaleY (60)), "<color=white>Not Found</color>", FontScore);
                }
                // player name and score
                string player = FirstCharToUpper(_PlayerName);
                player = maxString12(player);
				GUI.Label(new Rect(ScaleX(539), ScaleY(321), ScaleX(200), ScaleY(60)), "<color=white> " + player + "</color>", FontScore);
				GUI.Label(new Rect(ScaleX(539), ScaleY(355), ScaleX(200), ScaleY(60)), "<color=white> " + _BestScore + "</color>", FontScore);
                
                // While the keyboard is up, the panel is covered by the black texture and the
                // typed text is echoed near the keyboard's left edge.
                if (TouchScreenKeyboard.visible)
                {
                    GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureBlackBg);
                    GUI.Label(new Rect(ScaleX(TouchScreenKeyboard.area.x) + ScaleX(10), ScaleY(Screen.height / 2) - ScaleY(120), ScaleX(200), ScaleY(60)), "<color=White>" + keyboardName.text + "</color>", FontScore);
                }
            }
            else
            {
				// show top 10 players all scores from servers
				GUI.DrawTexture (new Rect (0, 0, _ScreenWidth, _ScreenHeight), _TextureBlackBg);
                // begin scroll view
                scrollPosition = GUI.BeginScrollView(new Rect(0, 0, _ScreenWidth, _ScreenHeight), scrollPosition, 
					new Rect(0, 0, _ScreenWidth, _ScreenHeight * 2), false, true);
                    
				// The scroll view opened above has content twice the screen height and an
				// always-visible vertical scrollbar; touch drags in Update also move
				// scrollPosition.
				float height = yCoordinate[0];
				for(int i=0; i< mName.Length; i++)
				{
					// Empty slots are skipped, so missing entries leave blank rows rather than
					// closing up the list.
					if(!string.IsNullOrEmpty(mName[i]))
					{
						// flag thumbnail
						height = yCoordinate[i];
						GUI.DrawTexture(new Rect(ScaleX(5), yCoordinate[i]+ScaleY(0.8f), mThumbnailWidth, mThumbnailHeight), mFlagThumbnail[i]);
						// The text column starts 30 scaled pixels right of the thumbnail.
						float width = mThumbnailWidth + ScaleX(30);

						// Draw Text 
						float indent = (mThumbnailHeight - ScaleY(10))/4;
						// Text starts a quarter of the thumbnail height, less 10 scaled pixels,
						// below the row top; name, country and score then stack by their measured
						// heights plus a 1 pixel gap.
						height +=indent;
						Vector2 v = (FontScore.CalcSize(new GUIContent(FirstCharToUpper(mName[i]))));
						GUI.Label(new Rect(width, height, ScaleX(200), ScaleY(60)), "<color=White>" + FirstCharToUpper(mName[i]) + "</color>", FontScore);
						
						// Country
						height += ScaleY(1) + v.y;
						v = (FontScore.CalcSize(new GUIContent(FirstCharToUpper(mCountry[i]))));
						GUI.Label(new Rect(width, height, ScaleX(200), ScaleY(60)), "<color=White>" + FirstCharToUpper(mCountry[i]) + "</color>", FontScore);

						// Score
						height += ScaleY(1) + v.y;
						v = (FontScore.CalcSize(new GUIContent(mScore[i])));
						GUI.Label(new Rect(width, height, ScaleX(200), ScaleY(60)), "<color=White>" + mScore[i] + "</color>", FontScore);

						height += v.y;
						// draw line
						GUI.Label(new Rect(0, height, _ScreenWidth, ScaleY(60)), "<color=White>____________________________________________________________________________________________________________________</color>", FontScore);
					}
				}
                //end scroll view
                GUI.EndScrollView();
            }
        }
    }

    #endregion

    #region Button Event
    /// <summary>
    /// Both buttons sit on one row at scaled x 157 and 537 with id 1, which neither handler reads.
    /// </summary>
    private void LoadButton()
    {
        _ButtonMore = new GuiButton("ScoreScreen/more", 0, 0, 1);
        _ButtonEdit = new GuiButton("ScoreScreen/edit", 0, 0, 1);

        _ButtonMore.X = ScaleX(157);
        _ButtonMore.Y = ScaleY(417f);

        _ButtonEdit.X = ScaleX(537);
        _ButtonEdit.Y = ScaleY(417f);

        _ButtonMore.ButtonPressedEvent += ButtonMoreClicked;
        _ButtonEdit.ButtonPressedEvent += ButtonEditClicked;

    }

    private void ButtonEditClicked(int id)
    {
        // Stops a second keyboard from opening while one is active; otherwise the keyboard starts
        // with the stored name, which GetString returns as empty when the key is missing.
        if (keyboardName != null && !keyboardName.Equals(string.Empty) && keyboardName.active)
            return;

        _PlayerName = PlayerPrefs.GetString("PlayerName");
        keyboardName = TouchScreenKeyboard.Open(_PlayerName);
    }

    private void ButtonMoreClicked(int id)
    {
        // The list view only opens once there is at least a first entry.
        if (!string.IsNullOrEmpty(mName[0]))
        {
			// show more score view
            isShowScoreList = true;
        }
    }
    #endregion

    #region GET PREV SCORE DETAIL
    private void GetScoreData()
    {
		// WaitForRequest resumes once the download completes, so nothing is parsed in this call.
		WWW www = new WWW(GetScoreLink());  
		StartCoroutine(WaitForRequest(www));  
    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            string tempText = www.text;
            Debug.Log("WWW Ok! get text from server: " + www.text);
            GetAllNameScoreAndCountry(tempText);
        }
        else
        {
            // On error only a log is written: _isAllScoreGot stays false, so no flags are fetched
            // and the panel keeps showing Not Found.
            Debug.Log("WWW Error: in respond in server " + www.error);
        }
    }

    /// <summary>
    /// Reads records of the form name#country#score&lt;br/&gt; with a small state machine: isName,
    /// then isCountry, then neither while reading the score. Underscores in name and country become
    /// spaces. Parsing stops at the end of the text or after ten scores. For example,
    /// ace_pilot#new_zealand#1200&lt;br/&gt; gives mName[0] ace pilot, mCountry[0] new zealand and
    /// mScore[0] 1200.
    /// </summary>
    public void GetAllNameScoreAndCountry(string str)
    {
        if (str == null) return;
        Debug.Log("Score Screen"+str);
        char[] charArray = str.ToCharArray();

        int nameCounter = 0;
        int scoreCounter = 0;
        int countryCounter = 0;
        string name = string.Empty;
        bool isName = true;
        bool isCountry = false;

        char del = '#';
        for (int i = 0; i < charArray.Length && scoreCounter < mScore.Length; )
        {
            if (charArray[i] != del && isName)
            {
                if (charArray[i] == '_')
                {
                    name += ' ';
                }
                else
                {
                    name += charArray[i];
                }
                i++;
            }
            else if (charArray[i] == del && isName)
            {
                mName[nameCounter++] = name;
                name = string.Empty;

                isName = false;
                isCountry = true;
                i++;

            }
            else if (charArray[i] != del && isCountry)
            {
                if (charArray[i] == '_')
                {
                    name += ' ';
                }
                else
                {
                    name += charArray[i];
                }

                i++;
            }
            else if (charArray[i] == del && isCountry)
            {

				mCountry[countryCounter++] = name;
                name = string.Empty;

                isName = false;
                isCountry = false;
                i++;

            }
            else if (!isName && !isCountry &&
                charArray[i] != del && charArray[i] != '<' && CharAt(charArray, i + 1) != 'b' && CharAt(charArray, i + 2) != 'r'
                && CharAt(charArray, i + 3) != '/' && CharAt(charArray, i + 4) != '>')
            {
                // Collects score characters. Each of the five positions from i must differ from
                // the matching character of <br/>; in 1200<br/> every digit passes, and the < goes
                // to the next branch.
                name += charArray[i];
                i++;
            }
            else if (charArray[i] == '<' && CharAt(charArray, i + 1) == 'b' && CharAt(charArray, i + 2) == 'r'
                && CharAt(charArray, i + 3) == '/' && CharAt(charArray, i + 4) == '>')
            {
                mScore[scoreCounter++] = name;
                name = string.Empty;

                isName = true;
                isCountry = false;
                i += 5;
            }
            else
            {
                // Other characters, such as a # inside the score part, are skipped.
                i++;
            }
        }
        // Resets the flag chain to the first entry and lets Update start it.
        mFlagIndex = 0;
		// get all data from server
        _isAllScoreGot = true;
    }


    // GET FLAG THUMBNAIL PNG

    private void GetFlagFromServer()
    {
        // An empty country ends the chain: clearing _isAllScoreGot stops Update from issuing
        // further requests.
        if (string.IsNullOrEmpty(mCountry[mFlagIndex]))
        {
            _isAllScoreGot = false;
        }
        else
        {
            // Two-step fetch: the response text of this page is used as the address of the flag
            // image, which is then downloaded; Time.time in the query makes the address differ
            // over time.
            string str = _FlagPageUrl + RemoveSpace(mCountry[mFlagIndex]) + "&count=" + Time.time;
            WWW www = new WWW(str.Trim());
            StartCoroutine(WaitForRequestFlagLink(www));

        }
    }
    // replace # with _
    private string RemoveSpace(string str)
    {
        // Turns # and spaces into underscores, the reverse of the underscore-to-space mapping in
        // the parser.
        string result = str.Replace('#', '_');
        result = result.Replace('#', '_');
        result = result.Replace(' ', '_');

        return result;
    }
    IEnumerator WaitForRequestFlagLink(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            string tempText = www.text;
            GetFlagTextureFromServer(tempText);

        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
            // A failed link skips this entry's flag, so the chain goes on to the next one.
            if (mFlagIndex < 9)
            {
                mFlagIndex++;
                _isFlagGet = false;
            }
        }
    }

    private void GetFlagTextureFromServer(string str)
    {
        // Trim removes whitespace or line breaks around the page text before it is used as a URL.
        WWW www = new WWW(str.Trim());
        StartCoroutine(WaitForRequestFlagTexture(www));
    }

    IEnumerator WaitForRequestFlagTexture(WWW www)
    {
        // The image is stored at mFlagIndex, which is advanced only after storing, so the slot
        // matches the requested entry.
        yield return www;

        // check for errors
        if (www.error == null)
        {
			// get flag thumbnail from server
            mFlagThumbnail[mFlagIndex] = www.texture;
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
        // The index stops at 9, so after the tenth flag _isFlagGet stays true and no further
        // request is made. A failed download moves on to the next entry as well.
        if (mFlagIndex < 9)
        {
            mFlagIndex++;
            _isFlagGet = false;
        }
    }

    #endregion

    #region Helper Function

    /// <summary>
    /// Returns a null character beyond either end, so the &lt;br/&gt; look-ahead near the end of
    /// the text stays in range.
    /// </summary>
    private char CharAt(char[] chars, int index)
    {
        return (index >= 0 && index < chars.Length) ? chars[index] : '\0';
    }

    /// <summary>
    /// Capitalises only the first character; null or empty input becomes the text Not Found, which
    /// is how missing countries are displayed.
    /// </summary>
    private string FirstCharToUpper(string input)
    {
        if (!string.IsNullOrEmpty(input))
        {
            return input.Substring(0, 1).ToUpper() + input.Substring(1, input.Length - 1);
        }
        return "Not Found";
    }
    private string ReplaceSpaceAndOtherSymbol(string str)
    {
        str = str.Replace('#', '_');
        return str = str.Replace(' ', '_');
    }

    public string maxString12(string str)
    {
        if (str.Length > 12)
        {
            return str.Substring(0, 12) + "..";
        }
        return str;
    }
    public string maxString18(string str)
    {
        if (str.Length > 17)
        {
            return str.Substring(0, 18) + "..";
        }
        return str;
    }
    /// <summary>
    /// Maps an x on the 800 wide layout to the current screen: x plus x times (width minus 800) /
    /// 800, which equals x * width / 800. On a 1200 wide screen, ScaleX(159) gives 159 + 79.5 =
    /// 238.5.
    /// </summary>
    private float ScaleX(float x)
    {
        float scaleX = ((Screen.width - 800f) / 800f) * 100f;
        float d = (((x) * scaleX) / (100));
        return (x + (d));
    }
    /// <summary>
    /// Same mapping for the 480 high layout: on a 720 high screen, ScaleY(320) gives 480.
    /// </summary>
    private float ScaleY(float y)
    {
        float scaleY = ((Screen.height - 480f) / 480f) * 100f;
        float d = (((y) * scaleY) / (100));
        return (y + d);
    }

    #endregion

}

/*
 * Loads promotional ads and shows each one as a two-frame animation. A wide image is split into
 * left and right halves, and a timer switches between them. Start asks a server for an ad-status
 * code, requests an XML ad list through the XmlParser singleton, and keeps this object alive
 * across scene loads. XmlParsingComplete turns the list into records and picks a starting index
 * that rotates through PlayerPrefs. loadTexture then downloads that ad's image, which CropTexture
 * splits. drawGif, called from outside, draws a loading overlay, one of the two halves, or a
 * fallback texture. The left, right and stop methods change the index and start a new download.
 */
using UnityEngine;

using System.Collections;

using System;

using System.Collections.Generic;

public class ZneGifLoader : MonoBehaviour
{
	
	/// <summary>
	/// One ad record from the XML: its image path, its click target, and how long each half is
	/// shown.
	/// </summary>
	private class ContentObj{
		public string mImageUrl;
		public string mClickUrl;
		public float mFrame1Duration;
		public float mFrame2Duration;
	}
	
	private const string ADS_IMAGE_BASE_URL = "http://www.stories.example/promotion/images/";
	
	private const string ADS_XML_REQUEST_URL = "http://www.stories.example/promotion/promotion.php";
	
	/// <summary>
	/// Static fields are shared by every instance, so a second loader would reuse the same textures
	/// and selected index.
	/// </summary>
	private static zneGifAnimation _gifAnimation =null;
	
	private static bool mIsGneGifLoaded;

	/// <summary>
	/// Starts at 2 and is set to 0 after the first successful download. drawGif shows the loading
	/// overlay only when the value is not 2, so the first load shows no overlay.
	/// </summary>
	private int mTextureLoadState = 2;

	private float mFirstFrameDuration = 0.5f;
	
	private float mSecondFrameDuration = 3f;

	/// <summary>
	/// Time the timer waits before the next frame switch; StartTimer and
	/// setActiveTimeChangeDuration swap it between the two frame durations.
	/// </summary>
	public float mActiveFrameChangeDuration=0.1f;
	
	//Getting data from server
	private static Texture2D _mTextureBanner;
	
	private static Texture2D _mLoadedTexture1;
	
	private static Texture2D _mLoadedTexture2;


	/// <summary>
	/// These four lists are never filled; the parsed data comes in as parameters of
	/// XmlParsingComplete.
	/// </summary>
	private System.Collections.ArrayList mTagArray = new System.Collections.ArrayList ();
	
	private System.Collections.ArrayList mValueArray = new System.Collections.ArrayList ();

	private System.Collections.ArrayList mTimeFrame1 = new System.Collections.ArrayList ();

	private System.Collections.ArrayList mTimeFrame2 = new System.Collections.ArrayList ();
	
	//Counter variable
	private static int mCounter = 0;
	
	//Private Variable
	
	private List<ContentObj> mAdsDetailsArray= new List<ContentObj>();
	
	//enumerator to manage timing
	private IEnumerator mTimerEnumerator,mAdsStatusEnumerator;
	
	private bool _switchImage=false;
	
	private Rect _mRectDefault;
	private static bool mIsOnLaunch = true;
	
	private static int mSelectedIndex = 0;

	private Texture2D mProcessingTexture ;

	/// <summary>
	/// True from a left or right press until its download ends; it blocks further presses, speeds
	/// up the timer and turns on the loading overlay.
	/// </summary>
	private bool _mIsTextureLoaded =false;

	private Texture2D[] mProgressBar = new Texture2D[2];

	private int mProgressBarIndex;

	private bool mProgressFlip;

	private bool mIsRectLoaded;

	private Rect mProgressBarRect;
	
	
	//Start is called when first time Gets called
	void Start()
	{
		// The object survives scene loads, so its coroutines and downloaded textures carry over
		// between scenes.
		DontDestroyOnLoad(this.gameObject);
		// The first wait lasts the first-frame duration, because _switchImage starts false and the
		// first half is shown first.
		mActiveFrameChangeDuration = mFirstFrameDuration;
		mTimerEnumerator=	StartTimer();
		mAdsStatusEnumerator = ReadServerAdsId();
		// Without a connection, the beginning-timing value is set to 1 before the status request
		// is even started.
		if(AlertHandlerPlugin.GetInstance().IsConnected()==false){
			InitializeAddHandler.mBeginningTiming = 1;
		}
		StartCoroutine(mAdsStatusEnumerator);
		StartCoroutine(mTimerEnumerator);
		// Handlers are attached before startParsing is called, so a completion event cannot be
		// missed.
		XmlParser.GetInstance().mParsingEvent +=new XmlParser.XmlParsingComplete(XmlParsingComplete);
		XmlParser.GetInstance().mParsingFailed +=new XmlParser.XmlParsingFailed(XmlParsingFailed);
		string countryName = string.Empty;
		try{
			// Reads the network country code through the Android telephony service; on any
			// exception the code stays empty and the query carries an empty ccode.
			AndroidJavaObject telephonyManager = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getSystemService", "phone");
			countryName = telephonyManager.Call<string>("getNetworkCountryIso");
		}catch(Exception e){
		}
		
		XmlParser.GetInstance().startParsing(ADS_XML_REQUEST_URL+ "?ccode="+countryName);
		
		mProgressBar[0] = Resources.Load ("AdsPopupModule/progress1") as Texture2D;
		mProgressBar[1] = Resources.Load ("AdsPopupModule/progress2") as Texture2D;
		
		// A 10x10 black texture that drawGif stretches over the ad area while a new image loads.
		mProcessingTexture = new Texture2D (10, 10);
		for(int x=0;x<10;x++){
			for(int y=0;y<10;y++){
				mProcessingTexture.SetPixel(x,y,Color.black);
			}
		}
		mProcessingTexture.Apply();
	}
	
	//Update is called Every Frame
	void Update()
	{
		
	}
	
	#region XML PARSING
	private void XmlParsingFailed(){
		
	}

	/// <summary>
	/// Tags and values are parallel lists, read by index. A record is closed only on "FrameTime2",
	/// so its ImgUrl, ClickUrl and FrameTime1 must come first. A record with no FrameTime2 is
	/// dropped, and so is one whose click URL the package check reports as installed.
	/// </summary>
	private void XmlParsingComplete(System.Collections.ArrayList aTagArray, System.Collections.ArrayList aValueArray) {
		try{
			List<ContentObj> mTotalArray = new List<ContentObj>();
			ContentObj obj = new ContentObj();
			for (int cCount = 0; cCount < aTagArray.Count; cCount++) {
				string currentTag = (string) aTagArray [cCount];
				switch (currentTag) {
				case "ImgUrl":
					obj.mImageUrl = (string) aValueArray [cCount];
					break;
				case "ClickUrl":
					obj.mClickUrl = (string) aValueArray [cCount];
					break;
				case "FrameTime1":
					obj.mFrame1Duration = GetFloat ((string) aValueArray [cCount],0.5f);
					break;
				case "FrameTime2":
					obj.mFrame2Duration = GetFloat ((string) aValueArray [cCount],0.5f);
					if(ElnonorUtilityAndroid.IsPackageInstalled(obj.mClickUrl) != true){
						mTotalArray.Add(obj);
					}
					obj = new ContentObj();
					break;
				}
			}
			//Now take care of contents
			if(mTotalArray.Count > 0){

				// The first launch stores 0; each later launch moves on by one and wraps, so with
				// 3 ads a stored 2 becomes 3 and then 0.
				if(PlayerPrefs.GetInt("lastScene",-1)==-1){
					mSelectedIndex = 0;
					PlayerPrefs.SetInt("lastScene",0);
				}else{
					mSelectedIndex = PlayerPrefs.GetInt("lastScene",0);
					mSelectedIndex++;
					if(mSelectedIndex >= mTotalArray.Count){
						mSelectedIndex = 0;
					}
					PlayerPrefs.SetInt("lastScene",mSelectedIndex);
				}
				for(int i=0; i<mTotalArray.Count; i++){
					// Records are added to the existing list, not put in its place.
					mAdsDetailsArray.Add(mTotalArray[i]);
				}
				
				loadTexture();
			}
		}catch(Exception e){
			
		}
	}
	
	private IEnumerator ReadServerAdsId(){
		string version = AlertHandlerPlugin.GetInstance().getApplicationVersionCode();
		string mPackage = ElnonorUtilityAndroid.GetPackageName().Trim();
		WWW www = new WWW("http://www.adserver.example/adsserver/get_ads_visibility_status.php?urlversion=1"+ "&p="+mPackage+"&v="+version);
		
		yield return www;
		if(!string.IsNullOrEmpty(www.error)){
			
		}else{
			string str = www.text.Trim();
			// Only a reply that is exactly the single character "4" or "3" after trimming changes
			// a setting; any other reply changes nothing.
			if((str.Contains("4")) && (str.Length < 2)){
				InitializeAddHandler.mBeginningTiming = 1;
			}
			else if((str.Contains("3")) && (str.Length < 2)){
				InitializeAddHandler.mIsApplicationFullVersion = true;
			}
		}
		StopCoroutine(mAdsStatusEnumerator);
	}
	
	private void loadTexture(){
		try{
			// The image path from the record is added to the base URL; an index out of range
			// throws inside the try and nothing is loaded.
			WWW www = new WWW(ADS_IMAGE_BASE_URL+ mAdsDetailsArray[mSelectedIndex].mImageUrl);
			StartCoroutine(DownloadStaticTexture(www));
		}catch(Exception e){
			
		}
	}
	
	private void CropTexture(){
		try{
			// Images 300 pixels wide or less are not split, and the halves from a previous ad are
			// kept.
			if (_mTextureBanner.width > 300) {
				//first one
				int halfWidth = _mTextureBanner.width / 2;
				int halfheight = _mTextureBanner.height;

				// The old half is destroyed before it is replaced so that its texture memory is
				// released.
				Destroy (_mLoadedTexture1);
				_mLoadedTexture1 = new Texture2D (halfWidth , halfheight);
				for (int x=0; x<halfWidth; x++) {
					for (int y=0; y<halfheight; y++) {
						_mLoadedTexture1.SetPixel (x, y , _mTextureBanner.GetPixel (x, y));
					}
				}

				Destroy (_mLoadedTexture2);
				_mLoadedTexture2 = new Texture2D (halfWidth , halfheight);
				for (int i=halfWidth; i<halfWidth * 2; i++) {
					for (int y=0; y<halfheight; y++) {
						_mLoadedTexture2.SetPixel (i - halfWidth, y , _mTextureBanner.GetPixel (i, y));
					}
				}
				// Apply uploads the SetPixel changes to the GPU; without it the halves would not
				// show the copied pixels.
				_mLoadedTexture2.Apply();
				_mLoadedTexture1.Apply();
			}

		}catch(Exception e){}
	}
	
	private IEnumerator DownloadStaticTexture(WWW www){
		// The previous full image is released before the download begins, so _mTextureBanner is
		// null while it runs.
		Destroy (_mTextureBanner);
		_mTextureBanner = null;
		if(mTextureLoadState != 2){
			mTextureLoadState = 1;
		}
		yield return www;
		try{
			if(www.error == null){
				Texture2D BannerTexture = new Texture2D(1, 1);
				www.LoadImageIntoTexture(BannerTexture);
				_mTextureBanner = BannerTexture;
				CropTexture();
				// Frame durations change only after a successful download; StartTimer uses them
				// from its next switch on.
				mFirstFrameDuration = mAdsDetailsArray[mSelectedIndex].mFrame1Duration;
				mSecondFrameDuration = mAdsDetailsArray[mSelectedIndex].mFrame2Duration;
				mTextureLoadState = 0;
				// Every outcome clears the in-progress flag, so left and right presses work again
				// even when the download failed.
				_mIsTextureLoaded =false;
			}else{
				_mIsTextureLoaded =false;
			}
		}catch{
			_mIsTextureLoaded =false;
		}
		StopCoroutine("DownloadStaticTexture");
	}
	
	

	/// <summary>
	/// Returns the default when parsing fails, so a FrameTime value of "abc" becomes 0.5.
	/// </summary>
	private float GetFloat(string stringValue,float defaultValue){
		float FloatValue;
		return float.TryParse(stringValue,out FloatValue) ? FloatValue : defaultValue;
	}
	
	private int GetInt(string stringValue,int defaultValue){
		int IntValue = defaultValue;
		int.TryParse(stringValue,out IntValue);
		return IntValue;
	}
	
	
	
	public void drawGif(Rect aRect, Texture2D aDefaultTexture)
	{
		try{
			_mRectDefault=aRect;
			if(!mIsRectLoaded){
				mIsRectLoaded = true;
				// The progress square is centered in the first rect passed in and is not computed
				// again for later rects.
				mProgressBarRect = new Rect(aRect.x+(aRect.width-AlertHandlerPlugin.ScaleX(75))/2,aRect.y+(aRect.height-AlertHandlerPlugin.ScaleX(75))/2,AlertHandlerPlugin.ScaleX(75),AlertHandlerPlugin.ScaleX(75));
			}
			if(_mIsTextureLoaded && mTextureLoadState !=2){
				GUI.DrawTexture(aRect, mProcessingTexture);
				GUI.DrawTexture(mProgressBarRect, mProgressBar[mProgressBarIndex]);
			}
			else if(_mLoadedTexture1!=null && !_switchImage){
				GUI.DrawTexture(aRect,_mLoadedTexture1);
			}
			else if(_mLoadedTexture2!=null && _switchImage){
				GUI.DrawTexture(aRect,_mLoadedTexture2);
			}else{
				GUI.DrawTexture(aRect, aDefaultTexture);
			}
		}catch(Exception e){
			
		}
	}

	public bool IsGifLoaded(){
		return mIsGneGifLoaded;
	}

	public void startTimerAgain(){
		StartCoroutine(mTimerEnumerator);
	}

	private float mTimerForProgressBar = 0.3f;

	/// <summary>
	/// Runs without end. It waits the active frame duration, or a fixed 0.3 seconds while a pressed
	/// load is in progress, then alternates the progress-bar image and the ad half. With durations
	/// of 0.5 and 3, the left half is shown for 0.5 seconds and the right half for 3.
	/// </summary>
	private IEnumerator StartTimer()
	{
		while(true)
		{
			if(!_mIsTextureLoaded) {
				yield return new WaitForSeconds(mActiveFrameChangeDuration);
			}
			else{
				yield return new WaitForSeconds(mTimerForProgressBar);
			}

			mProgressBarIndex = mProgressFlip ? 1 : 0;
			mProgressFlip = !mProgressFlip;

			if (_switchImage == false) {
				mActiveFrameChangeDuration = mSecondFrameDuration ;
				_switchImage=true;
			} else {
				mActiveFrameChangeDuration = mFirstFrameDuration ;
				_switchImage=false;
			}
			
		}
	}
	
	/// <summary>
	/// Switches the frame and the next duration in the same way as one timer step, without waiting.
	/// </summary>
	public void setActiveTimeChangeDuration()
	{
		if (_switchImage == false) {
			mActiveFrameChangeDuration = mSecondFrameDuration;
			_switchImage=true;
		} else {
			mActiveFrameChangeDuration = mFirstFrameDuration ;
			_switchImage=false;
		}
	}
	
	/// <summary>
	/// Stops the timer, moves to the next ad with wrap-around, and starts its download;
	/// startTimerAgain resumes the same timer enumerator.
	/// </summary>
	public void StopElnonorGifLoader(){
		try{
			//Elimate Timer couroutine
			StopCoroutine(mTimerEnumerator);
			if(mSelectedIndex == (mAdsDetailsArray.Count-1)){
				mSelectedIndex = 0;
			}else{
				mSelectedIndex ++;
			}
			loadTexture();
		}catch(Exception e){
			
		}
	}



	public Rect GetAdsRect(){
		return _mRectDefault;
	}

	/// <summary>
	/// Ignored while a pressed load is running; index 0 wraps to the last ad.
	/// </summary>
	public void leftButtonPressed(){
		if(_mIsTextureLoaded)
			return;
		
		_mIsTextureLoaded =true;
		if(mSelectedIndex == 0){
			mSelectedIndex = mAdsDetailsArray.Count-1;
		}else{
			mSelectedIndex--;
		}
		loadTexture();
	}
	
	public void rightButtonPressed(){
		if(_mIsTextureLoaded)
			return;
		
		_mIsTextureLoaded =true;
		// Moving right from the last ad wraps to index 0.
		if(mSelectedIndex == (mAdsDetailsArray.Count-1)){
			mSelectedIndex = 0;
		}else{
			mSelectedIndex++;
		}
		loadTexture();
	}

	/// <summary>
	/// The arrows are shown only when at least two ads are loaded.
	/// </summary>
	public bool IsShowLeftRightButton(){
		int totalCount=0;
		try{
			totalCount = mAdsDetailsArray.Count;
		}catch(Exception e){
			
		}
		if(totalCount == 0 || totalCount == 1){
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// With no records, a fixed fallback site opens instead of an ad's click URL.
	/// </summary>
	public void HandleAdsClick(){
		if(mAdsDetailsArray.Count == 0){
			AlertHandlerPlugin.GetInstance().OpenUrl("http://www.stories.example");
		}else{
			AlertHandlerPlugin.GetInstance().OpenUrl(mAdsDetailsArray[mSelectedIndex].mClickUrl);
		}
	}

	/// <summary>
	/// Returns whichever half is showing, or a bundled default banner until the first split has
	/// happened.
	/// </summary>
	public Texture2D GetAdsFirstBanner(){
		if(_mLoadedTexture1 != null){
			if(_mLoadedTexture1!=null && !_switchImage){
				return _mLoadedTexture1;
			}else{
				return _mLoadedTexture2;
			}
		}else{
			return (Resources.Load ("AdsPopupModule/default_229x19", typeof(Texture2D))) as Texture2D;
		}
	}
	
	/// <summary>
	/// Once a split image exists, the click URL of the selected record is returned; before that, a
	/// fixed fallback link is used.
	/// </summary>
	public string GetClickUrl(){
		if(_mLoadedTexture1 != null){
			return mAdsDetailsArray[mSelectedIndex].mClickUrl;
		}else{
			return "http://www.stories.example/links/goto_story_app.aspx?platform=android";
		}
	}

	#endregion
}

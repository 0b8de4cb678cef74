using UnityEngine;

/// <summary>
/// The promotion banner on the game-over and level-complete screens: the promotion's current frame
/// (as on the pause screen) drawn at the given point while shown; a tap on it while touchable opens
/// the promotion's link.
/// </summary>
public class BannerAddImp : MonoBehaviour
{
	private GuiButton mBannerButton;
	private ZneGifLoader mGifLoader;
	private bool mIsTouchable;

	void Start()
	{
		mGifLoader = GameObject.FindGameObjectWithTag("ZneGifLoader").GetComponent<ZneGifLoader>();
		mBannerButton = new GuiButton("pause/banner", 0, 0, 1);
		mBannerButton.ButtonPressedEvent += Banner_Pressed_Event;
	}

	/// <summary>
	/// Called every frame from the screen's OnGUI.
	/// </summary>
	public void SetXAndY(bool aShow, float aX, float aY, bool aTouchable)
	{
		mIsTouchable = aShow && aTouchable;
		if (aShow) {
			mBannerButton.X = aX;
			mBannerButton.Y = aY;
			mBannerButton._ButtonNormal = mGifLoader.GetAdsFirstBanner();
			mBannerButton.OnGui();
		}
	}

	/// <summary>
	/// Takes taps only while the last frame drew the banner touchable.
	/// </summary>
	void Update()
	{
		if (mIsTouchable) {
			mBannerButton.HandleInput();
		}
		mIsTouchable = false;
	}

	private void Banner_Pressed_Event(int aId)
	{
		AlertHandlerPlugin.GetInstance().OpenUrl(mGifLoader.GetClickUrl());
	}
}

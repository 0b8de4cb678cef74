using UnityEngine;

/// <summary>
/// A texture drawn at a rect that raises ButtonPressedEvent with its id when a touch that began on
/// it ends on it. The position comes from the caller, or from the texture name's "_XxY" suffix in
/// 800x480 design units; the size is the texture size scaled to the screen. Id -1 is a picture that
/// takes no taps.
/// </summary>
public class GuiButton
{
	public delegate void ButtonPressed(int id);
	public event ButtonPressed ButtonPressedEvent;

	public Texture2D _ButtonNormal;
	private Texture2D _ButtonSelected;
	public Rect _RectButtonLargeScale;
	public int ButtonState = 1;

	private int mId;
	private float mX;
	private float mY;
	private float mWidth;
	private float mHeight;
	private float mTouchAreaIncrease;
	private bool mIsTouchBegan;

	public GuiButton(string texture, float x, float y, int id)
	{
		_ButtonNormal = Resources.Load(texture) as Texture2D;
		mId = id;
		mWidth = AlertHandlerPlugin.ScaleX(_ButtonNormal.width);
		mHeight = AlertHandlerPlugin.ScaleY(_ButtonNormal.height);
		mX = x;
		mY = y;
		UpdateTouchArea();
	}

	public GuiButton(string texture, string texture2, float x, float y, int id) : this(texture, x, y, id)
	{
		_ButtonSelected = Resources.Load(texture2) as Texture2D;
	}

	public GuiButton(string texture, int id) : this(texture, 0, 0, id)
	{
		string[] position = texture.Substring(texture.LastIndexOf('_') + 1).Split('x');
		X = AlertHandlerPlugin.ScaleX(float.Parse(position[0]));
		Y = AlertHandlerPlugin.ScaleY(float.Parse(position[1]));
	}

	public float X
	{
		get { return mX; }
		set { mX = value; UpdateTouchArea(); }
	}

	public float Y
	{
		get { return mY; }
		set { mY = value; UpdateTouchArea(); }
	}

	public float Width
	{
		get { return mWidth; }
		set { mWidth = value; UpdateTouchArea(); }
	}

	public float Height
	{
		get { return mHeight; }
		set { mHeight = value; UpdateTouchArea(); }
	}

	public Rect RectButton
	{
		get { return new Rect(mX, mY, mWidth, mHeight); }
	}

	public Texture2D GetNormalTexture()
	{
		return _ButtonNormal;
	}

	public void IncreaseTouchAreaOfButton(float aIncrease)
	{
		mTouchAreaIncrease = aIncrease;
		UpdateTouchArea();
	}

	private void UpdateTouchArea()
	{
		_RectButtonLargeScale = new Rect(mX - mTouchAreaIncrease, mY - mTouchAreaIncrease, mWidth + mTouchAreaIncrease * 2, mHeight + mTouchAreaIncrease * 2);
	}

	public void HandleInput()
	{
		if (mId == -1 || Input.touchCount == 0) {
			return;
		}
		Touch aTouch = Input.GetTouch(0);
		Vector2 aPosition = new Vector2(aTouch.position.x, Screen.height - aTouch.position.y);
		bool aInside = _RectButtonLargeScale.Contains(aPosition);
		switch (aTouch.phase) {
		case TouchPhase.Began:
			mIsTouchBegan = aInside;
			break;
		case TouchPhase.Ended:
			if (mIsTouchBegan && aInside && ButtonPressedEvent != null) {
				mIsTouchBegan = false;
				ButtonPressedEvent(mId);
			}
			mIsTouchBegan = false;
			break;
		}
	}

	public void OnGui()
	{
		GUI.DrawTexture(RectButton, (ButtonState == 0 && _ButtonSelected != null) ? _ButtonSelected : _ButtonNormal);
	}
}

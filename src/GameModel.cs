/*
 * Keeps game-wide settings and the current level's layout in static fields, so any script can read
 * them without holding an instance. getLevelCriteria fills the layout arrays for one level. Each
 * coordinate is written for an 800x480 reference screen and passed through ScaleX or ScaleY to fit
 * the current Screen size. The layout arrays stay null until getLevelCriteria has run once, so it
 * has to be called before they are read.
 */
using UnityEngine;

public class GameModel : MonoBehaviour {
	
	public static Color[] mColorPlaneDot ={Color.red,Color.blue,Color.green};
	
	public static int mEnableSound = 0;
	public static bool _isSoundEnabled = false;
	public static int mLockLevel=1;
	public static int GameMode = 0;
	
	public static GameScene _GameScene= GameScene.Menu;
	public static GameState _GameState= GameState.GameStateStanding;
	
	public enum GameState { GameStateStanding,GameStatePlaying, GameStatePaused, GameStateCompleted, GameStateGameOver,GameStateLevelFailed };
	/// <summary>
	/// Members start at 1, so a GameScene cast from 0 matches no named value.
	/// </summary>
	public enum GameScene { SoundPopup = 1,Menu = 2, Score = 3, Scene = 4 };




	public static Vector2[] ParkingPlace;
	public static Rect[] mRectPathHeliCopter;
	public static Rect[] mRectPathPlane;
	public static Vector2[] mVectorStartRunwayPos;
	public static Vector2[] mVectorMiddleRunwayPos;
	public static Vector2[] mVectorSignalPos;
	public static float[] mVectorSignalAngle;
	public static int[] mSignalColor;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public static void getLevelCriteria(int mlevel)
	{
		// Assigned before the switch, so every call resets it to the same six values, even for a
		// level that matches no case.
		mSignalColor = new int[]{0,1,0,1,0,1};
		// A level outside 1 to 6 matches no case. The other arrays then keep the values from the
		// previous call, or stay null if there was none.
		switch(mlevel)
		{
		case 1:
			// Index i of mRectPathPlane, mVectorStartRunwayPos, mVectorMiddleRunwayPos,
			// mVectorSignalPos and mVectorSignalAngle describe the same plane lane, so these
			// arrays must keep equal lengths within a case.
			mRectPathPlane= new Rect[]{new Rect(ScaleX(590), ScaleY(100), ScaleX(70), ScaleY(60)),
				new Rect(ScaleX(544),ScaleY(280),ScaleX(60),ScaleY(60))};
			mVectorStartRunwayPos = new Vector2[]{new Vector2(ScaleX(648),ScaleY(126)),new Vector2(ScaleX(594),ScaleY(327))};
			mVectorMiddleRunwayPos = new Vector2[]{new Vector2(ScaleX(242),ScaleY(126)),new Vector2(ScaleX(239),ScaleY(122))};
			mVectorSignalPos =  new Vector2[]{new Vector2(ScaleX(585),ScaleY(97)),new Vector2(ScaleX(544),ScaleY(275))};
			mVectorSignalAngle  = new float[]{90,90};
			// The zero Rect is not scaled. It fills the second slot so the array has two entries,
			// matching levels 3 to 6.
			mRectPathHeliCopter = new Rect[]{new Rect(ScaleX(190), ScaleY(353), ScaleX(100), ScaleY(100)),new Rect(0,0,0,0)};
			ParkingPlace = new Vector2[]{new Vector2(ScaleX(164),ScaleY(170)),new Vector2(ScaleX(96),ScaleY(169))};
			break;
		case 2:
			mRectPathPlane= new Rect[]{new Rect(ScaleX(108), ScaleY(175), ScaleX(70), ScaleY(50)),
				new Rect(ScaleX(96),ScaleY(346), ScaleX(70), ScaleY(50))};
			mVectorStartRunwayPos = new Vector2[]{new Vector2(ScaleX(102),ScaleY(202)),new Vector2(ScaleX(107),ScaleY(380))};
			mVectorMiddleRunwayPos = new Vector2[]{new Vector2(ScaleX(437),ScaleY(396)),new Vector2(ScaleX(315),ScaleY(329))};
			mVectorSignalPos = new Vector2[]{new Vector2(ScaleX(152),ScaleY(252)),new Vector2(ScaleX(179),ScaleY(371))};
			mVectorSignalAngle  = new float[]{270,180};
			mRectPathHeliCopter = new Rect[]{new Rect(ScaleX(633), ScaleY(80), ScaleX(100), ScaleY(100)),new Rect(0,0,0,0)};
			// ParkingPlace has one or two entries depending on the level; its length does not
			// follow the plane count.
			ParkingPlace = new Vector2[]{new Vector2(ScaleX(490),ScaleY(448))};
			break;
		case 3:
			mRectPathPlane= new Rect[]{new Rect(ScaleX(315), ScaleY(132), ScaleX(70), ScaleY(60)),
				new Rect(ScaleX(315),ScaleY(302), ScaleX(70), ScaleY(60))};
			mVectorStartRunwayPos = new Vector2[]{new Vector2(ScaleX(308),ScaleY(160)),new Vector2(ScaleX(314),ScaleY(342))};
			mVectorMiddleRunwayPos = new Vector2[]{new Vector2(ScaleX(510),ScaleY(279)),new Vector2(ScaleX(669),ScaleY(247))};
			mVectorSignalPos =  new Vector2[]{new Vector2(ScaleX(355),ScaleY(212)),new Vector2(ScaleX(391),ScaleY(328))};
			mVectorSignalAngle  = new float[]{0,180};
			mRectPathHeliCopter = new Rect[]{new Rect(ScaleX(53), ScaleY(55), ScaleX(90), ScaleY(90)),new Rect(ScaleX(50), ScaleY(345), ScaleX(100), ScaleY(100))};
			ParkingPlace = new Vector2[]{new Vector2(ScaleX(748),ScaleY(212))};
			break;
		case 4:
			mRectPathPlane= new Rect[]{new Rect(ScaleX(170), ScaleY(193), ScaleX(70), ScaleY(60)),
				new Rect(ScaleX(456), ScaleY(98), ScaleX(70), ScaleY(100)),
				new Rect(ScaleX(528), ScaleY(197), ScaleX(70), ScaleY(60))};
			mVectorStartRunwayPos = new Vector2[]{new Vector2(ScaleX(180),ScaleY(230)),new Vector2(ScaleX(515),ScaleY(128)),new Vector2(ScaleX(578),ScaleY(233))};
			// Lanes 0 and 2 share the same middle point.
			mVectorMiddleRunwayPos = new Vector2[]{new Vector2(ScaleX(406),ScaleY(230)),new Vector2(ScaleX(380),ScaleY(263)),new Vector2(ScaleX(406),ScaleY(230))};
			mVectorSignalPos =  new Vector2[]{new Vector2(ScaleX(236),ScaleY(240)),new Vector2(ScaleX(442),ScaleY(153)),new Vector2(ScaleX(510),ScaleY(203))};
			// An angle of -180 and one of 180 describe the same direction in degrees.
			mVectorSignalAngle  = new float[]{0,265,-180};
			mRectPathHeliCopter = new Rect[]{new Rect(ScaleX(23), ScaleY(377), ScaleX(90), ScaleY(90)),new Rect(ScaleX(699), ScaleY(26), ScaleX(100), ScaleY(100))};
			ParkingPlace = new Vector2[]{new Vector2(ScaleX(367),ScaleY(325))};
			break;
		case 5:
			mRectPathPlane= new Rect[]{new Rect(ScaleX(190), ScaleY(312), ScaleX(70), ScaleY(60)),
				new Rect(ScaleX(609), ScaleY(311), ScaleX(70), ScaleY(60))};
			mVectorStartRunwayPos = new Vector2[]{new Vector2(ScaleX(192),ScaleY(342)),new Vector2(ScaleX(658),ScaleY(342))};
			// Both lanes use the same middle point here, and again in level 6.
			mVectorMiddleRunwayPos = new Vector2[]{new Vector2(ScaleX(431),ScaleY(348)),new Vector2(ScaleX(431),ScaleY(348))};
			mVectorSignalPos =  new Vector2[]{new Vector2(ScaleX(268),ScaleY(360)),new Vector2(ScaleX(590),ScaleY(317))};
			mVectorSignalAngle  = new float[]{0,180};
			mRectPathHeliCopter = new Rect[]{new Rect(ScaleX(602), ScaleY(128), ScaleX(90), ScaleY(90)),new Rect(ScaleX(207), ScaleY(48), ScaleX(100), ScaleY(100))};
			ParkingPlace = new Vector2[]{new Vector2(ScaleX(409),ScaleY(282))};
			break;
		case 6:
			mRectPathPlane= new Rect[]{new Rect(ScaleX(193), ScaleY(201), ScaleX(70), ScaleY(60)),
				new Rect(ScaleX(613), ScaleY(201), ScaleX(70), ScaleY(60))};
			mVectorStartRunwayPos = new Vector2[]{new Vector2(ScaleX(192),ScaleY(234)),new Vector2(ScaleX(659),ScaleY(234))};
			mVectorMiddleRunwayPos = new Vector2[]{new Vector2(ScaleX(432),ScaleY(235)),new Vector2(ScaleX(432),ScaleY(235))};
			mVectorSignalPos =  new Vector2[]{new Vector2(ScaleX(250),ScaleY(250)),new Vector2(ScaleX(600),ScaleY(210))};
			mVectorSignalAngle  = new float[]{180,0};
			mRectPathHeliCopter = new Rect[]{new Rect(ScaleX(103), ScaleY(54), ScaleX(90), ScaleY(90)),new Rect(ScaleX(537), ScaleY(378), ScaleX(100), ScaleY(100))};
			ParkingPlace = new Vector2[]{new Vector2(ScaleX(412),ScaleY(280)),new Vector2(ScaleX(409),ScaleY(277))};
			break;
		}
	}
	/// <summary>
	/// Multiplies x by Screen.width/800. For example, on a 1600-wide screen temp is 100, temp1 is
	/// x, and 590 becomes 1180. On a 400-wide screen temp is -50 and 590 becomes 295. At exactly
	/// 800 the value is returned unchanged.
	/// </summary>
	static float ScaleX( float x){
		float temp = (Screen.width-800f)/800f*100;
		float temp1 = x*temp/100f;
		return x + temp1;
	}
	/// <summary>
	/// Multiplies y by Screen.height/480. For example, with a height of 720, temp is 50 and 100
	/// becomes 150. Width and height are scaled on their own, so on a screen that is not 5:3 the
	/// shapes stretch unevenly.
	/// </summary>
	static float ScaleY( float y){
		float temp = (Screen.height-480f)/480f*100;
		float temp1 = y*temp/100f;
		return y + temp1;
	}
}

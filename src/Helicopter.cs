/*
 * Moves one helicopter along a path stored as two parallel queues: one of points and one of
 * headings, whose first entries are its current position and facing. A drag that starts on the
 * helicopter replaces the queues with one point per pixel along the finger's track. With no drawn
 * path left, it wanders one step every second frame toward an off-screen target, taken from the
 * same shared edge rotation used for spawning. Each UpdatePlane pops one entry (two in speed
 * mode), marks the helicopter landed once its path reaches a pad and its collision rect overlaps
 * it, then shrinks it for 63 frames and flags it for removal. OnGUI draws every eighth path point
 * as a dot, the rotated four-frame animation, edge warnings and a red frame on collision.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public class Helicopter : PlanSuper
{
	
	/// <summary>
	/// Four animation frames, picked by mhelicopterDrawCounter, which cycles 0 to 3 to match this
	/// length.
	/// </summary>
	Texture2D[] mTexturePlan = new Texture2D[4];
	
	Texture2D mTextureDot;
	Texture2D mTextureRed;
	Texture2D mTextureWarning;

	
	private Rect mRectDot;
	private Rect mRectWarning;




	Vector2 start = new Vector2();
	Vector2 end = new Vector2();
	
	/// <summary>
	/// Entry n of mListPoint and mListAngle is a position and its heading in radians, and entry 0
	/// is where the helicopter is now. Every add, pop and clear below touches both lists, so they
	/// stay the same length.
	/// </summary>
	List<Vector2> mListPoint = new List<Vector2>();
	List<double> mListAngle = new List<double>();
	
	
	float mScale = 1.0f;
	
	/// <summary>
	/// Sampled path index after which OnGUI draws dots while parked; -1 until OnGUI latches one,
	/// and reset by each new touch on the helicopter.
	/// </summary>
	int indexToNotDraw = -1;

	/// <summary>
	/// Wander target used once the drawn path is used up; replaced when the helicopter comes within
	/// 250 px of it on both axes.
	/// </summary>
	Vector2 mVectorRandomDest;
	/// <summary>
	/// Set true, together with isPlaneOnRunway, when a helicopter settles on a pad; static, so it
	/// is shared by every instance.
	/// </summary>
	public static bool isHelicopterLand = false;
	
	public static string helicopter;
	/// <summary>
	/// Heading in radians of the last drag segment, written by addPointBetweenGap.
	/// </summary>
	public static float check;
	
	//cal Angle in degree
	public double Rad2Deg1 = 180 / (double)Mathf.PI;
	
	/// <summary>
	/// True once any queued point lies inside a helicopter pad; a new touch on the helicopter
	/// clears it.
	/// </summary>
	bool isPlanPark;
	/// <summary>
	/// Wander frame counter: MoveSourceToDestination runs only on even counts, so wandering moves
	/// every second frame.
	/// </summary>
	int SpeedCount = 0;
	
	/// <summary>
	/// isPlaneTouch and mFingerId tie a drag to the finger that began on the helicopter; moves by
	/// other fingers are ignored.
	/// </summary>
	bool isPlaneTouch;
	int mFingerId;
	bool isNotDraw;
	/// <summary>
	/// isFirst makes the first move of a drag clear the old path; isDrawDot stops adding points
	/// once the finger reaches a pad, until that finger lifts.
	/// </summary>
	bool isFirst;
	bool isDrawDot;
	string mCheck;
	
	int ListCount;
	
	/// <summary>
	/// Landing counters: cont adds one to the shrink amount scale every third frame, and
	/// RemoveCounter ends the landing after 63 frames.
	/// </summary>
	int cont=0;
	int RemoveCounter = 0;
	float scale = 0;
	
	
	/// <summary>
	/// Animation frame index into mTexturePlan, advanced once per UpdatePlane and wrapped after 3.
	/// </summary>
	private int mhelicopterDrawCounter = 0;
	public Helicopter()
	{
		// Random.Range with int arguments excludes the upper bound, so the folder is always "1" or
		// "2", one for all four frames.
		int folder = UnityEngine.Random.Range(1, 3);
		for (int i = 0; i < mTexturePlan.Length; i++)
		{
			mTexturePlan[i] = Resources.Load("HELICOPTER/" + folder + "/" + (i + 1)) as Texture2D;
		}
		
		mTextureDot = Resources.Load("fighters/dot") as Texture2D;
		mTextureRed = Resources.Load("fighters/RED") as Texture2D;	
		mTextureWarning = Resources.Load("fighters/alart") as Texture2D;
		
		// The spawn point is also the first path entry. The touch rect sits one texture size up
		// and left of it and is widened by scaled margins of 5 and 10 px.
		Vector2 spawnPoint = StartRandomPos();
		
		mRectPlanTouch = new Rect((int)spawnPoint.x - mTexturePlan[0].width, (int)spawnPoint.y - mTexturePlan[0].height, (ScaleX(mTexturePlan[0].width) + (ScaleX(5.0f))), (ScaleY(mTexturePlan[0].height) + ScaleY(10.0f)));
		mRectPlaneCollide = new Rect((int)spawnPoint.x + (mTexturePlan[0].width / 2), (int)spawnPoint.y + (mTexturePlan[0].height / 2), mTexturePlan[0].width, mTexturePlan[0].height);
		mListPoint.Add(spawnPoint);
		// The dot rect starts at twice the dot texture size; OnGUI only moves it, and landing
		// rebuilds it at a tenth of the texture size.
		mRectDot = new Rect(mListPoint[0].x - (ScaleX(25.0f)), mListPoint[0].y - (mTexturePlan[0].height / 2) - (ScaleY(3.0f)), mTextureDot.width * 2, mTextureDot.height * 2);
		// The wander target takes the next boundary slot, so it lies beyond a different edge slot
		// than the spawn point.
		mVectorRandomDest = StartRandomPos();
		
			// The first heading is in radians, as MoveSourceToDestination and addPointBetweenGap
			// store them; it is replaced on the first wander step.
			double angleResult = Mathf.Atan2(mVectorRandomDest.y - mListPoint[0].y, mVectorRandomDest.x - mListPoint[0].x);
           
            mListAngle.Add(angleResult);
	}


	/// <summary>
	/// Advances the shared GamePlay.mBoundaryNo through 1 to 8 and returns a point one texture size
	/// beyond a screen edge: slots 1 and 5 above the top, 2 and 6 to the left, 3 and 7 below, 4 and
	/// 8 to the right. Slots 1 to 4 use the nearer reference ranges (x 100 to 199, y 50 to 149) and
	/// slots 5 to 8 the farther ones (x 400 to 499, y 250 to 349), scaled from an 800 by 480
	/// layout. Because the counter is static, spawns and wander targets of all helicopters take
	/// turns through the slots.
	/// </summary>
	Vector2 StartRandomPos()
	{
		GamePlay.mBoundaryNo++;
		if (GamePlay.mBoundaryNo > 8)
			GamePlay.mBoundaryNo = 1;
		
		Vector2 vector = new Vector2();
		
		if (GamePlay.mBoundaryNo == 1)
		{
			vector.x = ScaleX(UnityEngine.Random.Range(100, 200));		
			vector.y = -mTexturePlan[0].height;
			
		}
		
		else if (GamePlay.mBoundaryNo == 2)
		{
			vector.x = -mTexturePlan[0].width;
			vector.y = ScaleY(UnityEngine.Random.Range(50, 150));
			
		}
		
		else if (GamePlay.mBoundaryNo == 3)
		{
			vector.x = ScaleX(UnityEngine.Random.Range(100, 200));
			vector.y = Screen.height + mTexturePlan[0].height;
			
		}
		
		else if (GamePlay.mBoundaryNo == 4)
		{
			vector.x = Screen.width + mTexturePlan[0].width;
			vector.y = ScaleY(UnityEngine.Random.Range(50, 150));
			
		}
		
		
		
		if (GamePlay.mBoundaryNo == 5)
		{
			vector.x = ScaleX(UnityEngine.Random.Range(400, 500));
			vector.y = -mTexturePlan[0].height;
		}
		else if (GamePlay.mBoundaryNo == 6)
		{
			vector.x = -mTexturePlan[0].width;
			vector.y = ScaleY(UnityEngine.Random.Range(250, 350));
		}
		
		else if (GamePlay.mBoundaryNo == 7)
		{
			vector.x = ScaleX(UnityEngine.Random.Range(400, 500));
			vector.y = Screen.height + mTexturePlan[0].height;
			
		}
		
		else if (GamePlay.mBoundaryNo == 8)
		{
			vector.x = Screen.width + mTexturePlan[0].width;
			vector.y = ScaleY(UnityEngine.Random.Range(250, 350));
			
		}
		return vector;
	}


	//------------------------------ Interaction ---------------------------
	
	public override void HandlePlane()
	{
		// A Began inside the touch rect claims that finger, each Moved by that finger appends the
		// segment from its last position to its current one, and its Ended releases the drag.
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				float x = touch.position.x;
				// Touch positions count y from the bottom while GUI rects count from the top, so y
				// is flipped before any Contains test.
				float y = Screen.height - touch.position.y;
				// Each touch is checked with its own phase; a drag follows the finger that began it.
				if (touch.phase == TouchPhase.Began)
				{
					// Touching the helicopter unparks it and resets the dot-hiding state, so a
					// parked helicopter can be given a new path.
					if (mRectPlanTouch.Contains(new Vector2(x, y)))
					{
						if (isPlanPark)
						{
							isPlanPark = false; 
						}
						
						if (!isPlanPark)
						{
							start.x = x;
							start.y = y;
							isPlaneTouch = true;
							mFingerId = touch.fingerId;
							indexToNotDraw = -1;						
							isDrawDot = false;
							isFirst = false;
							mCheck = "Inside Began";
							
						}
						
						
					}
				}
				
				if (isPlaneTouch)
				{
					if (touch.phase == TouchPhase.Moved && touch.fingerId == mFingerId)
					{
						if (isDrawDot == false)
						{
							mCheck = "Inside Move";
							
							end.x = x;
							end.y = y;
							
							
							// The first Moved of a drag discards the old path. addPointBetweenGap
							// below always adds at least one point, so both lists have an index 0
							// again before UpdatePlane or OnGUI read it.
							if (isFirst == false)
							{
								mListPoint.Clear();
								mListAngle.Clear();
								isFirst = true;
							}
							
							
							// The segment that enters the pad is still added, but later moves add
							// nothing until the finger lifts.
							if (GameModel.mRectPathHeliCopter[0].Contains(end) || GameModel.mRectPathHeliCopter[1].Contains(end))
							{
								isDrawDot = true;
							}
							
							addPointBetweenGap(start, end);
							
							
							// The next segment starts where this one ended, so each joining point
							// is queued twice.
							start.x = x;
							start.y = y;
						}
						
					}
				}
				
				if (Input.touchCount > 0)
				{
					
					// Only the claiming finger's Ended releases the drag, and resetting isFirst
					// makes the next drag replace the path again.
					if (touch.phase == TouchPhase.Ended && touch.fingerId == mFingerId)
					{
						isPlaneTouch = false;
						
						
						isFirst = false;
						isDrawDot = false;
					}
					
				}
				
				
			}
		}
		
		
	}
	
	public override void UpdatePlane()
	{
		// Pops one point per call (two in speed mode) but never the last one, so index 0 always
		// exists and wandering continues from the final point.
		if (!GamePlay.isSpeed)
		{
			
			if (mListPoint.Count > 1)
				mListPoint.RemoveAt(0);
		}
		
		else
		{
			
			if (mListPoint.Count > 1)
				mListPoint.RemoveAt(0);
			
			if (mListPoint.Count > 1)
				mListPoint.RemoveAt(0);
		}
		
		
		// Headings are popped by the same rule, which keeps them paired with their points.
		if (!GamePlay.isSpeed)
		{
			if (mListAngle.Count > 1)
				mListAngle.RemoveAt(0);
		}
		
		else
		{
			if (mListAngle.Count > 1)
				mListAngle.RemoveAt(0);
			
			if (mListAngle.Count > 1)
				mListAngle.RemoveAt(0);
		}
		
		
		// The touch rect is placed one texture size up and left of the current point, and the
		// collision rect is centred on it.
		if (mListPoint.Count > 0)
		{
			mRectPlanTouch.x = (int)mListPoint[0].x - mTexturePlan[0].width;
			mRectPlanTouch.y = (int)mListPoint[0].y - mTexturePlan[0].height;
			
			mRectPlaneCollide.x = (int)(mListPoint[0].x - (mTexturePlan[0].width / 2));
			mRectPlaneCollide.y = (int)(mListPoint[0].y - (mTexturePlan[0].height / 2));
			
		}
		
		
		// Wandering runs only once the drawn path is used up and the helicopter hasn't landed.
		// Example: at (300,200) with target (450,100), both differences are under 250, so a new
		// target is taken before the step.
		if (mListPoint.Count == 1 && !isPlaneOnRunway)
		{
			SpeedCount++;
			
			float diffX = Mathf.Abs(mListPoint[0].x - mVectorRandomDest.x);
			float diffY = Mathf.Abs(mListPoint[0].y - mVectorRandomDest.y);
			
			if (diffX < 250 && diffY < 250)
			{
				mVectorRandomDest = StartRandomPos();
			}
			
			if (SpeedCount % 2 == 0)
			{
				MoveSourceToDestination(mListPoint[0], mVectorRandomDest);
			}
			
		}
		
		// Any queued point inside either pad marks the path as parked; isPlanPark is set only here
		// and cleared only by a new touch.
		int countHit = 0;
		for (int i = 0; i < mListPoint.Count; i++)
		{
			if (GameModel.mRectPathHeliCopter[0].Contains(new Vector2((int)mListPoint[i].x, (int)mListPoint[i].y)) ||
			    GameModel.mRectPathHeliCopter[1].Contains(new Vector2((int)mListPoint[i].x, (int)mListPoint[i].y)))
			{
				if (!isPlanPark)
				{
					countHit++;
				}
			}
		}
		
		if (countHit > 0 && !isPlanPark)
		{
			isPlanPark = true;
		}
		
		// Landing needs both a parked path and the collision rect actually overlapping a pad, so a
		// path ending on a pad lands only when the helicopter gets there.
		if (isPlanPark)
		{
			if (GameModel.mRectPathHeliCopter[0].Overlaps(mRectPlaneCollide) ||
			    GameModel.mRectPathHeliCopter[1].Overlaps(mRectPlaneCollide))
			{
				if (!isPlaneOnRunway)
				{
					isPlaneOnRunway = true;
					isHelicopterLand=true;
				}
			}
		}
		
		// scale grows by 1 on every third frame, so after 63 frames it is 21; on an 800 by 480
		// screen the drawn rect is then 21 px smaller on each axis, centred on the current point.
		if (isPlaneOnRunway && !isPlanStateRemoval)
		{
			RemoveCounter++;
			
			cont++;
			if (cont > 2)
			{
				cont = 0;
				scale = scale + 1.0f;
			}
			
			
			mRectDot = new Rect(mListPoint[0].x - (ScaleX(25.0f)), mListPoint[0].y - (mTexturePlan[0].height / 2) - (ScaleY(3.0f)), mTextureDot.width / 10, mTextureDot.height / 10);
			mRectPlanTouch = new Rect((int)mListPoint[0].x - (mTexturePlan[0].width / 2), (int)mListPoint[0].y - (mTexturePlan[0].height / 2), mTexturePlan[0].width - ScaleX(scale), mTexturePlan[0].height - ScaleY(scale));
			
			// Setting isPlanStateRemoval after 63 landing frames also stops this block from
			// running again.
			if (RemoveCounter > 62)
			{
				isPlanStateRemoval = true;
			}
		}
		// Cycles 0, 1, 2, 3 to choose the animation frame that OnGUI draws.
		mhelicopterDrawCounter ++;
		
		if(mhelicopterDrawCounter > 3)
		{
			mhelicopterDrawCounter = 0;
		}
		
		
		
	}
	
	//--------------------------------- Draw Function -------------------
	
	public override void OnGUI()
	{
		
		
		// The matrix is saved so the rotation applied for the helicopter body doesn't affect the
		// draws after it.
		Matrix4x4 SaveMat = GUI.matrix;
        
		
		// Only every eighth queued point becomes a dot. Because the queue is popped from the
		// front, the dots shift along as the helicopter moves.
		for (int i = 0; i < mListPoint.Count; i+=8)
		{
			
			// While parked, the first sampled index that passes the pad test is latched in
			// indexToNotDraw (isNotDraw stops it changing), and only dots after it are drawn.
			if (isPlanPark)
			{
				if ( !GameModel.mRectPathHeliCopter[0].Contains(new Vector2((int)mListPoint[i].x, (int)mListPoint[i].y)) ||
				    !GameModel.mRectPathHeliCopter[1].Contains(new Vector2((int)mListPoint[i].x, (int)mListPoint[i].y)))
				{
					if (!isNotDraw)
					{
						
						indexToNotDraw = i;
						
						
						isNotDraw = true;
					}
				}
				
				if (i > indexToNotDraw && isNotDraw == true)
				{
					mRectDot.x = mListPoint[i].x - (mTexturePlan[0].width / 2) - (mTextureDot.width / 2);
					mRectDot.y = mListPoint[i].y - (mTexturePlan[0].height / 2) - (mTextureDot.height / 2);
					GUI.DrawTexture(mRectDot, mTextureDot);
				}
				
			}
			
			else
			{
				// Unparked dots are offset from their path point by half the helicopter texture,
				// nudged by scaled 2 and 8 px.
				mRectDot.x = mListPoint[i].x - ((mTexturePlan[0].width / 2)  - ScaleX(2.0f)) - (mTextureDot.width / 2);

				mRectDot.y = mListPoint[i].y - ((mTexturePlan[0].height / 2 )- ScaleY(8.0f)) + (mTextureDot.height / 2);
				GUI.DrawTexture(mRectDot, mTextureDot);
			}
			
		}
		
		
		if (mListPoint.Count >= 0)
		{
			// Headings are stored in radians while RotateAroundPivot takes degrees; for example, a
			// heading of PI/2 becomes 90 degrees about the touch rect's centre.
			float angle = (float)mListAngle[0] * 180 / Mathf.PI;
			
			GUIUtility.RotateAroundPivot(angle, mRectPlanTouch.center);
			GUI.DrawTexture(mRectPlanTouch, mTexturePlan[mhelicopterDrawCounter]);
			
			// Restoring the matrix keeps the warning icon and red frame unrotated.
			GUI.matrix = SaveMat;
			
			// While flying, a warning icon is drawn when the touch rect is past the scaled limits
			// -20 or 750 on x, or 0 or 440 on y; only the first matching edge gets one.
			if (!isPlaneOnRunway)
			{
				
				if (mRectPlanTouch.x < ScaleX(-20.0f))
				{
					GUI.DrawTexture(new Rect(mRectPlanTouch.x - (mRectPlanTouch.width / 2), mRectPlanTouch.y + (mRectPlanTouch.height / 2) - ScaleY(10.0f), mRectPlanTouch.width / 2, mRectPlanTouch.height / 2), mTextureWarning);
				}
				
				else if (mRectPlanTouch.x > ScaleX(750.0f))
				{
					GUI.DrawTexture(new Rect(mRectPlanTouch.x - ScaleX(35.0f), mRectPlanTouch.y + (mRectPlanTouch.height / 2) - ScaleY(10.0f), mRectPlanTouch.width / 2, mRectPlanTouch.height / 2), mTextureWarning);
				}
				
				else if (mRectPlanTouch.y < ScaleY(0.0f))
				{
					GUI.DrawTexture(new Rect(mRectPlanTouch.x + ScaleX(30.0f), mRectPlanTouch.y + (mRectPlanTouch.height / 2) + ScaleY(15.0f), mRectPlanTouch.width / 2, mRectPlanTouch.height / 2), mTextureWarning);
				}
				
				else if (mRectPlanTouch.y > ScaleY(440.0f))
				{
					GUI.DrawTexture(new Rect(mRectPlanTouch.x + ScaleX(40.0f), mRectPlanTouch.y - ScaleY(20.0f), mRectPlanTouch.width / 2, mRectPlanTouch.height / 2), mTextureWarning);
				}
				
				
			}
			
			// isCollide is a PlanSuper flag; when it is set, the red texture is drawn 5 scaled px
			// beyond the touch rect on every side.
			if (isCollide)
			{
				GUI.DrawTexture(new Rect(mRectPlanTouch.x - ScaleX(5.0f), mRectPlanTouch.y - ScaleY(5.0f), mRectPlanTouch.width + ScaleX(10.0f), mRectPlanTouch.height + ScaleY(10.0f)), mTextureRed);
				
			}
		}
		
		
		
	}
	
	
	
	//----------------------------Core Calculation------------
	
	public void MoveSourceToDestination(Vector2 source, Vector2 dest1)
	{
		// getAngle returns the heading from dest back to source, so subtracting its cosine and
		// sine below steps toward dest.
		mListAngle[0] = getAngle(source.x, source.y, dest1.x, dest1.y);
		
		// The degree round trip gives back the same angle; the step length is 1 px, or 1.5 px in
		// speed mode.
		float angleInDegrees = ((float)(mListAngle[0] * Rad2Deg1));
		double cosAngle, sinAngle;
		if (!GamePlay.isSpeed)
		{
			cosAngle = Mathf.Cos(Mathf.Deg2Rad * angleInDegrees);
			sinAngle = Mathf.Sin(Mathf.Deg2Rad * angleInDegrees);
		}
		
		else{
		
			cosAngle = 1.5 * Mathf.Cos(Mathf.Deg2Rad * angleInDegrees);
			sinAngle = 1.5 * Mathf.Sin(Mathf.Deg2Rad * angleInDegrees);
			
		
		}
		
		
		// Adding PI turns the stored heading to face dest, matching the source-to-dest headings
		// that addPointBetweenGap stores. Example: source (100,100), dest (200,100) gives angle PI
		// and cos -1, so x becomes 101 and the heading becomes 2PI, facing right.
		mListAngle[0] = mListAngle[0] + Mathf.PI;
		
		// Moves the head of the queue rather than the source argument; the caller passes
		// mListPoint[0], so the two agree.
		mListPoint[0] = new Vector2((float)(mListPoint[0].x - cosAngle), (float)(mListPoint[0].y - sinAngle));
	}
	
	private double getAngle(double aSourceX, double aSourceY, double aDestiX, double aDestiY)
	{
		return Mathf.Atan2((float)(aSourceY - aDestiY), (float)(aSourceX - aDestiX));
	}
	
	public float convertDegreeTORadian(float degrees)
	{
		return degrees * (3.14f / 180.0f);
	}
	
	// don't used
	private double calAngle(Vector2 Source, Vector2 Dest)
	{
		return Mathf.Atan2(Dest.y - Source.y, Dest.x - Source.x);
	}
	
	private void addPointBetweenGap(Vector2 Source, Vector2 Dest)
	{
		
		// Appends one point per pixel along the longer axis from Source to Dest, both ends
		// included, each carrying the segment heading, while the shorter axis moves by the slope
		// at each step. Every loop's start already meets its bound, so each runs at least once.
		float dx = Dest.x - Source.x;
		float dy = Dest.y - Source.y;
		
		double slope;
		
		
		double planeAngle = Mathf.Atan2(Dest.y - Source.y, Dest.x - Source.x);
		check = (float)planeAngle;
		
		
		//------------------------------------------ addded by us ---------
		
		if (Dest.x > Source.x && Dest.y < Source.y)
		{
			// Up and right: when x is the longer axis, x steps by +1; otherwise y steps by -1 and
			// x moves by -dx/dy, which is positive. Example: Source (0,0), Dest (3,-1) gives slope
			// -1/3 and points (0,0), (1,-0.33), (2,-0.67), (3,-1).
			if (Mathf.Abs(dx) > Mathf.Abs(dy))
			{
				slope = dy / dx;
				
				for (double i = Source.x; i <= Dest.x; i++)
				{
					mListPoint.Add(new Vector2(Source.x, Source.y));
					mListAngle.Add(planeAngle);
					Source.x += 1;
					Source.y += (float)slope;
				}
			}
			
			
			else
			{
				slope = dx / dy;
				
				for (double i = Source.y; i >= Dest.y; i--)
				{
					mListPoint.Add(new Vector2(Source.x, Source.y));
					mListAngle.Add(planeAngle);
					Source.y -= 1;
					Source.x -= (float)slope;
				}
			}
		}
		
		else if (Dest.x > Source.x && Dest.y > Source.y)
		{
			// Down and right: as above, but both axes grow, so both branches add their steps.
			if (dx > dy)
			{
				slope = dy / dx;
				
				for (double i = Source.x; i <= Dest.x; i++)
				{
					mListPoint.Add(new Vector2(Source.x, Source.y));
					mListAngle.Add(planeAngle);
					Source.x += 1;
					Source.y += (float)slope;
				}
			}
			
			else
			{
				slope = dx / dy;
				
				for (double i = Source.y; i <= Dest.y; i++)
				{
					mListPoint.Add(new Vector2(Source.x, Source.y));
					mListAngle.Add(planeAngle);
					Source.y += 1;
					Source.x += (float)slope;
				}
			}
		}
		
		else if (Dest.x < Source.x && Dest.y > Source.y)
		{
			// Down and left: either y steps by +1 while x moves by the negative dx/dy, or x steps
			// by -1 while y moves by -dy/dx, which is positive.
			if (Mathf.Abs(dx) < Mathf.Abs(dy))
			{
				slope = dx / dy;
				
				for (double i = Source.y; i <= Dest.y; i++)
				{
					mListPoint.Add(new Vector2(Source.x, Source.y));
					mListAngle.Add(planeAngle);
					Source.y += 1;
					Source.x += (float)slope;
				}
			}
			
			else
			{
				slope = dy / dx;
				
				for (double i = Source.x; i >= Dest.x; i--)
				{
					mListPoint.Add(new Vector2(Source.x, Source.y));
					mListAngle.Add(planeAngle);
					Source.x -= 1;
					Source.y -= (float)slope;
				}
			}
		}
		
		else if (Dest.x < Source.x && Dest.y < Source.y)
		{
			// Up and left: dx and dy are both negative, so dx > dy means y is the longer axis, and
			// y steps by -1.
			if (dx > dy)
			{
				slope = dx / dy;
				
				for (double i = Source.y; i >= Dest.y; i--)
				{
					mListPoint.Add(new Vector2(Source.x, Source.y));
					mListAngle.Add(planeAngle);
					Source.y -= 1;
					Source.x -= (float)slope;
				}
			}
			
			else
			{
				slope = dy / dx;
				
				for (double i = Source.x; i >= Dest.x; i--)
				{
					mListPoint.Add(new Vector2(Source.x, Source.y));
					mListAngle.Add(planeAngle);
					Source.x -= 1;
					Source.y -= (float)slope;
				}
			}
		}
		//--------------------- end ( there is some problem in if , if we are change direction to fast ----
		
		
		else if (Dest.x < Source.x)
		{
			// Reached only when dx or dy is 0, since every diagonal branch above needs both
			// differences non-zero; these branches move along one axis.
			for (double i = Source.x; i >= Dest.x; i--)
			{
				mListPoint.Add(new Vector2(Source.x, Source.y));
				mListAngle.Add(planeAngle);
				Source.x -= 1;
			}
		}
		else if (Dest.x > Source.x)
		{
			for (double i = Source.x; i <= Dest.x; i++)
			{
				mListPoint.Add(new Vector2(Source.x, Source.y));
				mListAngle.Add(planeAngle);
				Source.x += 1;
			}
		}
		
		else if (Dest.y < Source.y)
		{
			for (double i = Source.y; i >= Dest.y; i--)
			{
				mListPoint.Add(new Vector2(Source.x, Source.y));
				mListAngle.Add(planeAngle);
				Source.y -= 1;
			}
		}
		else if (Dest.y > Source.y)
		{
			for (double i = Source.y; i <= Dest.y; i++)
			{
				mListPoint.Add(new Vector2(Source.x, Source.y));
				mListAngle.Add(planeAngle);
				Source.y += 1;
			}
		}
		
		else
		{
			// Equal points still add one entry, so a drag that cleared the lists never leaves them
			// empty.
			mListPoint.Add(new Vector2(Source.x, Source.y));
			mListAngle.Add(planeAngle);
		}
		
		
	}
	
	void Start()
	{
	
	}
	
	public override void Update()
	{
		// Moving along the path before reading touches means points added in this call are first
		// consumed on the next one.
		UpdatePlane();
		
		HandlePlane();
	}

    //Resolution Helper Functions

    private float ScaleX(float x)
    {
        // Maps an x from the 800-wide layout to screen pixels, equal to x * Screen.width / 800;
        // for example, 100 becomes 240 on a 1920-wide screen.
        float scale = (((float)Screen.width - 800) / 800) * 100.0f;
        float factor = (x * scale / 100);
        return (x + factor);
    }

    private float ScaleY(float y)
    {
        // Same mapping for y against a 480-high layout; for example, 50 becomes 112.5 on a
        // 1080-high screen.
        float scale = (((float)Screen.height - 480) / 480) * 100.0f;
        float factor = (y * scale / 100);
        return (y + factor);
    }

}

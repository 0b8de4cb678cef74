/*
 * Runs one aircraft on an 800x480-based layout: it spawns just off a screen edge, follows a path
 * the player drags from it, and once that path and the plane reach its runway rectangle it taxis
 * to the runway middle, then to a random parking place, and flags itself for removal. Its position
 * is the head of mListPoint, with one heading per point in mListAngle; HandlePlane appends dragged
 * points, UpdatePlane consumes them and runs the landing states, and OnGUI draws the dots, the
 * rotated plane, edge warnings and the runway signal.
 */
using UnityEngine;
using System.Collections.Generic;
using zneGIF;

public class AirPlane : PlanSuper
{

	Texture2D mTexturePlan, mTextureDot,mTextureRed,mTextureWarning;


	Rect mRectDot;

	Rect mRectRed, mRectSignal, mRectWarning;
	Texture2D[] mTextureSignal = new Texture2D[5];
	Vector2 start = new Vector2 ();
	Vector2 end = new Vector2 ();
	/// <summary>
	/// Queue of path points; index 0 is the plane's current position. mListAngle keeps one heading
	/// per point and is trimmed with it, so the two stay aligned.
	/// </summary>
	List<Vector2> mListPoint = new List<Vector2> ();
	List<double> mListAngle = new List<double> ();

	/// <summary>
	/// Set once any queued point lies inside this type's runway rectangle; nothing in this class
	/// clears it.
	/// </summary>
	bool isPlanTouchRunway = false;
	int type;
	float mScale = 1;

	Vector2 mVectorRandomDest;

	bool isPlanReachMiddleRunway;
	int mIntersectsPoint;
	int mSignalDrawCounter;
	int mWaitCounter;
	int mCount;
	int mParkingIndex;
	int mFingerId;
	float Scale;
	int ListCount;
	bool isPlaneTouch;
	bool isFirst;
	bool isDrawDot;
	bool isDraw;
	string Deb;
	int counter;
	int con;
	string checkBug;
	string checkDot;

	static Random mRan = new Random ();

	double Rad2Deg1 = 180 / (double)Mathf.PI;

	/// <summary>
	/// Static, so shared by every plane; set when any plane snaps onto its runway and never reset
	/// here.
	/// </summary>
	public static bool isPlaneLand = false;


	/// <summary>
	/// Textures load first because StartRandomPos reads mTexturePlan's size. The path is seeded
	/// with the spawn point and one angle, so index 0 of both queues exists from the start.
	/// </summary>
	public AirPlane (int type)
	{
	
		this.type = type;
	
		mTexturePlan = Resources.Load ("fighters/" + (type + 1)) as Texture2D;
		mTextureDot = Resources.Load ("fighters/dot/" + (type + 1)) as Texture2D;
		mTextureRed = Resources.Load ("fighters/RED") as Texture2D;
		mTextureWarning = Resources.Load ("fighters/alart") as Texture2D;
	
		Vector2 VectorPlanPos = StartRandomPos ();
	
		mRectPlanTouch = new Rect ((int)VectorPlanPos.x - mTexturePlan.width, (int)VectorPlanPos.y - mTexturePlan.height,
			mTexturePlan.width + ScaleX (12), mTexturePlan.height + ScaleY (15));

		mRectPlaneCollide = new Rect ((int)VectorPlanPos.x + mTexturePlan.width / 2, (int)VectorPlanPos.y + mTexturePlan.height / 2,
			mTexturePlan.width, mTexturePlan.height);
	
		mListPoint.Add (VectorPlanPos);
	
		mRectDot = new Rect (mListPoint [0].x - ScaleX (30), mListPoint [0].y - mTexturePlan.height / 2 - ScaleY (3), mTextureDot.width * 2, mTextureDot.height * 2);
		mVectorRandomDest = StartRandomPos ();

		double angle = Mathf.Atan2 (VectorPlanPos.x, VectorPlanPos.y);

		mListAngle.Add (angle);
		for (int i = 0; i < mTextureSignal.Length; i++) {
			mTextureSignal [i] = Resources.Load ("signal/" + GameModel.mSignalColor [type] + "/" + (i + 1)) as Texture2D;
		}
	
	}

	void Start ()
	{

	}

	/// <summary>
	/// Advances a counter shared through GamePlay, wrapping 8 back to 1, so successive spawns
	/// rotate round the screen: 1 and 5 above the top, 2 and 6 left, 3 and 7 below, 4 and 8 right,
	/// each one plane size outside. Integer Random.Range excludes its upper bound, so on an
	/// 800-wide screen case 7 gives x in 400..499.
	/// </summary>
	Vector2 StartRandomPos ()
	{

		GamePlay.mBoundaryNo++;

		if (GamePlay.mBoundaryNo > 8) {
			GamePlay.mBoundaryNo = 1;
		}

		Vector2 VectorPlanPos;

		VectorPlanPos = new Vector2 ();
	
		if (GamePlay.mBoundaryNo == 1) {
		
			VectorPlanPos.x = ScaleX (Random.Range (100, 200));
			VectorPlanPos.y = -mTexturePlan.height;
		
		} else if (GamePlay.mBoundaryNo == 2) {
		
			VectorPlanPos.x = -mTexturePlan.width;
			VectorPlanPos.y = ScaleY (Random.Range (50, 150));
		
		} else if (GamePlay.mBoundaryNo == 3) {
		
			VectorPlanPos.x = ScaleX (Random.Range (100, 200));
			VectorPlanPos.y = Screen.height + mTexturePlan.height;
		
		} else if (GamePlay.mBoundaryNo == 4) {
		
			VectorPlanPos.x = Screen.width + mTexturePlan.width;
			VectorPlanPos.y = ScaleY (Random.Range (50, 150));
		
		}
	

		if (GamePlay.mBoundaryNo == 5) {
		
			VectorPlanPos.x = ScaleX (Random.Range (400, 500));
			VectorPlanPos.y = -mTexturePlan.height;
		
		} else if (GamePlay.mBoundaryNo == 6) {
		
			VectorPlanPos.x = -mTexturePlan.width;
			VectorPlanPos.y = ScaleY (Random.Range (250, 350));
		
		} else if (GamePlay.mBoundaryNo == 7) {
		
			VectorPlanPos.x = ScaleX (Random.Range (400, 500));
			VectorPlanPos.y = Screen.height + mTexturePlan.height;
		
		} else if (GamePlay.mBoundaryNo == 8) {
		
			VectorPlanPos.x = Screen.width + mTexturePlan.width;
			VectorPlanPos.y = ScaleY (Random.Range (250, 350));
		
		}

		return VectorPlanPos;

	}

	public override void Update ()
	{
	
		UpdatePlane ();
	
		HandlePlane ();

	}

	public static float CheckAngle = 0.0f;
	public static float check = 0.0f;

	int SpeedCount = 0;

	public override void UpdatePlane ()
	{

		// Dequeues one point per update, two when GamePlay.isSpeed is set, but never the last one,
		// so index 0 stays valid; that head point is the movement step.
		if (!GamePlay.isSpeed) {
		
			if (mListPoint.Count > 1)
				mListPoint.RemoveAt (0);


		} else {
		
			if (mListPoint.Count > 1)
				mListPoint.RemoveAt (0);
			if (mListPoint.Count > 1)
				mListPoint.RemoveAt (0);

		}


		if (!GamePlay.isSpeed) {
		
			if (mListAngle.Count > 1)
				mListAngle.RemoveAt (0);
		
		} else {
		
			if (mListAngle.Count > 1)
				mListAngle.RemoveAt (0);
		
			if (mListAngle.Count > 1)
				mListAngle.RemoveAt (0);
		}

		if (mListPoint.Count > 0) {

			mRectPlanTouch.x = (int)mListPoint [0].x - mTexturePlan.width;
			mRectPlanTouch.y = (int)mListPoint [0].y - mTexturePlan.height;
		
			mRectPlaneCollide.x = (int)mListPoint [0].x - mTexturePlan.width / 2;
			mRectPlaneCollide.y = (int)mListPoint [0].y - mTexturePlan.height / 2;
		
		}
		// With no drawn path left, the plane drifts toward mVectorRandomDest, one step every
		// second update; within 250 on both axes a new spawn point becomes the target, which also
		// advances the shared spawn counter.
		if (mListPoint.Count == 1 && !isPlaneOnRunway) {

			SpeedCount++;

			float diffX = Mathf.Abs (mListPoint [0].x - mVectorRandomDest.x);
			float diffY = Mathf.Abs (mListPoint [0].y - mVectorRandomDest.y);
		
			if (diffX < 250 && diffY < 250) {
			
				mVectorRandomDest = StartRandomPos ();
			
			}

			if (SpeedCount % 2 == 0)
				MoveSourceToDestination (mListPoint [0], mVectorRandomDest);
		
		}

		int count = 0;

		// Checks every queued point, not just the head, so a drawn path ending on the runway
		// counts before the plane arrives.
		for (int j = 0; j < mListPoint.Count; j++) {
		
			if (!isPlanTouchRunway) {
			
				if (GameModel.mRectPathPlane [type].Contains (new Vector2 ((int)mListPoint [j].x, (int)mListPoint [j].y))) {
					count++;
				
				
					mIntersectsPoint = j;
				
				}
			
			}
		
		}
	
		if (count > 0 && !isPlanTouchRunway) {
		
			isPlanTouchRunway = true;
		
		}
	
		// Landing needs both the path flag and the collision rectangle overlapping the runway. The
		// path is dropped and the plane snaps to the runway start; when the taxi block below runs
		// in this same call, MoveSourceToDestination overwrites the degree heading stored here.
		if (isPlanTouchRunway && GameModel.mRectPathPlane [type].Overlaps (mRectPlaneCollide) && !isPlaneOnRunway) {
		
			isPlaneOnRunway = true;

			mListAngle.Clear ();
			mListPoint.Clear ();
		

			mListPoint.Add (GameModel.mVectorStartRunwayPos [type]);
			mRectDot.x = mListPoint [0].x - ScaleX (18);
			mRectDot.y = mListPoint [0].y - mTexturePlan.height / 2 + ScaleY (1);
		
			double angle = Mathf.Atan2 (GameModel.mVectorMiddleRunwayPos [type].y -  mListPoint [0].y,
				                          GameModel.mVectorMiddleRunwayPos [type].x -  mListPoint [0].x) * (180 / Mathf.PI);
		
			mListAngle.Add (angle);

		
			isPlaneLand = true;

		}
	
		if (isPlaneOnRunway && !isPlanStateRemoval) {
		
			if (!isPlanReachMiddleRunway) {
			
				// Every second update adds 0.8 to Scale while it is under 14, so it goes 0.8, 1.6
				// and so on to about 14.4 after 18 steps, shrinking the plane's rectangle as it
				// rolls to the middle.
				mCount++;
				if (mCount > 1) {
					if (Scale < 14) {
						mCount = 0;
						Scale +=0.8f;
					}
				}
					MoveSourceToDestination (mListPoint [0], GameModel.mVectorMiddleRunwayPos [type]);
		
					mRectDot = new Rect (mListPoint [0].x - ScaleX (25), mListPoint [0].y - mTexturePlan.height / 2 - ScaleY (3), mTextureDot.width / 10, mTextureDot.height / 10);
					mRectPlanTouch = new Rect ((int)mListPoint [0].x - mTexturePlan.width / 2 - ScaleX (7.5f), (int)mListPoint [0].y - mTexturePlan.height / 2 - ScaleY (2.5f), (mTexturePlan.width - ScaleX (Scale)), mTexturePlan.height - ScaleY (Scale));
					
			}




		
			// Arrival means within 10 pixels on both axes. While the plane is still inside the box
			// round the middle, this runs again each update, redrawing the parking index and
			// resetting mCount until the plane has left it.
			if (Mathf.Abs (GameModel.mVectorMiddleRunwayPos [type].y -  mListPoint [0].y) < 10) {
		
				if (Mathf.Abs (GameModel.mVectorMiddleRunwayPos [type].x - mListPoint [0].x) < 10) {
			
					isPlanReachMiddleRunway = true;
					mCount = 0;
			
					mParkingIndex = Random.Range (0, GameModel.ParkingPlace.Length);
			
				}
		
			}

			// Heads for the chosen parking place with a half-size rectangle centred on the point;
			// once mCount passes 10 counted updates inside the 10-pixel parking box,
			// isPlanStateRemoval ends this phase.
			if (isPlanReachMiddleRunway) {
			
				MoveSourceToDestination (mListPoint [0], GameModel.ParkingPlace [mParkingIndex]);
			
				mRectPlanTouch = new Rect ((int)mListPoint [0].x - mTexturePlan.width / 4 - ScaleX (2.5f), (int)mListPoint [0].y - mTexturePlan.height / 4 - ScaleY (2.5f),
					mTexturePlan.width / 2 + ScaleX (5), mTexturePlan.height / 2 + ScaleY (5));
			
				mRectDot = new Rect (mListPoint [0].x - ScaleX (25), mListPoint [0].y - mTexturePlan.height / 2 - ScaleY (3),
					mTextureDot.width / 10, mTextureDot.height / 10);
			
				if (Mathf.Abs (GameModel.ParkingPlace [mParkingIndex].y -  mListPoint [0].y) < 10) {
			
					if (Mathf.Abs (GameModel.ParkingPlace [mParkingIndex].x - mListPoint [0].x) < 10) {
					
						mCount++;
						if (mCount > 10) {
						
							isPlanStateRemoval = true;
						}
					
					}
			
				}

			}

		
		}
	
		mWaitCounter++;
	
		// The signal frame advances every 11 updates and wraps after index 4, the last of the five.
		if (mWaitCounter > 10) {
		
			mWaitCounter = 0;
		
			mSignalDrawCounter++;
		
			if (mSignalDrawCounter > 4) {
			
				mSignalDrawCounter = 0;
			
			}
		
		}
	
	}

	/// <summary>
	/// Each touch is tested with its own phase; a drag follows the finger that began it. Y is flipped
	/// because touch origin is bottom-left and GUI origin is top-left.
	/// </summary>
	public override void HandlePlane ()
	{
		

		if (Input.touchCount > 0) {
		
			foreach (Touch mTouch in Input.touches) {

				float TouchPosX = mTouch.position.x;
				float TouchPosY = Screen.height - mTouch.position.y;
			
				if (mTouch.phase == TouchPhase.Began) {
				

				
					if (mRectPlanTouch.Contains (new Vector2 (TouchPosX, TouchPosY))) {
					
						// A landing plane keeps landing and takes no new path.
						if (!isPlaneOnRunway) {
						
							start.x = TouchPosX;
							start.y = TouchPosY;

							isPlaneTouch = true;
							mFingerId = mTouch.fingerId;
							isFirst = false;
							isDraw = false;

						}


						
					}
				}
			
			
			
				if (mTouch.phase == TouchPhase.Moved && mTouch.fingerId == mFingerId) {
				

				
					if (isPlaneTouch) {
						if (!isDrawDot) {
						
							if (!isPlaneOnRunway) {
							
								// The first Moved of a drag clears both queues so the new path
								// replaces the old one; until then the plane keeps its previous
								// course.
								if (!isFirst) {
								
									mListPoint.Clear ();
								
									mListAngle.Clear ();
								
									isFirst = true;
								
								}
							
								end.x = TouchPosX;
								end.y = TouchPosY;
							
							
							
								// Reaching the runway rectangle sets isDrawDot, which stops adding
								// points until the touch ends; the segment to this position is
								// still added below.
								if (GameModel.mRectPathPlane [type].Contains (end)) {
								
									counter++;
								
									isDrawDot = true;
								
									counter = 0;
								}
								// Fills the gap from the last finger position, so a fast swipe
								// still yields a continuous path; every call appends at least one
								// point, refilling the cleared queues.
								addPointBetweenGap (start, end);
							
								start.x = TouchPosX;
								start.y = TouchPosY;
							
							}
							
						}
					}

				
				}
			
			
				if (mTouch.phase == TouchPhase.Ended && mTouch.fingerId == mFingerId) {
				
				

					// Resets the drag flags; the drawn points stay queued and are still followed.
					if (isPlaneTouch) {
					
						isPlaneTouch = false;
						isFirst = false;
									
						isDrawDot = false;
					
						isDraw = false;
					
						isDrawDot = false;

					}

				}
			
			}
		
		}
	
		
	
	}

	public override void OnGUI ()
	{

		// RotateAroundPivot changes the shared GUI.matrix, so it is saved here and restored after
		// each rotated draw; otherwise later drawing, including other planes', would stay rotated.
		Matrix4x4 svMat = GUI.matrix;
		// Draws a dot on every eighth point, roughly one per 8 pixels of path; after the path
		// touches the runway, points inside its rectangle get none. mRectDot is reused for each
		// dot.
		for (int i = 0; i < mListPoint.Count; i += 8) {
		
			if (isPlanTouchRunway) {
			
				if (!GameModel.mRectPathPlane [type].Contains (new Vector2 ((int)mListPoint [i].x, (int)mListPoint [i].y))) {
				
			
					mRectDot.x = mListPoint [i].x - (mTexturePlan.width / 2 - ScaleX (6)) - mTextureDot.width / 2;
					mRectDot.y = mListPoint [i].y - (mTexturePlan.height / 2 - ScaleY (7.5f)) + mTextureDot.height / 2;
				
					GUI.DrawTexture (mRectDot, mTextureDot);
				
				}
			
			
			} else {
			
				mRectDot.x = mListPoint [i].x - (mTexturePlan.width / 2 - ScaleX (6)) - mTextureDot.width / 2;
				mRectDot.y = mListPoint [i].y - (mTexturePlan.height / 2 - ScaleY (7.5f)) + mTextureDot.height / 2;
			
				GUI.DrawTexture (mRectDot, mTextureDot);
			
			}

		}

		if (mListPoint.Count >= 0) {
		
			
			// The head angle is read as radians, converted to degrees and offset by 180 before
			// rotating about the rectangle's centre.
			float angle = (float)mListAngle [0] * (180 / Mathf.PI);
			GUIUtility.RotateAroundPivot (angle - 180, mRectPlanTouch.center);
			GUI.DrawTexture (mRectPlanTouch, mTexturePlan);
			// At most one warning is drawn, for the first edge matched in order left, right, top,
			// bottom, with thresholds from the 800x480 layout scaled to the screen; planes on the
			// runway get none.
			if (!isPlaneOnRunway) {

				if (mRectPlanTouch.x < ScaleX (-20)) {
					GUI.DrawTexture (new Rect (mRectPlanTouch.x - mRectPlanTouch.width / 2,
						mRectPlanTouch.y + mRectPlanTouch.height / 2 - ScaleY (10), mRectPlanTouch.width / 2, mRectPlanTouch.height / 2), mTextureWarning);
				
				} else if (mRectPlanTouch.x > ScaleX (750)) {
					GUI.DrawTexture (new Rect (mRectPlanTouch.x - ScaleX (35),
						mRectPlanTouch.y + mRectPlanTouch.height / 2 - ScaleY (10), mRectPlanTouch.width / 2, mRectPlanTouch.height / 2), mTextureWarning);
				
				} else if (mRectPlanTouch.y < ScaleY (-25)) {
				
					GUI.DrawTexture (new Rect (mRectPlanTouch.x - ScaleX (30),
						mRectPlanTouch.y + mRectPlanTouch.height / 2 - ScaleY (15), mRectPlanTouch.width / 2, mRectPlanTouch.height / 2), mTextureWarning);
				
				} else if (mRectPlanTouch.y > ScaleY (470)) {
				
					GUI.DrawTexture (new Rect (mRectPlanTouch.x - ScaleX (40),
						mRectPlanTouch.y + ScaleY (20), mRectPlanTouch.width / 2, mRectPlanTouch.height / 2), mTextureWarning);
				
				}
			}

				// Restored before the red collision overlay, so that overlay is drawn unrotated.
				GUI.matrix = svMat;
		
			
			if (isCollide) {
			
				GUI.DrawTexture (new Rect (mRectPlanTouch.x - ScaleX (5), mRectPlanTouch.y - ScaleY (5), 
					mRectPlanTouch.width + ScaleX (10), mRectPlanTouch.height + ScaleY (10)), mTextureRed);
			
			}
		
		}

		// During a drag, the animated signal is drawn at this type's signal position, turned to
		// point from the runway middle toward its start; the angle is also published in
		// CheckAngle.
		if (isPlaneTouch) {
		
			float angle = Mathf.Atan2 (GameModel.mVectorStartRunwayPos [type].y -  GameModel.mVectorMiddleRunwayPos [type].y,
				              GameModel.mVectorStartRunwayPos [type].x - GameModel.mVectorMiddleRunwayPos [type].x) * 180 / Mathf.PI;
		
		
		
			CheckAngle = angle;
			
			GUIUtility.RotateAroundPivot (angle, GameModel.mVectorSignalPos [type]);

			GUI.DrawTexture (new Rect (GameModel.mVectorSignalPos [type].x, GameModel.mVectorSignalPos [type].y, 
				ScaleX (mTextureSignal [mSignalDrawCounter].width), ScaleY (mTextureSignal [mSignalDrawCounter].height)), mTextureSignal [mSignalDrawCounter]);
		
			
			GUI.matrix = svMat;
		}


	}

	/// <summary>
	/// Turns the segment into one-pixel steps along its longer axis, moving the other coordinate by
	/// the slope (at most 1 per step), and appends each point with the segment heading in radians.
	/// Source is a copy, so the caller's start is untouched. Example: (0,0) to (4,2) steps in x
	/// with slope 0.5, adding (0,0), (1,0.5), (2,1), (3,1.5), (4,2).
	/// </summary>
	void addPointBetweenGap (Vector2 Source, Vector2 Dest)
	{
		float differenceX = (Dest.x) - (Source.x);
		float differenceY = (Dest.y) - (Source.y);
	
		//add all the points whose dot we are going to put..
	
		double slope;
		double angle2 = Mathf.Atan2 (Dest.y - Source.y, Dest.x - Source.x);
		check = (float)angle2;




		if (Dest.x > Source.x && Dest.y < Source.y) {
		

			if (Mathf.Abs (differenceX) > Mathf.Abs (differenceY)) {
			
				slope = (Dest.y - Source.y) / (Dest.x - Source.x);

			
				for (double x = Source.x; x <= Dest.x; x += 1) {
				
					mListPoint.Add (new Vector2 (Source.x, Source.y));
				
					mListAngle.Add (angle2);
				
					Source.x += 1;
					Source.y +=(float)slope;
				}
			} else {
			
				slope = (Dest.x - Source.x) / (Dest.y - Source.y);
			
				for (double y = Source.y; y >= Dest.y; y -= 1) {
				
					mListPoint.Add (new Vector2 (Source.x, Source.y));
				
					mListAngle.Add (angle2);
				
					
					Source.y -= 1;
					Source.x -=(float)slope;
				}
			}
		} else if (Dest.x > Source.x && Dest.y > Source.y) {
		
			if (differenceX > differenceY) {
			
				slope = (Dest.y - Source.y) / (Dest.x - Source.x);
			
				for (double x = Source.x; x <= Dest.x; x += 1) {
				
					mListPoint.Add (new Vector2 (Source.x, Source.y));
				
					mListAngle.Add (angle2);
				
					
					Source.x += 1;
					Source.y += (float)slope;
				}
			} else {
			
				slope = (Dest.x - Source.x) / (Dest.y - Source.y);
			
				for (double y = Source.y; y <= Dest.y; y += 1) {
				
					mListPoint.Add (new Vector2 (Source.x, Source.y));
				
					mListAngle.Add (angle2);
				
					
					Source.y += 1;
					Source.x += (float)slope;
				}
			}
		} else if (Dest.x < Source.x && Dest.y > Source.y) {
		
			if (Mathf.Abs (differenceX) < Mathf.Abs (differenceY)) {
			
				slope = (Dest.x - Source.x) / (Dest.y - Source.y);
			
				for (double y = Source.y; y <= Dest.y; y += 1) {
				
					mListPoint.Add (new Vector2 (Source.x, Source.y));
				
					mListAngle.Add (angle2);
				
					
					Source.y += 1;
					Source.x += (float)slope;
				}
			} else {
			
			
				slope = (Dest.y - Source.y) / (Dest.x - Source.x);
			
				for (double x = Source.x; x >= Dest.x; x -= 1) {
				
					mListPoint.Add (new Vector2 (Source.x, Source.y));
				
					mListAngle.Add (angle2);
				
					
					Source.x -= 1;
					Source.y -= (float)slope;
				}
			}
		
		} else if (Dest.x < Source.x && Dest.y < Source.y) {
		
			// Both differences are negative here, so differenceX > differenceY means |dx| < |dy|
			// and the loop steps in y.
			if (differenceX > differenceY) {
			
				slope = (Dest.x - Source.x) / (Dest.y - Source.y);
			
				for (double y = Source.y; y >= Dest.y; y -= 1) {
				
					mListPoint.Add (new Vector2 (Source.x, Source.y));
				
					mListAngle.Add (angle2);
				
					
					Source.y -= 1;
					Source.x -= (float)slope;
				}
			} else {
			
				slope = (Dest.y - Source.y) / (Dest.x - Source.x);
			
				for (double x = Source.x; x >= Dest.x; x -= 1) {
				
					mListPoint.Add (new Vector2 (Source.x, Source.y));
				
					mListAngle.Add (angle2);
				   
					Source.x -= 1;
					Source.y -= (float)slope;
				}
			}
		} else if (Dest.x < Source.x) {
		
			// Only axis-aligned moves reach here: y is unchanged and x steps left one pixel at a
			// time.
			for (double x = Source.x; x >= Dest.x; x -= 1) {
			
				mListPoint.Add (new Vector2 (Source.x, Source.y));
			
				mListAngle.Add (angle2);
			
				Source.x -= 1;
			
			}
		} else if (Dest.x > Source.x) {
		
			for (double x = Source.x; x <= Dest.x; x += 1) {
			
				mListPoint.Add (new Vector2 (Source.x, Source.y));
			
				mListAngle.Add (angle2);
			
				Source.x += 1;
			
			}
		} else if (Dest.y < Source.y) {
		
			for (double y = Source.y; y >= Dest.y; y -= 1) {
			
				mListPoint.Add (new Vector2 (Source.x, Source.y));
			
				mListAngle.Add (angle2);
			
				Source.y -= 1;
			
			}
		} else if (Dest.y > Source.y) {
		
			for (double y = Source.y; y <= Dest.y; y += 1) {
			
				mListPoint.Add (new Vector2 (Source.x, Source.y));
			
				mListAngle.Add (angle2);
			
				Source.y += 1;
			
			}
		} else {
		
			// Source equals Dest: one point is still added, so the queues always grow.
			mListPoint.Add (new Vector2 (Source.x, Source.y));
		
			mListAngle.Add (angle2);
		
		}
	
	}

	/// <summary>
	/// Moves the head one unit toward dest1, or a scaled 2 in speed mode, and sets its heading.
	/// getAngle points from dest1 to source, so subtracting its cosine and sine moves toward dest1,
	/// and adding PI turns the stored angle to face dest1. Example: source (10,0), dest (0,0) gives
	/// angle 0, new x 9, stored PI.
	/// </summary>
	public void MoveSourceToDestination (Vector2 source, Vector2 dest1)
	{
	
		mListAngle[0] = getAngle (source.x, source.y, dest1.x, dest1.y);


    	float angleInDegrees = (float)(mListAngle [0] * Rad2Deg1);

		double cosAngle, sinAngle;
		
		if (!GamePlay.isSpeed) {
		
			cosAngle = Mathf.Cos (Mathf.Deg2Rad * angleInDegrees);
		
			sinAngle = Mathf.Sin (Mathf.Deg2Rad * angleInDegrees);
		
		} else {
		
			cosAngle = (ScaleX (2) * Mathf.Cos (Mathf.Deg2Rad * angleInDegrees));
		
			sinAngle = (ScaleY (2) * Mathf.Sin (Mathf.Deg2Rad * angleInDegrees));
		
		}
	
		mListAngle [0] += Mathf.PI;

		mListPoint [0] = new Vector2 ((float)(mListPoint [0].x - cosAngle), (float)(mListPoint [0].y - sinAngle));
	
	}

	private double getAngle (double aSourceX, double aSourceY, double aDestiX, double aDestiY)
	{
		return Mathf.Atan2 ((float)(aSourceY - aDestiY), (float)(aSourceX - aDestiX));
	}

	public float convertDegreeTORadian (float degrees)
	{
	
		return degrees * (3.14f / 180);
	
	}

	double calAngle (Vector2 Source, Vector2 Dest)
	{
	
		return Mathf.Atan2 ((Dest.y) - (Source.y), (Dest.x) - (Source.x));
	}

	/// <summary>
	/// Scales a length from the 800-wide design to the screen: x + x*(W-800)/800, which is x*W/800;
	/// at W=1280, 100 becomes 160.
	/// </summary>
	float ScaleX (float x)
	{
		float scalex = ((Screen.width - 800f) / 800f) * 100;
		float temp = x * scalex / 100f;
		return x + temp;
	
	}

	/// <summary>
	/// Same against a 480-high design, giving y*H/480; at H=720, 10 becomes 15.
	/// </summary>
	float ScaleY (float y)
	{
	
		float scaley = ((Screen.height - 480f) / 480f) * 100f;
		float tempy = y * scaley / 100f;
		return y + tempy;
	
	}
}

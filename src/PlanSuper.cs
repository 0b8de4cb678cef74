/*
 * Base for aircraft: it holds shared touch and collision rects plus state flags, and declares the
 * input, update and draw steps that subclasses supply.
 */
using UnityEngine;

public abstract class PlanSuper
{
	public Rect mRectPlaneCollide; 
	public Rect mRectPlanTouch;
	
	public bool isCollide;
	public bool isPlaneOnRunway;
	public bool isPlanStateRemoval;
	
	
	public Color[] data;
	
	public Color[] TextureColorData
	{
		get{return data;}

	}
	public abstract void HandlePlane();
	public abstract void UpdatePlane();
	public abstract void Update();
	
	void Start()
	{
		 
	}
	
	public virtual void OnGUI()
	{
		
	
	}
	
	
}

/*
 * Lets the player pan the campaign canvas by dragging with the mouse or, on iPhone, with the first
 * touch. Start shifts the canvas once by the local position of the furthest reached mission's
 * button, and Update moves it each frame by the pointer delta, refusing a move on any axis that
 * would leave the allowed boundaries. Offsets and boundaries are authored for a 2048 by 1536
 * screen and scaled to the real screen size. currentDrag holds the previous pointer position
 * between frames, with zero meaning no drag.
 */
using System;
using UnityEngine;

[Serializable]
public class touchMoveCanvas : MonoBehaviour
{
    public	GameObject			Canvas_CampaignUSF;
	public  GameObject			MGR_CampaignUSF;
	public  GameObject			MGR_Game;
	
	public  Touch				touch;
		  	  
	public  Rect  				playerPositionRect;
	public  Vector2				currentDrag;
	public 	Vector2				screenMousePosition;
	/// <summary>
	/// Set per frame when the pending move would push the canvas past the horizontal (or, for
	/// yOffscreen, vertical) boundary; that axis is then left unmoved.
	/// </summary>
	public	bool				xOffscreen;
	public	bool				yOffscreen;
	
	public 	RectTransform		cR;
	
	/// <summary>
	/// Bounds on the canvas position for a 2048 by 1536 screen; at 1024 pixels wide the x range
	/// becomes -1250 to 1250.
	/// </summary>
	private float				xBoundaryMin = -2500f;
	private float				yBoundaryMin = -750f;
	private float				xBoundaryMax = 2500f;
	private float				yBoundaryMax = 2000f;

    public void Start()
    {
		MGR_CampaignUSF 						= GameObject.Find("MGR_CampaignUSF");
		MGR_Game 								= GameObject.Find("MGR_Game_Test");
		
		float	xDefault						= 2048f;
		float	yDefault						= 1536f;
		
		//center on the next mission in the queue
		if ((MGR_Game.GetComponent(typeof(MGR_GameS)) as MGR_GameS).lastMissionReachedUSF > 3)
		{
			float offsetX;
			float offsetY;
			
			if ((MGR_Game.GetComponent(typeof(MGR_GameS)) as MGR_GameS).lastMissionReachedUSF <= 50)
			{
				offsetX = (MGR_CampaignUSF.GetComponent(typeof(MGR_CampaignS)) as MGR_CampaignS).Button_MissionUSF[(MGR_Game.GetComponent(typeof(MGR_GameS)) as MGR_GameS).lastMissionReachedUSF].transform.localPosition.x;
				offsetY = (MGR_CampaignUSF.GetComponent(typeof(MGR_CampaignS)) as MGR_CampaignS).Button_MissionUSF[(MGR_Game.GetComponent(typeof(MGR_GameS)) as MGR_GameS).lastMissionReachedUSF].transform.localPosition.y;
			}
			else
			{
				offsetX = (MGR_CampaignUSF.GetComponent(typeof(MGR_CampaignS)) as MGR_CampaignS).Button_MissionUSF[50].transform.localPosition.x;
				offsetY = (MGR_CampaignUSF.GetComponent(typeof(MGR_CampaignS)) as MGR_CampaignS).Button_MissionUSF[50].transform.localPosition.y;
			}
			
			cR = Canvas_CampaignUSF.GetComponent(typeof(RectTransform)) as RectTransform;
			
			// Local offsets are scaled to the screen: on a 1024-wide screen the scale is 0.5, so a
			// button at x 400 moves the canvas 200 to the left.
			float	newX							= cR.position.x - (offsetX * (Screen.width/xDefault));
			
			Vector3 positionX = cR.position;
			positionX.x = newX;
			cR.position = positionX;
			
			float	newY 							= cR.position.y - (offsetY * (Screen.height/yDefault));
			
			Vector3 positionY = cR.position;
			positionY.y = newY;
			cR.position = positionY;
		}
    }

    public void Update()
    {
		cR = (Canvas_CampaignUSF.GetComponent(typeof(RectTransform)) as RectTransform);
			
		playerPositionRect 						= new Rect(0	,0 , cR.sizeDelta.x, cR.sizeDelta.y);
		xOffscreen								= false;
		yOffscreen								= false;
		
		//set up 2048 x 1536 default dynamic scaling on boundaries
		float	xDefault						= 2048f;
		float	yDefault						= 1536f;
		
		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			// The y flip puts the pointer in top-left-origin coordinates, which is why vertical
			// moves below subtract the delta.
			screenMousePosition 				= new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			
			// A drag already in progress keeps going even after the pointer leaves the rect,
			// because currentDrag is then non-zero.
			if (currentDrag.sqrMagnitude != 0 || playerPositionRect.Contains(screenMousePosition))
			{
				if (Input.GetMouseButtonDown(0))
				{
					currentDrag = screenMousePosition;
				}
				else if (Input.GetMouseButton(0))
				{
					// Each axis is checked on its own, so a blocked horizontal move still lets the
					// canvas slide vertically.
					if (cR.position.x + (screenMousePosition.x - currentDrag.x) >= xBoundaryMin*(Screen.width/xDefault)){}else{xOffscreen = true;}
					if (cR.position.x + (screenMousePosition.x - currentDrag.x) <= xBoundaryMax*(Screen.width/xDefault)){}else{xOffscreen = true;}
					
					if (cR.position.y - (screenMousePosition.y - currentDrag.y) >= yBoundaryMin*(Screen.height/yDefault)){}else{yOffscreen = true;}
					if (cR.position.y - (screenMousePosition.y - currentDrag.y) <= yBoundaryMax*(Screen.height/yDefault)){}else{yOffscreen = true;}
					
					if (xOffscreen == false)
					{
						float newX = cR.position.x + (screenMousePosition.x - currentDrag.x);
						Vector3 positionX = cR.position;
						positionX.x = newX;
						cR.position = positionX;
					}
					
					if (yOffscreen == false)
					{
						float newY = cR.position.y - (screenMousePosition.y - currentDrag.y);
						Vector3 positionY = cR.position;
						positionY.y = newY;
						cR.position = positionY;
					}
					
					currentDrag = screenMousePosition;
				}
				else
				{
					// Zero ends the drag, so the rect test applies again on the next press.
					currentDrag.x = 0;
					currentDrag.y = 0;
				}
			}
		}
		else
		{
			Touch currentTouch = default(Touch);
			
			// With no touch, screenMousePosition keeps its last value and currentTouch stays
			// default, so no branch below starts or ends a drag this frame.
			if (Input.touchCount > 0)
			{
				currentTouch 					= Input.GetTouch(0);
				screenMousePosition 			= new Vector2(currentTouch.position.x, Screen.height - currentTouch.position.y);
			}
			
			if (currentDrag.sqrMagnitude != 0 || playerPositionRect.Contains(screenMousePosition))
			{
				if (Input.touchCount > 0 && currentTouch.phase == TouchPhase.Began)
				{
					currentDrag = screenMousePosition;
				}
				else if (currentTouch.phase == TouchPhase.Moved)
				{
				
					// Same boundary test as the mouse branch, run on Moved phases only, so a
					// stationary finger moves nothing.
					if (cR.position.x + (screenMousePosition.x - currentDrag.x) >= xBoundaryMin*(Screen.width/xDefault)){}else{xOffscreen = true;}
					if (cR.position.x + (screenMousePosition.x - currentDrag.x) <= xBoundaryMax*(Screen.width/xDefault)){}else{xOffscreen = true;}
					
					if (cR.position.y - (screenMousePosition.y - currentDrag.y) >= yBoundaryMin*(Screen.height/yDefault)){}else{yOffscreen = true;}
					if (cR.position.y - (screenMousePosition.y - currentDrag.y) <= yBoundaryMax*(Screen.height/yDefault)){}else{yOffscreen = true;}
					
					if (xOffscreen == false)
					{
						float newX = cR.position.x + (screenMousePosition.x - currentDrag.x);
						Vector3 positionX = cR.position;
						positionX.x = newX;
						cR.position = positionX;
					}
					
					if (yOffscreen == false)
					{
						float newY = cR.position.y - (screenMousePosition.y - currentDrag.y);
						Vector3 positionY = cR.position;
						positionY.y = newY;
						cR.position = positionY;
					}
					
					currentDrag = screenMousePosition;
				}
				else if (currentTouch.phase == TouchPhase.Ended || currentTouch.phase == TouchPhase.Canceled)
				{
					currentDrag.x = 0;
					currentDrag.y = 0;
				}
			}
		}
    }
}

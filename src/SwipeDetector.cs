/*
 * Turns a single touch or mouse press that starts on an object tagged frog into a tap, a
 * horizontal swipe or an up swipe. Each gesture is forwarded to the grid or frog manager reached
 * through the sibling MainClass. Three entry points share one press state (currFrog, startPos,
 * startTime, couldBeSwipe): swipeUpdate reads touches and mouseSwipeUpdate the left mouse button.
 * helpSwipeUpdate is a tutorial variant gated by the static flags isTapEvent, isSwipeEvent and
 * isKFrogMove. None is called from this class, so whichever script drives input runs one per
 * frame. A quick release that moved less than minSwipeDist is a tap, more is a swipe, and the
 * larger axis picks its direction.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour 
{
    /// <summary>
    /// Sibling MainClass giving access to gManagerRef, frogManagerRef and fliesManagerRef.
    /// </summary>
    private MainClass mClassRef;
    /// <summary>
    /// Its camera builds the ray from the press position.
    /// </summary>
    public GameObject camObj;
    /// <summary>
    /// Set to 70 in Awake but not read by this class.
    /// </summary>
    public float comfortZone; 
    /// <summary>
    /// Pixels on the larger axis: a release closer than this is a tap, farther is a swipe, and
    /// exactly this distance is ignored.
    /// </summary>
    public float minSwipeDist;
    /// <summary>
    /// Seconds; a release this long or longer after the press is ignored whatever the distance.
    /// </summary>
    public float maxSwipeTime;
    /// <summary>
    /// Tutorial gates read by helpSwipeUpdate: isTapEvent allows taps, isSwipeEvent allows up
    /// swipes to catch flies, and isKFrogMove allows one king-frog move; Awake resets all three.
    /// </summary>
    public static bool isTapEvent;
    public static bool isSwipeEvent;
    public static bool isKFrogMove;

    private float startTime;
    private Vector2 startPos;
    /// <summary>
    /// Set only when a press hits a frog and cleared on its release, so a release without a frog
    /// press does nothing.
    /// </summary>
    private bool couldBeSwipe;

    /// <summary>
    /// Reset to 0 on a touch press on a frog; not otherwise used here.
    /// </summary>
    public float lastSwipeTime; 
    /// <summary>
    /// Whatever the last press ray hit, not necessarily a frog; release handling relies on
    /// couldBeSwipe to skip non-frog hits.
    /// </summary>
    private GameObject currFrog;
    
    void Awake( )
    {
       isTapEvent = false;
       isSwipeEvent = false;
       isKFrogMove = false;

       mClassRef = GetComponent<MainClass>();
       // Awake overwrites any inspector values with 70, 20 pixels and 0.5 seconds.
       comfortZone = 70.0f;
       minSwipeDist = 20.0f;
       maxSwipeTime = 0.5f;
    }

    public void swipeUpdate()
    {
        if(UnityEngine.Input.touchCount>0)
        {
        // Only the first touch is tracked; other fingers are ignored.
        Touch touch = Input.touches[0];
    
        switch (touch.phase)
        {
            case TouchPhase.Began:
				// Only a press whose ray hits a collider tagged frog starts a gesture.
				Ray _ray = camObj.camera.ScreenPointToRay(touch.position);
				RaycastHit _hit;
				if(Physics.Raycast(_ray, out _hit))
				{
                    currFrog = _hit.collider.gameObject;
                    if(currFrog.tag == "frog" )
                    {
                        lastSwipeTime = 0;
                        couldBeSwipe = true;
                        startPos = touch.position;
                        startTime = Time.time;
                    }
                }

                break;

            case TouchPhase.Moved:
                break;

            case TouchPhase.Ended:
                if (couldBeSwipe && currFrog != null)
                {
                        float swipeTime = Time.time - startTime;
                        float swipeDistX = (touch.position.x - startPos.x);
                        float swipeDistY = (touch.position.y - startPos.y);

                        float swipeDistHotizontalAbs = Mathf.Abs(swipeDistX);
                        float swipeDistVerticalAbs = Mathf.Abs(swipeDistY);
                        // Example: a release after 0.2 s, 12 px right and 5 px up has a larger
                        // axis of 12 < 20, so it is a tap; 60 px right and 10 px up gives a right
                        // swipe.
                        if ((swipeTime < maxSwipeTime) && (Mathf.Max(swipeDistHotizontalAbs, swipeDistVerticalAbs) < minSwipeDist))
                        {
                            //Do tap action.
		                        mClassRef.gManagerRef.changeFrogOnTap(currFrog);
                        }
                        else if ((swipeTime < maxSwipeTime) && (Mathf.Max(swipeDistHotizontalAbs, swipeDistVerticalAbs) > minSwipeDist))
                        {
                            // It's a swipe.                            
                            if (swipeDistHotizontalAbs > swipeDistVerticalAbs)
                            {
                                // Horizontal swipes only move a frog whose parent is KingFrog, by
                                // one slot, passing +1 for right and -1 for left to swapFrog.
                                if(swipeDistX > 0 ) //Right swipe.
                                {
                                    if( currFrog.transform.parent.name == "KingFrog" )
                                    {
			                            mClassRef.gManagerRef.swapFrog( currFrog, 1 );
                                    }
                                }
                                else  // Left swipe.
                                {
                                    if( currFrog.transform.parent.name == "KingFrog" )
                                    {
			                            mClassRef.gManagerRef.swapFrog( currFrog, -1 );
                                    }
                                }
                            }
                            else
                            {
                                // Only upward vertical swipes act; a downward swipe is ignored.
                                if (swipeDistY > 0)  // Up swipe.
                                {
                                    mClassRef.frogManagerRef.catchFlies( currFrog );
                                }
                            }
                        }
                    // Ends the gesture, so a later release without a new frog press does nothing.
                    couldBeSwipe = false;
                }
            break;
        }
     }
   }
    
    /// <summary>
    /// Left-mouse version of swipeUpdate with the same thresholds; here king-frog swaps also need
    /// more than one entry in FrogList.
    /// </summary>
    public void mouseSwipeUpdate()
    {
        if (Input.GetMouseButtonDown(0)) 
        {
                Ray _ray = camObj.camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit _hit;
                if(Physics.Raycast(_ray, out _hit))
                {
                    currFrog = _hit.collider.gameObject;
                    if(currFrog.tag == "frog" )
                    {
                        couldBeSwipe = true;
                        // Mouse position is a Vector3; only x and y are kept, matching the touch
                        // coordinates.
                        startPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                        startTime = Time.time;
                    }
                }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (couldBeSwipe && currFrog != null)
            {
                    float swipeTime = Time.time - startTime;
                    float swipeDistX = (Input.mousePosition.x - startPos.x);
                    float swipeDistY = (Input.mousePosition.y - startPos.y);

                    float swipeDistHotizontalAbs = Mathf.Abs(swipeDistX);
                    float swipeDistVerticalAbs = Mathf.Abs(swipeDistY);
                    if ((swipeTime < maxSwipeTime) && (Mathf.Max(swipeDistHotizontalAbs, swipeDistVerticalAbs) < minSwipeDist))
                    {
                        //Do tap action.
                         mClassRef.gManagerRef.changeFrogOnTap(currFrog);
                    }
                    else if ((swipeTime < maxSwipeTime) && (Mathf.Max(swipeDistHotizontalAbs, swipeDistVerticalAbs) > minSwipeDist))
                    {
                        // It's a swipe.                       
                        if (swipeDistHotizontalAbs > swipeDistVerticalAbs)
                        {
                            if(swipeDistX > 0 ) //Right swipe.
                            {
                                // Swapping needs at least two frogs in FrogList.
                                if( currFrog.transform.parent.name == "KingFrog" && mClassRef.gManagerRef.FrogList.Count > 1 )
                                {
                                    mClassRef.gManagerRef.swapFrog( currFrog, 1 );
                                }
                            }
                            else  // Left swipe.
                            {
                                if( currFrog.transform.parent.name == "KingFrog" && mClassRef.gManagerRef.FrogList.Count > 1 )
                                {
                                    mClassRef.gManagerRef.swapFrog( currFrog, -1 );
                                }
                            }
                        }
                        else
                        {
                            if (swipeDistY > 0)  // Up swipe.
                            {
                                mClassRef.frogManagerRef.catchFlies( currFrog );
                            }
                        }
                    }
                couldBeSwipe = false;
            }
        }
    }
    
    //Swipe function for Tutorial.

    public void helpSwipeUpdate()
    {
        // Tutorial version of mouseSwipeUpdate: each gesture acts only when the matching static
        // flag or GridManager state allows it.
        if (Input.GetMouseButtonDown(0)) 
        {  
            // Any press first closes the finished progress-bar tutorial, even one that misses
            // every frog.
            if(mClassRef.fliesManagerRef.isPBarTutsFinish)
            {
                mClassRef.fliesManagerRef.finishedPBarTuts();
            }
            Ray _ray = camObj.camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit _hit;
            if(Physics.Raycast(_ray, out _hit))
            {
                currFrog = _hit.collider.gameObject;
                if(currFrog.tag == "frog" )
                {
                    couldBeSwipe = true;
                    startPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    startTime = Time.time;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (couldBeSwipe && currFrog != null)
            {
                float swipeTime = Time.time - startTime;
                float swipeDistX = (Input.mousePosition.x - startPos.x);
                float swipeDistY = (Input.mousePosition.y - startPos.y);
                
                float swipeDistHotizontalAbs = Mathf.Abs(swipeDistX);
                float swipeDistVerticalAbs = Mathf.Abs(swipeDistY);
                if ((swipeTime < maxSwipeTime) && (Mathf.Max(swipeDistHotizontalAbs, swipeDistVerticalAbs) < minSwipeDist))
                {
                    //Do tap action.
                    if(isTapEvent)
                    {
                        // Marks the tap tutorial step for FlyMovements before performing the tap.
                        FlyMovements.isTapTutorial = true;
                        mClassRef.gManagerRef.changeFrogOnTap(currFrog);
                    }
                }
                else if ((swipeTime < maxSwipeTime) && (Mathf.Max(swipeDistHotizontalAbs, swipeDistVerticalAbs) > minSwipeDist))
                {
                    // It's a swipe.                       
                    if (swipeDistHotizontalAbs > swipeDistVerticalAbs)
                    {
                        // A king-frog move counts only while isKFrogMove is set and only in the
                        // direction GridManager.hMoveDir asks for (1 right, -1 left); a correct
                        // move clears the flag and deletes the move hint.
                        if( currFrog.transform.parent.name == "KingFrog" && isKFrogMove )
                        {
                            if(swipeDistX > 0 ) //Right swipe.
                            {
                                if(GetComponent<GridManager>().hMoveDir == 1)
                                {
                                    mClassRef.gManagerRef.swapFrog( currFrog, 1 );
                                    isKFrogMove = false;
                                    GetComponent<GridManager>().deletKFMovHelp();
                                }
                            }
                            else  // Left swipe.
                            {
                                if(GetComponent<GridManager>().hMoveDir == -1)
                                {
                                    mClassRef.gManagerRef.swapFrog( currFrog, -1 );
                                    isKFrogMove = false;
                                    GetComponent<GridManager>().deletKFMovHelp();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (swipeDistY > 0)  // Up swipe.
                        {
                            // Up swipes catch flies while the swipe tutorial is active. Otherwise,
                            // once the king-frog tutorial is finished, only the king frog catches
                            // flies, and its help screen is shown first.
                            if(isSwipeEvent)
                            {
                                FlyMovements.isSwipeTutorial = true;
                                mClassRef.frogManagerRef.catchFlies( currFrog );
                            }
                            else if(mClassRef.gManagerRef.isKFTutsFinish)
                            {
                                if(currFrog.transform.parent.name == "KingFrog")
                                {
                                    mClassRef.gManagerRef.kFrogHelpScreen();
                                    mClassRef.frogManagerRef.catchFlies( currFrog );
                                }
                            }
                        }
                    }
                }
                // Ends the gesture whether or not a tutorial step accepted it.
                couldBeSwipe = false;
            }
        }
    }
}

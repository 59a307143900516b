/*
 * Turns mouse-button drags into four-way swipe commands for the Player object's ControllerScript.
 * Input is ignored until StartGame runs, two seconds after Start or three after
 * NewPlayGideControll. After that, each OnGUI event runs HandleControls, where iTouchStateFlag (0
 * idle, 1 dragging) tracks a Swipe recorded on press and handed to AnalyzeSwipe until a direction
 * is found or the button is released.
 */
using UnityEngine;

[System.Serializable]
public class SwipeControls : MonoBehaviour {
    public ControllerScript cs;
  
    public Swipe 		currentSwipe;
	private bool startCount;
	// swipe direction list
	public SwipeDirection	swipeDir;

	// Finger postion
	private Touch 			touch;
	private bool 			isTouch;
	public bool isPaused = true;
	//触摸状态
	int iTouchStateFlag;
	void  Start () {
		cs = GameObject.Find("Player").GetComponent(typeof(ControllerScript)) as ControllerScript;
		Invoke("StartGame",2);
	}
	
	public void StartGame()
	{
		startCount = true;
	}
	
	public void NewPlayGideControll()
	{
		if(IsInvoking("StartGame"))
		CancelInvoke("StartGame");
		// Restarts the delay, keeping input off for three seconds from this call.
		Invoke("StartGame",3);
	}
	
    public void  OnGUI () {
		if(startCount){
        	this.HandleControls ();
		}
    }

	//Handle controls inputs
	public virtual void HandleControls () {
		
		if(iTouchStateFlag == 0 && Input.GetMouseButtonDown(0)){
			currentSwipe = new Swipe();
			currentSwipe.start.x = Input.mousePosition.x;
			currentSwipe.start.y = Input.mousePosition.y;
			currentSwipe.startTime = Time.time;
			iTouchStateFlag = 1;
		}else{
			// While dragging, the end point is the current pointer position, so a swipe can fire
			// before release; isPaused blocks this evaluation.
			if(!isPaused&&(iTouchStateFlag.Equals(1)||Input.GetMouseButtonUp(0))){
				
			if(currentSwipe!=null)
			{
				currentSwipe.endTime = Time.time;
				currentSwipe.end.x = Input.mousePosition.x;
				currentSwipe.end.y = Input.mousePosition.y;
				swipeDir = AnalyzeSwipe (currentSwipe);
				
				if(swipeDir!=SwipeDirection.Null)
				{
					cs.SwipControl(swipeDir);
					currentSwipe = null;
					iTouchStateFlag = 0;
				}
			}
			
			}
			// A release or an idle event ends the gesture and clears isPaused, so a pause only
			// cancels the drag already under way.
			if((Input.GetMouseButtonUp(0))||iTouchStateFlag.Equals(0))
			{
			 currentSwipe = null;
			 iTouchStateFlag = 0;
			 isPaused = false;
			}
		}
	}

	public string ss;
	/// <summary>
	/// Records why a swipe was rejected or which direction won.
	/// </summary>
	public string ss1 = string.Empty;
	//Analyze swipe calculate new directions
	public virtual SwipeDirection AnalyzeSwipe (Swipe swipe) {
		// Make sure it was a legit swipe, not a tap
		if( (currentSwipe.endTime-currentSwipe.startTime) < swipe.timeMin){
			ss1 = " <timeMin";
			return SwipeDirection.Null;
		}
		
		// Giving both points the same z leaves only the x,y pixel distance for the distanceMin
		// test.
		Vector3 start      = new Vector3(swipe.start.x,swipe.start.y,2.0f);
		Vector3 end        = new Vector3(swipe.end.x,swipe.end.y,2.0f);
		
		if(Vector3.Distance(end,start) < swipe.distanceMin){
			ss1 = " <distanceMin";
			return SwipeDirection.Null;
		}
        
		
		Vector3 	swipeDirVector = (end - start);
		
		SwipeDirection 	swipeDirTemp = SwipeDirection.Null;
		//洗掉左右和上下的移动轨迹,操作简化为上下左右
		float directionValue;
		float directionValueTemp = 0;
		
		// swipe upwards
		if ((directionValue = Vector3.Dot (swipeDirVector, Vector3.up)) > directionValueTemp) {
			directionValueTemp 	= directionValue;
			swipeDirTemp 		= SwipeDirection.Jump;
		}
		
		// swipe down
		if ((directionValue = Vector3.Dot (swipeDirVector, -Vector3.up)) > directionValueTemp) {
			directionValueTemp 	= directionValue;
			swipeDirTemp 		= SwipeDirection.Duck;
		}

		// swipe left
		if ((directionValue = Vector3.Dot (swipeDirVector, -Vector3.right)) > directionValueTemp) {
			directionValueTemp 	= directionValue;
			swipeDirTemp 		= SwipeDirection.Left;
		}

		//swipe right
		if ((directionValue = Vector3.Dot (swipeDirVector, Vector3.right)) > directionValueTemp) {
			directionValueTemp 	= directionValue;
			swipeDirTemp 		= SwipeDirection.Right;
		}

		ss1 = swipeDirTemp.ToString();
		return swipeDirTemp;
	}
	
	/// <summary>
	/// Sets isPaused only until the next release or idle event.
	/// </summary>
	public void  IgnoreUseItemJs () {
		isPaused = true;
	}

    public void  IgnoreUseItemJs (bool paused) {
	    isPaused = paused;
    }
}

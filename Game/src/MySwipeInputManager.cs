using UnityEngine;

/// <summary>
/// Logs swipe direction from one touch's start and end points; nothing else is done with the
/// result.
/// </summary>
public class MySwipeInputManager : MonoBehaviour 
{
	private Vector2 fp;   //First touch position
	private Vector2 lp;   //Last touch position

	void Update ()
	{
		// fp and lp are shared by all touches, so simultaneous fingers overwrite each other.
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				fp = touch.position;
				lp = touch.position;
			}
			if (touch.phase == TouchPhase.Moved)
			{
				lp = touch.position;
			}
			if (touch.phase == TouchPhase.Ended)
			{
				// The larger axis decides the direction. A move of 80 pixels or less along it logs
				// nothing.
				if (Mathf.Abs( fp.x - lp.x) > (Mathf.Abs(fp.y - lp.y)))
				{
					if ((fp.x - lp.x) > 80f)
					{
						Debug.Log("My Left");
					}
					else if ((fp.x - lp.x) < -80f)
					{
						Debug.Log("My Right");
					}
				}
				else
				{
					if ((fp.y - lp.y) < -80f)
					{
						Debug.Log("My Up");
					}
					else if ((fp.y - lp.y) > 80f)
					{
						Debug.Log("My Down");
					}
				}
			}   
		}
	}
}

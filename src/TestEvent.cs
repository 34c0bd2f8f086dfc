/*
 * Test harness for ObserverEvent. Start subscribes one handler for each of two event types, and
 * OnGUI draws buttons that send those events with act IDs 1 and 2. Each handler only logs.
 */
using UnityEngine;

public class TestEvent : MonoBehaviour
{

	void Start ()
	{
		ObserverEvent.AddEventListener (SLG.eEventType.ChangeScene, OnChange);
		ObserverEvent.AddEventListener (SLG.eEventType.DIalogCommonFinish, OnChange1);
	}


	void Update ()
	{
	}

	void OnGUI ()
	{
		int x = 0;

		// Both buttons are 100 by 100 at the left edge, stacked at y 200 and 300.
		if (GUI.Button (new Rect (x, 200, 100, 100), "play normal")) {
			ObserverEvent.SendEvent (SLG.eEventType.ChangeScene, new ObserverEventArgs (1));
		}

		if (GUI.Button (new Rect (x, 300, 100, 100), "play normal1")) {
			ObserverEvent.SendEvent (SLG.eEventType.DIalogCommonFinish, new ObserverEventArgs (2));
		}
	}

	void OnChange (ObserverEventArgs args)
	{
		Debug.Log ("ChangeScene " + args.ActId);

		change ();
	}


	void OnChange1 (ObserverEventArgs args)
	{
		Debug.Log ("DIalogCommonFinish " + args.ActId);
		change1 ();

	}

	void change ()
	{
		Debug.Log ("ChangeScene11");
	}

	void change1 ()
	{
		Debug.Log ("DIalogCommonFinish111");
	}


}

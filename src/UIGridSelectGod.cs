/*
 * When the current NGUI toggle turns on, parses its object name as an integer into mCurrentState
 * and passes it to OnUpdateUI if one is set. A non-numeric name makes Convert.ToInt32 throw.
 */
using UI;
using UnityEngine;
using Client.Data;
using Common;
using DataMgr;
using SLG;

public class UIGridSelectGod : MonoBehaviour {

	public delegate void UpdateUiShowEvent(int id);
	public UpdateUiShowEvent OnUpdateUI;

	public int    mCurrentState = 1;

	public void IsActive()
	{
		if (UIToggle.current.value)
		{
			mCurrentState = System.Convert.ToInt32(UIToggle.current.transform.name);
			Debuger.Log("--->> " + UIToggle.current.transform.name);

			if (OnUpdateUI != null)
			{
				OnUpdateUI (mCurrentState);
			}
		}
	}
}

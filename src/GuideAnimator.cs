/*
 * Blinks mEyeGo by flipping its active state each time the current interval in mIntervalArr
 * passes, cycling through the first three entries. Because there are three intervals and two
 * states, each interval alternately ends a shown phase and a hidden phase.
 */
using UnityEngine;

public class GuideAnimator : MonoBehaviour {

    public GameObject mEyeGo;

    private float mStartTime;

    private int index;

    public float[] mIntervalArr;

    private bool mState;

    void Start()
    {
        mState = false;
        mStartTime = Time.time;
    }

    void Update()
    {
        if (Time.time - mStartTime > mIntervalArr[index])
        {
            ++index;
            if (index > 2)
            {
                index = 0;
            }
            mStartTime = Time.time;
            mEyeGo.SetActive(mState);
            mState = !mState;
        }
    }
	
}

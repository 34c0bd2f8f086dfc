/*
 * Plays tweens defined in table rows. SetTween reads idNum consecutive UtilsTweenData rows
 * starting at idStart and stores any start and end callbacks under keys from two counters that
 * only grow. It then starts one coroutine per row. Each coroutine waits StartTime, runs its start
 * callback, applies the start value and hands the end value to iTween. When the tween completes,
 * iTween sends EndDo to this singleton's object with the key, and EndDo runs and removes the end
 * callback. The dictionaries and counters persist across calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UtilsTweenManager : SingletonMonoBehaviour<UtilsTweenManager>
{

    /// <summary>
    /// Callbacks are removed once they have run. The keys are never reused, because both counters
    /// only increase.
    /// </summary>
    private Dictionary<int, System.Action> endCallBacks = new Dictionary<int, System.Action>();
    private Dictionary<int, System.Action> startCallBacks = new Dictionary<int, System.Action>();
    private int endBackIndex = 0;
    private int startBackIndex = 0;

    /// <summary>
    /// Both callback arrays need at least idNum entries, and a null entry means no callback for
    /// that row.
    /// </summary>
    public void SetTween(GameObject go, UtilsTweenIdType idStart, int idNum, System.Action[] startCallBackArr, System.Action[] endCallBackArr)
    {
        for (int i = 0; i < idNum; i++)
        {
            // Rows are consecutive ids. For example, idStart 100 with idNum 3 reads rows 100, 101
            // and 102.
            int index = (int)idStart + i;
            UtilsTweenData data = Singleton<Table<UtilsTweenData>>.me.GetById(index);
            System.Action startCallBack = startCallBackArr[i];
            System.Action endCallBack = endCallBackArr[i];
            bool isStart = (startCallBack != null);
            bool isEnd = (endCallBack != null);
            if (isStart) {
                // The counter is incremented before it is used, so the first key is 1. The current
                // counter value is passed on even when there is no callback, but it is only read
                // when isStart is true.
                startBackIndex += 1;
                startCallBacks.Add(startBackIndex, startCallBack);
            }
            if (isEnd) {
                endBackIndex += 1;
                endCallBacks.Add(endBackIndex, endCallBack);
            }
            UtilsTweenType type = (UtilsTweenType)data.Type;
            Vector3 startValue = GetValueVec(data.StartValue);
            Vector3 endValue = GetValueVec(data.EndValue);
            float startTime = data.StartTime;
            float time = data.ContinueTime;
            // Each row gets its own coroutine, so rows aimed at the same object run side by side.
            StartCoroutine(SetTweenShow(go, type, startValue, endValue, startTime, time, isStart, isEnd, startBackIndex, endBackIndex));
        }
    }

    /// <summary>
    /// Pads to three components and ignores any extras. For example, [2, 5] becomes (2, 5, 0).
    /// </summary>
    private Vector3 GetValueVec(float[] value)
    {
        float[] arr = new float[3];
        for (int i = 0; i < 3; i++)
        {
            if (value.Length > i)
            {
                arr[i] = value[i];
            }
            else
            {
                arr[i] = 0f;
            }
        }
        return new Vector3(arr[0], arr[1], arr[2]);
    }

    private IEnumerator SetTweenShow(GameObject go, UtilsTweenType tweenType, Vector3 startValue, Vector3 endValue, float startTime, float time, bool isStart, bool isEnd, int startIndex, int endIndex, iTween.EaseType easeType = iTween.EaseType.linear)
    {
        // A start time of zero or less skips the wait, so the tween starts in the same frame.
        if (startTime > 0) yield return new WaitForSeconds(startTime);
        if (isStart)
        {
            System.Action startCallBack;
            // Runs the start callback once and then removes it. A missing key only logs an error,
            // and the tween still starts.
            if (startCallBacks.TryGetValue(startIndex, out startCallBack))
            {
                if (startCallBack != null)
                {
                    startCallBack();
                    startCallBacks.Remove(startIndex);
                }
            }
            else
            {
                Debuger.LogError("Error! can't get startCallBack Action, index(" + startIndex + ")");
            }
        }
        Hashtable args = new Hashtable();
        args.Add("time", time);
        // "islocal" makes iTween work on local position and rotation, matching the start values
        // set below.
        args.Add("islocal", true);
        args.Add("easetype", easeType);
        if (isEnd)
        {
            // iTween calls EndDo by name on the manager's object and passes the key, which is why
            // a private EndDo is enough.
            args.Add("oncomplete", "EndDo");
            args.Add("oncompleteparams", endIndex);
            args.Add("oncompletetarget", SingletonMonoBehaviour<UtilsTweenManager>.me.gameObject);
        }
        switch (tweenType)
        {
            case UtilsTweenType.Pos:
                // The start value is applied at once, so the object jumps there before moving
                // toward endValue.
                go.transform.localPosition = startValue;
                args.Add("position", endValue);
                iTween.MoveTo(go, args);
                break;
            case UtilsTweenType.Scale:
                go.transform.localScale = startValue;
                args.Add("scale", endValue);
                iTween.ScaleTo(go, args);
                break;
            case UtilsTweenType.Rotate:
                // Rotation values are Euler angles in degrees, both for the start and as iTween's
                // target.
                go.transform.localRotation = Quaternion.Euler(startValue);
                args.Add("rotation", endValue);
                iTween.RotateTo(go, args);
                break;
        }

        yield break;
    }

    private void EndDo(int index)
    {
        System.Action endCallBack;
        // Runs the end callback once and removes it, and logs an error if the key is missing.
        if (endCallBacks.TryGetValue(index, out endCallBack))
        {
            if (endCallBack != null)
            {
                endCallBack();
                endCallBacks.Remove(index);
            }
        }
        else
        {
            Debuger.LogError("Error! can't get endCallBack Action, index(" + index + ")");
        }
    }
}

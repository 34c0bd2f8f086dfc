/*
 * Once start seconds have passed after Begin, plays the first clip; at start plus duration it
 * cross-fades to the second clip and destroys only this component, leaving the GameObject in
 * place.
 */
using UnityEngine;

public class ModelPlayAnimation : MonoBehaviour {
	private string aniBegin;
	private string aniEnd;
	private bool beginStart;
	private float startTime = 0;
	private float endTime = 0;
	private float timeCount = 0;
	private Animation pAni;
	// Use this for initialization
	void Start () {
		pAni=this.gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
	if(!this.beginStart)
	return;

	timeCount+=Time.deltaTime;
	// The null checks skip any clip name the Animation lacks.
	if(timeCount>startTime)
	{
		AnimationState aniState=pAni[aniBegin];
		if(aniState!=null)
		{
		pAni.Play(aniBegin);
		}
	}
	if(timeCount>endTime)
	{
		AnimationState aniState1=pAni[aniEnd];
		if(aniState1!=null)
		{
		pAni.CrossFade(aniEnd);
		}
		Destroy(this);
	}
	}

	public void Begin(string p1,string p2,float start,float duration)
	{
		this.aniBegin=p1;
		this.aniEnd=p2;
		this.beginStart=true;
		this.startTime=start;
		this.timeCount=0;
		this.endTime=startTime+duration;
	}
}

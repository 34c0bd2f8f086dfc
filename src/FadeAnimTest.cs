using UnityEngine;

public class FadeAnimTest : MonoBehaviour {

	//idle：待机 Run：移动 BeHit：被击中
	//Attack：攻击	Spell01、Spell02：释放技能 Win：胜利 Death：死亡 Debuff：被秒杀
	public string curanim;
	
	/// <summary>
	/// Each name must match a clip on the Animation component; one 100-pixel button is drawn per
	/// name.
	/// </summary>
	public string[] animNames = {"chuchang", "idle","run","behit", "debuff","win","attack","spell01", "spell02","death"};
	// Use this for initialization
	void Start () {
		curanim = "idle";
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI(){
		for(int i = 0; i < animNames.Length; i++){
			string val = animNames[i];
				if(GUI.Button(new Rect(i * 100, 0, 100, 100), val))
				{
					GetComponent<Animation>().CrossFade(val);
					curanim = val;
		}	
		}
	}
}

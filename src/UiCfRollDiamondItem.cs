/*
 * Rolls a single digit strip downward while isPlay is set. numOne shows the current digit and
 * numTwo the next, wrapping 9 to 0. When the strip has moved down by the gap between the two
 * sprites, it snaps back to its start position and both digits advance by one, so the motion reads
 * as a continuous roll. ResState jumps straight to a given digit.
 */
using UnityEngine;

public class UiCfRollDiamondItem : MonoBehaviour {
    public UISprite numOne;
    public UISprite numTwo;

    private string[] iconName = new string[]
    {
        "XiMeiFuLi/0",
        "XiMeiFuLi/1",
        "XiMeiFuLi/2",
        "XiMeiFuLi/3",
        "XiMeiFuLi/4",
        "XiMeiFuLi/5",
        "XiMeiFuLi/6",
        "XiMeiFuLi/7",
        "XiMeiFuLi/8",
        "XiMeiFuLi/9"
    };
    private float heigh;
    public int speed = 15;
    public bool isPlay;
    private int index;
    private Vector3 resPos;
	// Use this for initialization
	void Start () {
	    numOne.spriteName = iconName[index];
	    numTwo.spriteName = iconName[index + 1];
	    heigh = numTwo.transform.localPosition.y - numOne.transform.localPosition.y;
	    resPos = gameObject.transform.localPosition;
	}
    void Move()
    {
        gameObject.transform.localPosition -= new Vector3(0, speed, 0);
        CheckOutRange();
    }

    void CheckOutRange()
    {
        
        // The check uses the absolute y against -heigh. Example: with resPos.y at 0, heigh 60 and
        // speed 15, the fourth frame reaches -60 and the digit advances.
        if (gameObject.transform.localPosition.y <= -heigh) {
            gameObject.transform.localPosition = resPos;
            index ++;
            index = index == 10 ? 0 : index;
            numOne.spriteName = iconName[index];
            int nextIndex = index + 1;
            nextIndex = nextIndex == 10 ? 0 : nextIndex;
            numTwo.spriteName = iconName[nextIndex];
        }
    }

	// Update is called once per frame
	void Update () {
	    if (isPlay) {
	        Move();
	    }
	}

    /// <summary>
    /// num indexes iconName directly, so it must be 0–9; isPlay is left unchanged.
    /// </summary>
    public void ResState(int num)
    {
        gameObject.transform.localPosition = resPos;
        index = num;
        numOne.spriteName = iconName[index];
        int nextIndex = index + 1;
        nextIndex = nextIndex == 10 ? 0 : nextIndex;
        numTwo.spriteName = iconName[nextIndex];
    }
}

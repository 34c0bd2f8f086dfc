/*
 * Makes its UILabel count up from 0 toward 2000 in steps of 13, one step per frame, and then show
 * 2000.
 */
using UnityEngine;
using UI;

public class UiRollingNum : MonoBehaviour
{

    private int targetNumber = 2000;//滚动目标数;
    private int currentNumber = 0;//当前所在数;
    private bool isover = false;//是否滚动完成
    private bool isrollingOver = false;//roll动动画是否播放完
    private int addnumber = 13;
    private UILabel target;
    // Use this for initialization
    void Start()
    {
        target = this.gameObject.GetComponent<UILabel>();
        if (isrollingOver)
        {
        }


    }

    // Update is called once per frame
    void Update()
    {

        if (!isover)
        {
            if (currentNumber < targetNumber)
            {
                target.text = currentNumber.ToString();
                currentNumber += addnumber;
            }
            // With steps of 13, the label last shows 1963; on the next frame the counter reaches
            // 1989, and since 1989 + 13 >= 2000 the text is replaced by 2000 in that same frame,
            // so 2000 is what appears from then on.
            if (currentNumber + addnumber >= targetNumber)
            {
                target.text = targetNumber.ToString();

            }
        }





    }
}

/*
 * Drives the dialog text box: a name label, a body label revealed by a typewriter effect, a click
 * hint and the choice callback. Istalking turns true when Setlabel sets text and false when the
 * typewriter finishes or the box hides. The dialog panel reads it to decide whether a click
 * finishes typing or advances. Choice clicks are passed on as BackType values through myDelegate.
 */
using UnityEngine;
using UI;

namespace UI
{
    public class UiDialogTalk : UiCommon
    {
        /// <summary>
        /// Choice receiver; OnSelect1Click and OnSelect2Click call it without a null check, so a
        /// subscriber must be set before a choice is clicked.
        /// </summary>
        public MyDelegate myDelegate = null;
        public delegate void MyDelegate(BackType a);

        [HideInInspector]
        public bool Istalking = false;
        [HideInInspector]
        public bool Ishiding = false;
        private UILabel ub;
        [HideInInspector]
        public GameObject UIAnyLabel;
        [HideInInspector]
        public GameObject uilabel1;
        [HideInInspector]
        public GameObject uilabel2;

        Vector3[] mRandomPosition;

        GameObject nameDi;
        public override void Init()
        {
            base.Init();

            UIAnyLabel = PanelTools.FindChild(gameObject, "AnyClickLabel1");
            uilabel1 = PanelTools.Find(gameObject, "NameDi/Label1");
            uilabel2 = PanelTools.FindChild(gameObject, "Label2");
            nameDi = PanelTools.FindChild(gameObject, "NameDi");

            mRandomPosition = new Vector3[2];

            // Typewriter completion clears Istalking through TextShowFinish.
            EventDelegate.Add(uilabel2.GetComponent<TypewriterEffect>().onFinished, TextShowFinish);
        }

        public override void UpdateUi()
        {
        }


        public void TextShowFinish()
        {
            Istalking = false;
        }


        public void OnSelect1Click(GameObject go)
        {
            myDelegate(BackType.select1);
        }

        public void OnSelect2Click(GameObject go)
        {
            myDelegate(BackType.select2);
        }

        //隐藏文本框动画
        public void Hidetalk()
        {


            // Collapses the box horizontally from full width to zero over 0.5 s and hides it when
            // done; each call adds another TweenScale component.
            TweenScale ts = gameObject.AddComponent<TweenScale>();
            ts.from = new Vector3(1, 1, 1);
            ts.to = new Vector3(0, 1, 1);
            ts.onFinished.Add(new EventDelegate(destroy));
            ts.duration = 0.5f;
            Ishiding = true;

        }

        //销毁
        public void destroy()
        {
            Hide();
        }

        //TextAnimation
        public void StarupTextAnimation()
        {
            uilabel2.GetComponent<TypewriterEffect>().setStarup();
        }


        public void StopTextAnimation()
        {
            uilabel2.GetComponent<TypewriterEffect>().setStop();
        }

        public void immediatelyFinish()
        {
            uilabel2.GetComponent<TypewriterEffect>().Finish();

        }

        //设置Label
        public void Setlabel(string s)
        {
            // Marks the text as typing before the new text is assigned.
            Istalking = true;
            ub = uilabel2.GetComponent<UILabel>();
            ub.text = s;

        }

        public void SetTitlelabel(string s)
        {
            ub = uilabel1.GetComponent<UILabel>();
            ub.text = s;

        }

        //显示选项
        public void ShowSelect(string btn1Cotent, string btn2Content)
        {
            // Hides the click hint while a choice is pending; OnSelectBackHandle shows it again.
            HideBtn();
            UIAnyLabel.SetActive(false);

        }

        //隐藏按钮
        public void HideBtn()
        {


        }

        public override void Hide()
        {
            base.Hide();
            // Clears Istalking so that a hidden box never turns the next click into finishing
            // text.
            Istalking = false;
        }

        /// <summary>
        /// Mirrors the name plate: x -110.91 when isLeft, +110.91 otherwise, at the same height.
        /// </summary>
        public void UpdateNameDiPos(bool isLeft)
        {
            if (isLeft)
                nameDi.transform.localPosition = new Vector3(-110.91f, 133f, 0);
            else
                nameDi.transform.localPosition = new Vector3(110.91f, 133f, 0);
        }

    }


}

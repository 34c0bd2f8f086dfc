/*
 * Lets the player choose one of four redeem types and submit the entered number through
 * DataManager.getVipData().PayForMOLD. Each option handler stores its type string in current_Type,
 * sets the hint label, and turns on only its own selection frame. Only the fourth type shows the
 * second input field. onShow resets the panel to the first type and puts the default text back in
 * both inputs.
 */
using DataMgr;
using UnityEngine;

namespace UI
{
    public class UiDuiHuanPanel : PanelBase
    {
        /// <summary>
        /// Type string of the selected option; it is set only by the four option handlers, and
        /// InitShow selects the first one on every show.
        /// </summary>
        private string current_Type;
        const PanelID id = PanelID.DuiHuan;
        UILabel noLabel;
        UILabel noLabelPin;
        GameObject xuanzhongTrue;
        GameObject xuanzhongOneTwo;
        GameObject xuanzhongDta;
        GameObject xuanzhongMol;
        UILabel labelTip;
        GameObject objInput2;
        public override PanelID GetPanelID()
        {
            return PanelID.DuiHuan;
        }
        public override string GetResPath()
        {
            return "UiDuiHuan";
        }
        protected override void Initimp(System.Collections.Generic.List<UnityEngine.GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "QuXiaoButton");
            noLabel = PanelTools.Find<UILabel>(Root, "Input/Label");
            objInput2 = PanelTools.FindChild(Root, "Input2");
            noLabelPin = PanelTools.Find<UILabel>(Root, "Input2/Label");

            // Selection frames for the four options; each handler turns on exactly one of them.
            xuanzhongTrue = PanelTools.Find(Root, "DuiHuan1/XuanZhongKuang");
            xuanzhongOneTwo = PanelTools.Find(Root, "DuiHuan2/XuanZhongKuang");
            xuanzhongDta = PanelTools.Find(Root, "DuiHuan3/XuanZhongKuang");
            xuanzhongMol = PanelTools.Find(Root, "DuiHuan4/XuanZhongKuang");
            // Hint label whose text changes with the selected option.
            labelTip = PanelTools.FindChild<UILabel>(Root, "XuanZhong1");

            UIEventListener.Get(PanelTools.FindChild(Root, "DuiHuan1")).onClick = PayTruemoneyHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "DuiHuan2")).onClick = PayOnetwocallHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "DuiHuan3")).onClick = PayDtachappyHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "DuiHuan4")).onClick = PayModlPointsHandle;
            UIEventListener.Get(PanelTools.FindChild(Root, "QueDingButton")).onClick = PayConfirmHandle;
            SetVisible(false);
        }
        /// <summary>
        /// Also used by InitShow with a null argument, which is harmless because the handler
        /// ignores go.
        /// </summary>
        private void PayTruemoneyHandle(GameObject go)
        {
            current_Type = "truemoney";
            labelTip.text = Singleton<StringManager>.me.GetById(StringIndex.Name984);
            xuanzhongTrue.SetActive(true);
            xuanzhongOneTwo.SetActive(false);
            xuanzhongDta.SetActive(false);
            xuanzhongMol.SetActive(false);
            objInput2.SetActive(false);
        }
        private void PayOnetwocallHandle(GameObject go)
        {
            current_Type = "12call";
            labelTip.text = Singleton<StringManager>.me.GetById(StringIndex.Name985);
            xuanzhongTrue.SetActive(false);
            xuanzhongOneTwo.SetActive(true);
            xuanzhongDta.SetActive(false);
            xuanzhongMol.SetActive(false);
            objInput2.SetActive(false);
            
        }
        private void PayDtachappyHandle(GameObject go)
        {
            current_Type = "dtachappy";
            labelTip.text = Singleton<StringManager>.me.GetById(StringIndex.Name986);
            xuanzhongTrue.SetActive(false);
            xuanzhongOneTwo.SetActive(false);
            xuanzhongDta.SetActive(true);
            xuanzhongMol.SetActive(false);
            objInput2.SetActive(false);
        }
        private void PayModlPointsHandle(GameObject go)
        {
            current_Type = "molpoints";
            labelTip.text = Singleton<StringManager>.me.GetById(StringIndex.Name1074);
            xuanzhongTrue.SetActive(false);
            xuanzhongOneTwo.SetActive(false);
            xuanzhongDta.SetActive(false);
            xuanzhongMol.SetActive(true);
            // Only the fourth option shows Input2, because its confirm call also needs the second
            // input's text.
            objInput2.SetActive(true);
        }
        

        /// <summary>
        /// PayConfirmHandle builds the call from the selected type and the input label text.
        /// </summary>
        private void PayConfirmHandle(GameObject go)
        {
            // For the fourth type, the second input's text is passed as the second argument and
            // the first input's text as the third. Every other type passes the first input's text
            // with an empty third argument. Trim(' ') strips only spaces, not tabs or line breaks.
            if (current_Type.Equals("molpoints"))
            {
                DataManager.getVipData().PayForMOLD(current_Type, noLabelPin.text.Trim(' '), noLabel.text.Trim(' '));
            }
            else
            {
                DataManager.getVipData().PayForMOLD(current_Type, noLabel.text.Trim(' '), string.Empty);
            }
        }
        protected override void onShow()
        {
            base.onShow();
            InitShow();
        }
        void InitShow()
        {
            // Starts each show with the first option selected, so current_Type and the frames
            // match what is displayed.
            PayTruemoneyHandle(null);
            noLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name987);
            noLabelPin.text = Singleton<StringManager>.me.GetById(StringIndex.Name987);
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            // Only hides the panel; base.OnCloseBtnClick is not called.
            SetVisible(false);
        }
    }
}

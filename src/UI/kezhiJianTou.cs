using UnityEngine;

namespace UI
{
    /// <summary>
    /// One lane arrow of the pre-battle check screen (JianTou/Parent/F1..F3): child "k" shows the
    /// lane's advantage, child "bk" its disadvantage, as KeZhiControl draws them.
    /// </summary>
    public class kezhiJianTou
    {
        private GameObject obj;
        private GameObject objK;
        private GameObject objBk;

        public void Init(GameObject obj)
        {
            this.obj = obj;
            objK = PanelTools.Find(obj, "k");
            objBk = PanelTools.Find(obj, "bk");
        }

        public void UpdateShow(bool kz)
        {
            obj.SetActive(true);
            objK.SetActive(kz);
            objBk.SetActive(!kz);
        }

        public void reset()
        {
            obj.SetActive(false);
        }
    }
}

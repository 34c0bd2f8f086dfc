/*
 * Shows a screen marker for one island on a route map and keeps its labels and icons in step with
 * that island's data. Init loads the island data and subscribes UpdateItem to its change event,
 * and Hide removes that subscription. A caller passes a screen rect to UpdateTransform. That
 * method projects the island's 3D model to screen space, hides the marker outside the rect and
 * otherwise moves it to the matching point under the UI camera.
 */
using DataMgr;
using UnityEngine;
using Client.Data;
using Net.Data;

namespace UI
{
    public class IslandsItem : MonoBehaviour
    {
        public int IslandId;

        public UILabel islandName;

        public GameObject islandIcon;

        public UISprite icon;

        public UISprite m_frameHead;

        public UILabel islandTeamLevel;

        public GameObject islandModel;

        Vector3 pos;

        Vector3 pos2;

        UIGreatRoutePanel mGreatRoutePanel;

        public ClientIslandInfo islandInfo;

        bool isFirst = true;
        bool isFirstShow = true;

        bool b = true;

        bool isUpdateUI = true;

        public void Init(int id)
        {
            if (mGreatRoutePanel == null)
            {
                mGreatRoutePanel = PanelManage.me.GetPanel<UIGreatRoutePanel>(PanelID.GreatRoute);
            }

            // IslandId is one-based: for example, index 0 gives 1, which forms the model's object
            // name.
            IslandId = id + 1;

            // islandInfo is fetched only on the first Init, so later calls with another id still
            // keep the first island's data.
            if (isFirst)
            {
                islandInfo = DataManager.getSeawayData().Islands[id];
                isFirst = false;
            }
            Show();
        }
        private void Show()
        {
            // Every Show adds a handler, so each Init should be paired with Hide or UpdateItem
            // runs more than once per change.
            islandInfo.OnIslandInfoChanged +=UpdateItem;
            // The marker refreshes on first display or when the data is flagged changed, and it
            // clears that flag afterwards.
            if (islandInfo.isChanged || isFirstShow)
            {

                UpdateItem(islandInfo.info);
                islandInfo.isChanged = false;
                isFirstShow = false;
            }
        }

        public void UpdateTransform(Rect _rect)
        {

            // While the model isn't found yet, the call only looks it up and leaves the marker
            // where it is.
            if (islandModel == null)
            {
                islandModel = GameObject.Find("daoyu1/HD002_dahanghai_daoyu_" + IslandId);
                return;
            }
            pos = Camera.main.WorldToScreenPoint(islandModel.transform.position);
            // With the depth zeroed, only screen x and y feed the rect test and the UI camera
            // mapping.
            pos.z = 0;
            IsShow(_rect, pos);
            // isUpdateUI changes only when IsShow flips the active state, so a hidden marker skips
            // repositioning.
            if (!isUpdateUI)
            {
                return;
            }
            if (UICamera.currentCamera == null)
            {
                UICamera.currentCamera = GameObject.Find("Camera").GetComponent<Camera>();
            }
            pos2 = UICamera.currentCamera.ScreenToWorldPoint(pos);
            // PID 0 means an unoccupied island, which places the marker 0.1 below the model's
            // point; an occupied one sits 0.2 above.
            if (islandInfo.info.PID == 0)
            {
                transform.position = pos2 - new Vector3(0, 0.1f, 0);
            }
            else
            {
                transform.position = pos2 + new Vector3(0, 0.2f, 0);
            }

        }

        public void StartShowItemPos()
        {
            if (islandModel == null)
            {
                islandModel = GameObject.Find("daoyu1/HD002_dahanghai_daoyu_" + IslandId);
                return;
            }
            pos = Camera.main.WorldToScreenPoint(islandModel.transform.position);
            pos.z = 0;

            if (UICamera.currentCamera == null)
            {
                UICamera.currentCamera = GameObject.Find("Camera").GetComponent<Camera>();
            }
            pos2 = UICamera.currentCamera.ScreenToWorldPoint(pos);
            transform.position = pos2;
        }

        public void IsShow(Rect _rect, Vector2 pos)
        {
            if (_rect.Contains(pos))
            {
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                    isUpdateUI = true;
                }

            }
            else
            {
                if (gameObject.activeSelf)
                {
                    gameObject.SetActive(false);
                    isUpdateUI = false;
                }
            }
        }

        public void Hide()
        {
            islandInfo.OnIslandInfoChanged -= UpdateItem;
        }
        /// <summary>
        /// UpdateItem serves both as the change handler and for the direct refresh in Show.
        /// </summary>
        public void UpdateItem(IslandInfo info)
        {
            if (info.PID==0)
            {
                //没有海盗占领
                islandName.text = Singleton<StringManager>.me.GetById(StringIndex.Name496);
                islandIcon.gameObject.SetActive(false);
                islandTeamLevel.gameObject.SetActive(false);

            }
            else
            {
                
                islandIcon.gameObject.SetActive(true);
                islandTeamLevel.gameObject.SetActive(true);
                islandTeamLevel.text = info.TeamLevel.ToString();
                islandName.text = info.Nick;

                // A HeadPort of at least 10000000 keeps a card id in its lower seven digits, so
                // 10001234 gives card 1234. Smaller values drop their first two digits after
                // "C00", so 101 becomes "C001".
                if (info.HeadPort / 10000000 > 0)
                {
                    CardTableData card = Singleton<Table<CardTableData>>.me.GetById(info.HeadPort % 10000000);
                    icon.spriteName = Singleton<UiCardData>.me.GetCardIconName(card.Id, card.Card2DFigure);
                  
                }
                else
                {
                    icon.spriteName = "C00" + info.HeadPort.ToString().Substring(2);
                }
                Debuger.Log("海盗头像id：" + info.HeadPort + "----");

                m_frameHead.spriteName = Singleton<UserData>.me.GetFrameHead(info.Frame);
            }
          
         
        }

    }
}

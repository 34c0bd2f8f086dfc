/*
 * Turns a tap on the sea-route scene into an island or ship click on the route panel. Each frame
 * it tracks one press, using touch 0 on Android and iOS or the Fire1 button elsewhere, and records
 * where the press began and where it is now. On release, it raycasts from the start point unless
 * the press moved sideways. Input over the UI is ignored.
 */
using UnityEngine;
using UI;
public class GreatSceneTouch : MonoBehaviour {
    private UIGreatRoutePanel greatPanel;
    const int ISLAND_ID_INDEX = 22;
    const int BOAT_ID_INDEX = 6;
    bool isPress = false;
    Vector3 startPos = Vector3.zero;
    Vector3 endPos = Vector3.zero;
    /// <summary>
    /// True when no press is being tracked. Res sets it, and every frame of a press clears it.
    /// </summary>
    bool isRes = true;
	void Start () {
        greatPanel = PanelManage.me.GetPanel<UIGreatRoutePanel>(PanelID.GreatRoute);
	}
	
	// Update is called once per frame
	void Update () {
        if (!UICamera.isOverUI)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Input.touchCount > 0)
                {
                    Touch t = Input.GetTouch(0);
                    if (!isPress)
                    {
                        startPos = t.position;
                        isPress = true;
                    }
                    endPos = t.position;
                    isRes = false;
                }
                else
                {
                    if (!isPress)
                    {
                        return;
                    }
                    // Only horizontal movement is measured. More than 1 pixel along x counts as a
                    // drag and is dropped, so a vertical drag still ends as a tap.
                    if (Mathf.Abs(startPos.x - endPos.x)>1 && !isRes)
                    {
                        Res();
                        return;
                    }
                    OnClick(startPos);
                    Res();
                }
            }
            else
            {
                if (Input.GetButton("Fire1"))
                {
                    if (!isPress)
                    {
                        startPos = Input.mousePosition;
                        isPress = true;
                    }
                    endPos = Input.mousePosition;
                    isRes = false;
                }
                else
                {
                    if (!isPress)
                    {
                        return;
                    }
                    if (Mathf.Abs(startPos.x - endPos.x) > 1 && !isRes)
                    {
                        Res();
                        return;
                    }
                    OnClick(startPos);
                    Res();
                }
            }
        }
	}
    private void Res()
    {
        startPos = Vector3.zero;
        endPos = Vector3.zero;
        isPress = false;
        isRes = true;
    }
    private void OnClick(Vector3 _pos)
    {
        // With no main camera there is no ray to cast, so the tap is dropped.
        if(Camera.main == null){
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(_pos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            GameObject _go = hit.collider.gameObject;
            if (_go.name.Contains("HD002_dahanghai_daoyu_"))
            {
                // The prefix HD002_dahanghai_daoyu_ is 22 characters long. When a name starts with
                // it, such as HD002_dahanghai_daoyu_12, the island id is "12".
                string _islandid = _go.name.Substring(ISLAND_ID_INDEX);
                if (_islandid == string.Empty || _islandid == string.Empty)
                {
                    return;
                }
                greatPanel.OnIslandModelClick(_islandid);
            }
            // This is not an else branch, so a name that contains both markers triggers both
            // handlers.
            if (_go.name.Contains("Boat"))
            {
                // Everything after the first six characters of the name is passed on as the ship
                // id.
                string _boatid = _go.name.Substring(BOAT_ID_INDEX);
                if (_boatid == string.Empty || _boatid == string.Empty)
                {
                    return;
                }
                greatPanel.OnShipModelClick(_boatid);
            }
        }
    }
}

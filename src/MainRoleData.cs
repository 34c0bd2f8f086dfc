/*
 * Plays a random reaction clip on a displayed role when it is tapped or clicked, and shows a
 * speech bubble for it. Awake collects the clip names that may be chosen. On Android and in the
 * Windows editor the click arrives through OnMouseDown; on other platforms Update raycasts each
 * new touch. Both routes end in ProcessAnim.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;


class MainRoleData : MonoBehaviour
{
    public int Id=0;

    List<string> anims;
    /// <summary>
    /// Keeps only clips named exactly win, attack or behit, in the Animation component's order.
    /// That order fixes the index that ProcessAnim later passes to the bubble.
    /// </summary>
    void Awake()
    {
        anims = new List<string>();
        foreach (AnimationState state in gameObject.GetComponent<Animation>())
        {
            if (state.name.CompareTo("win") == 0
                || state.name.CompareTo("attack") == 0
                || state.name.CompareTo("behit") == 0)
            {
                anims.Add(state.name);
            }
        }
    }

    void OnMouseDown()
    {
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.WindowsEditor
            )
        {
            ProcessAnim();
        }
    }



    void Update()
    {
        if (Application.platform == RuntimePlatform.Android
            || Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        // Only the first began touch whose ray hits any collider is used. If that collider belongs
        // to another object, the loop still stops.
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                Camera cam = GameData.Ins.m_mainCamera;
                if (cam == null)
                {
                    break;
                }
                Ray ray = cam.ScreenPointToRay(Input.GetTouch(i).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject == gameObject)
                    {
                        ProcessAnim();
                    }
                    break;
                }
            }
        }
    }

    void ProcessAnim()
    {
        if (UICamera.isOverUI)
        {
            return;
        }
        Animation ani = gameObject.GetComponent<Animation>();
        if (null == ani)
        {
            return;
        }
        // A click while a non-idle clip is playing is ignored, so one reaction never cuts off
        // another.
        if (ani.isPlaying && !ani.IsPlaying("idle"))
        {
            return;
        }
        int index = UnityEngine.Random.Range(0, anims.Count);
        ani.Play(anims[index]);
		PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).ShowAirBubble(Id, index, gameObject.transform.FindChild("w_top").transform.position);
    }

}

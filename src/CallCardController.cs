/*
 * Handles clicks on a card object in the summon scene. In the Windows or macOS editor, a
 * left-click ray from the main camera that hits this object's own collider acts according to id.
 * With 0, it starts the card clip on m_animator and links this controller into the
 * CallCardAnimationEvent there. With any other id, it unlinks the controller and turns the camera
 * round. On other platforms it raycasts beginning touches instead.
 */
using UnityEngine;

public class CallCardController : MonoBehaviour {

    public int id;//0unlock,1open

    public string m_clipName;

    public GameObject m_camera;

    public GameObject m_animator;

	void Start () {
	}

    public void callback()
    {
        Debug.Log("callback");
    }

    void Update () 
    {
        // Clicks over NGUI widgets are ignored, so they don't also reach the card.
        if (UICamera.isOverUI) return;
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // Only a hit on this object's own collider counts; hits on other colliders are
                    // ignored.
                    if (hit.collider.gameObject == gameObject)
                    {
                        // id 0 starts m_clipName, registers this controller and enables the camera
                        // controller. Any other id clears the link, disables the controller and
                        // turns the camera 180 degrees about Y.
                        if (id == 0)
                        {
                            m_animator.GetComponent<Animation>().Play(m_clipName);
                            m_animator.GetComponent<CallCardAnimationEvent>().m_callCardCtl = this;
                            m_camera.GetComponent<CameraController>().enabled = true;
                            Debug.Log("1");
                        }
                        else
                        {
                            Debug.Log("2");
                            m_animator.GetComponent<CallCardAnimationEvent>().m_callCardCtl = null;
                            m_camera.GetComponent<CameraController>().enabled = false;
                            Quaternion oriRota = m_camera.transform.localRotation;
                            m_camera.transform.localRotation = Quaternion.Euler(0, 180, 0);
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                // Only touches that begin this frame are raycast, from GameData's main camera
                // rather than Camera.main; the loop stops at the first hit.
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    Camera cam = GameData.Ins.m_mainCamera;

                    var ray = cam.ScreenPointToRay(Input.GetTouch(i).position);

                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        break;
                    }
                }
            }
        }
    }
}

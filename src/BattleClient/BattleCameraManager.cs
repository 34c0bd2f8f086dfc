/*
 * Finds the main battle camera and the scene's camera anchor by object name and caches both, so
 * later lookups reuse the cached objects. InitBattleCamera fills the cache up front; the getters
 * also fill it lazily on first use. Resolving the anchor also deactivates the second anchor
 * object, leaving the first one as the only active anchor.
 */
using UnityEngine;

namespace BattleClient {
	public  class BattleCameraManager:SingletonMonoBehaviour<BattleCameraManager> {

        private GameObject objMainCamera = null;
        private GameObject objCameraAnchor1 = null;
        private GameObject tempAnchor1 = null;
        private GameObject tempAnchor2 = null;

        public void InitBattleCamera()
        {
            objMainCamera = GetMainCameraObject();
            objCameraAnchor1 = GetCameraAnchorObject();
        }

        public GameObject GetMainCameraObject()
        {
            if (objMainCamera == null)
            {
                objMainCamera = GameObject.Find("Main Camera");
            }
            return objMainCamera;
        }

        public GameObject GetCameraAnchorObject()
        {
            // The search runs only while no anchor is cached. CameraAnchor1 becomes the cached
            // anchor, and CameraAnchor2 is switched off if it exists; a missing CameraAnchor1
            // returns null, and the search repeats on the next call.
            if (objCameraAnchor1 == null)
            {
                tempAnchor1 = GameObject.Find("CameraAnchor1");
                tempAnchor2 = GameObject.Find("CameraAnchor2");
                objCameraAnchor1 = tempAnchor1;
                if(null != tempAnchor2)
                {
                    tempAnchor2.SetActive(false);
                }
            }
            return objCameraAnchor1;
        }

        public Transform GetSceneCameraAnchor()
        {
            return GetCameraAnchorObject().transform;
        }

        public Transform GetBattleCameraTrs()
        {
            return GetMainCameraObject().transform;
        }
	}
}

using UnityEngine;

namespace BattleClient
{
    /// <summary>
    /// Keeps an effect on the position of an anchor of a role's model (the f_blow buff effect on its
    /// f_blow child, UpdateRoleState), so it moves with the model while keeping its own rotation.
    /// </summary>
    public class MoveByAnchorPosition : MonoBehaviour
    {
        public Transform FollowObj;

        void LateUpdate()
        {
            if (FollowObj != null)
            {
                transform.position = FollowObj.position;
            }
        }
    }
}

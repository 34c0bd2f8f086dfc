using UnityEngine;

namespace UI
{
    /// <summary>
    /// Sits on the "anchor" of the flying-text prefabs (UIPrefab/Effect/EffectLabel,
    /// EffectLabelCrite): once the text has flown for 1 second it passes its own object to
    /// OnBackHandle, which removes the effect (UIEffectCommon.onAnimationFlyFinish).
    /// </summary>
    public class EffectLabel : MonoBehaviour
    {
        public delegate void BackHandle(GameObject go);
        public BackHandle OnBackHandle;

        void Start()
        {
            Invoke("AnimationEnd", 1f);
        }

        void AnimationEnd()
        {
            if (OnBackHandle != null)
                OnBackHandle(gameObject);
        }
    }
}

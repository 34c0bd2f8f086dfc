/*
 * Each frame this eases the duration of the TweenRotation on the same object: toward 1 in ToSin
 * mode, or toward 5 in ToCos mode.
 */
using UnityEngine;

public class BattleCardHalo : MonoBehaviour
{
    TweenRotation _tr;
    float _duration = 5;
    float _durationRever = 1;
    public RotationEnum m_rotationEnum = RotationEnum.ToSin;
	// Use this for initialization
	void Start () 
    {
        _tr = this.gameObject.GetComponent<TweenRotation>();
        _tr.duration = 5;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (m_rotationEnum == RotationEnum.ToSin)
        {
            // Lerping 10% of the remaining gap each frame makes the change depend on frame rate.
            // For example, from 5 the next frame gives 5 + (1 - 5) * 0.1 = 4.6.
            _duration = Mathf.Lerp(_duration, 1, 0.1f);
            _tr.duration = _duration;
        }
        else if (m_rotationEnum == RotationEnum.ToCos)
        {
            // This step is a slower 2% per frame, so returning to 5 takes many more frames than
            // leaving it.
            _duration = Mathf.Lerp(_duration, 5, 0.02f);
            _tr.duration = _duration;
        }
	}
}

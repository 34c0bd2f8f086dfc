using UnityEngine;

public class UiBuff : MonoBehaviour
{
    float CurretTime;
    bool Init = false;
    // Use this for initialization
    void Start()
    {
        CurretTime = Time.time + 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (CurretTime > Time.time)
        {
            transform.Translate(Time.deltaTime * Vector3.up / 3);
        }
        else
        {
#if UNITY_EDITOR
            DestroyImmediate(gameObject);
#else
            Destroy(gameObject);
#endif
        }
    }

    public void SetValue(string s,Vector3 pos,Color color)
    {
        UILabel label = GetComponentInChildren<UILabel>();
        label.text = s;
        label.color = color;
        Init = true;
        SetPostion(pos);
    }

    public void SetPostion(Vector3 pos)
    {
        if (Init)
        {
            Init = false;
            Vector3 clickPos = Camera.main.WorldToScreenPoint(pos);
            var v3 = UICamera.currentCamera.ScreenToWorldPoint(clickPos);
            v3.z = 0;
            gameObject.transform.position = v3;
        }
    }
}

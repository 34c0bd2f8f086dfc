/*
 * Shows a floating number effect built from digit sprites. Begin loads the effect prefab from
 * Resources, adds it under a parent and copies the text, type, direction, position and callback
 * into the new component. The caller then calls play to lay out the sprites and start the clip at
 * once, or SetDelay to lay them out hidden and let Update start the clip once the delay has
 * passed. SetText builds one sprite per character and centres the row, and StartAnimation picks
 * the clip from the animation type and direction. AnimationEnd destroys the effect and runs its
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiEffectItem : MonoBehaviour {
    public delegate void OnCallBackDelegate ();
    /// <summary>
    /// Static, holding the callback of the latest Begin; each effect keeps and calls its own
    /// callback at its end.
    /// </summary>
    public static OnCallBackDelegate OnCallBack;//回调函数
    private OnCallBackDelegate ownCallBack;
    //动画方向
    public enum EffectAnimationDirection
    {
        AnimationDirectionLeft = 1,
        AnimationDirectionRight =2,
    }
    //动画类型
    public enum EffectAnimationType
    {
        AnimationType1 = 1,
        AnimationType2 =2,
    }
    //数字类型
    public enum EffectTextType
    {
        TextType1 = 1,
        TextType2 = 2,
        TextType3 = 3,
    }
    private EffectAnimationType animationType ;
    private EffectAnimationDirection animationDirection;
    private EffectTextType textType = EffectTextType.TextType2;
    private Vector3 pos;
    private float startTime;
    private float endTime;
    private bool  IsPlay;
    private string text = "2234564";
    private bool first = true;
   public  GameObject animationAnchor;
   public  GameObject scaleAnchor;
   public  AnimationClip clip1;
   public  float scale = 1.2f;
   private float duation1 = 0.5f;
   private List<UISprite> arrSprites = new List<UISprite>();
   private bool m_bGUIShow = false;
   public GameObject goNumber;
   /// <summary>
   /// Nothing plays until the caller calls play or SetDelay on the returned component.
   /// </summary>
   static public UiEffectItem Begin(EffectTextType textType, EffectAnimationType animationType,EffectAnimationDirection animationDirection, Vector3 pos,string text, GameObject goParent, OnCallBackDelegate callBack, float delay)
    {
        OnCallBack = callBack;
        GameObject obj = (GameObject)Resources.Load("UIPrefab/Effect/UIEffectAnimation");
        GameObject go = NGUITools.AddChild(goParent, obj);
        UiEffectItem eff = go.GetComponent<UiEffectItem>();
        eff.textType = textType;
        eff.animationType = animationType;
        eff.animationDirection = animationDirection;
        eff.pos = pos;
        eff.text = text;
        eff.ownCallBack = callBack;
        return eff;
    }

   void Start () 
   {
        if(pos != Vector3.zero)
        {
        }
        if(startTime>0)
        {
        }
        if(first)
        {
        }
        if(duation1>0)
        {
        }
   
   }

    /// <summary>
    /// Builds the sprites with the anchor hidden and sets endTime; Update shows the anchor and
    /// starts the clip on the first frame after endTime. For example, with Time.time 10 and mDelay
    /// 0.5, the clip starts after time 10.5.
    /// </summary>
    public void SetDelay(float mDelay)
    {
        animationAnchor.SetActive(false);
        SetText(textType,text);
        endTime = Time.time + mDelay;
        startTime = Time.time;
        IsPlay = true ;
        Debug.Log("endTime = "+endTime);
    }
    //立刻播放
    public void play ()
    {
        // Plays at once with no delay; the anchor's active state is left as it is.
        SetText(textType,text);
        startTime = Time.time;
        StartAnimation(animationType);
    }

    void Update()
    {
        // IsPlay is cleared first, so the clip is started only once per SetDelay.
        if (Time.time >endTime &&IsPlay)
        {
            IsPlay = false;
            animationAnchor.SetActive(true);
            StartAnimation(animationType);
        }
    }

    public void SetPostion(Vector3 pos)
    {

    }
    /// <summary>
    /// Debug controls, drawn only when m_bGUIShow is set, which is false by default. The text field
    /// edits text, which the type buttons then pass to SetText.
    /// </summary>
    public void OnGUI()
    {
        if(!m_bGUIShow)
             return;
        text = GUI.TextField(new Rect(0, 0, 200, 80), text);

        #region 调试按钮
        if (GUI.Button(new Rect(100, 0, 200, 100), "Play"))
        {
            animationAnchor.GetComponent<Animation>().Play("uidamage_animation1");
        }
        if (GUI.Button(new Rect(300, 0, 200, 100), "StartAnimation（1）"))
        {
            StartAnimation(EffectAnimationType.AnimationType1);
        }

        if (GUI.Button(new Rect(500, 0, 200, 100), "StartAnimation（2）"))
        {
            StartAnimation(EffectAnimationType.AnimationType2);
        }

        int offset=200;
        if (GUI.Button(new Rect(0, offset, 200, 100), "Test Type1"))
        {
            SetText(EffectTextType.TextType1,text);
        }
        offset+=80;
        if (GUI.Button(new Rect(0, offset, 200, 100), "Test Type1"))
        {
            SetText(EffectTextType.TextType2,text);
        }

        if (GUI.Button(new Rect(500, 500, 100, 100), "Begin"))
        {
        }
        #endregion


    }

    /// <summary>
    /// Destroys the sprite objects from the last SetText; SetText itself replaces the list.
    /// </summary>
    private void ClearSpriteArray()
    {
        foreach (UISprite s in arrSprites)
        {
            Destroy(s.gameObject);
        }
    }

    /// <summary>
    /// Type1 always plays uidamage_animation3; Type2 plays uidamage_animation2 for the left
    /// direction and uidamage_animation1 for any other.
    /// </summary>
    private  void StartAnimation(EffectAnimationType animationType)
    {
        if (animationType == EffectAnimationType.AnimationType1)
        {
            animationAnchor.GetComponent<Animation>().Play("uidamage_animation3");
        }
        else if (animationType == EffectAnimationType.AnimationType2)
        {
            if (animationDirection == EffectAnimationDirection.AnimationDirectionLeft)
            {
                animationAnchor.GetComponent<Animation>().Play("uidamage_animation2");
            }
            else 
            {
                animationAnchor.GetComponent<Animation>().Play("uidamage_animation1");
            }
        }
    }

    //动画结束
    public void AnimationEnd()
    {
        // Destroy takes effect at the end of the frame, so the callback still runs; it is skipped
        // if no callback was given.
        Destroy (this.gameObject);
        if (ownCallBack != null)
            ownCallBack();
    }

    //飘字
    private void SetText(EffectTextType textType, string t)
    {
        // Each call rebuilds the sprites from scratch after resetting the anchor's alpha to 1.
        // TextType3 stops after clearing, so it shows no number sprites.
        animationAnchor.GetComponent<UIWidget>().alpha = 1;
        ClearSpriteArray();

        if(textType == EffectTextType.TextType3)
        {
            return;
        }
        // integer counts the characters read and chooses between the first, second and later rules
        // below.
        int integer = 0;
        float totalWidth = 0;
         
        arrSprites = new List<UISprite>();
        string num = string.Empty;
        foreach(char elem in t)
        {
            scaleAnchor.transform.localScale = scale * Vector3.one;
            Debug.Log(elem.ToString());
            GameObject obj = Instantiate(goNumber);
            obj.SetActive(true);
            obj.transform.parent = scaleAnchor.transform;
            obj.transform.ResetLocal();
            UISprite sprite = obj.GetComponent<UISprite>();
            // The first character is read with int.Parse, so it must be a digit; 1 to 4 choose a
            // named sprite, and any other digit leaves num empty, so the sprite name ends at the
            // slash.
            if (integer == 0)
            {
                arrSprites.Add(sprite);
                if (int.Parse(elem.ToString()) == 1)
                {
                    num = "haogandu";
                }
                else if (int.Parse(elem.ToString()) == 2)
                {
                    num = "qizhi";
                }
                else if (int.Parse(elem.ToString()) == 3)
                {
                    num = "xiuyang";
                }
                else if (int.Parse(elem.ToString()) == 4)
                {
                    num = "xueshi";
                }
                sprite.spriteName = "LoveNum/num" + (int)textType + "/" + num;
                sprite.MakePixelPerfect();
                totalWidth += sprite.width;
            }
            else if (integer == 1)
            {
                // The second character is always shown as the plus sprite, whatever it is.
                arrSprites.Add(sprite);
                sprite.spriteName = "LoveNum/num" + (int)textType + "/" + "plus";
                sprite.MakePixelPerfect();
                totalWidth += sprite.width;
            }
            else
            {
                // Later characters name their sprite directly; with TextType2, a '3' gives
                // LoveNum/num2/3.
                arrSprites.Add(sprite);
                sprite.spriteName = "LoveNum/num" + (int)textType + "/" + elem;
                sprite.MakePixelPerfect();
                totalWidth += sprite.width;
            }
            integer++;
            Debug.Log(sprite.width);
        }
        // Centres the row: each sprite is placed at a running offset that starts at minus half the
        // total width. With widths 40, 20 and 30 the total is 90, and the x positions are -45, -5
        // and 15.
        float offsetX = -totalWidth / 2;
        foreach (UISprite s in arrSprites)
        {
            s.transform.localPosition = new Vector3(offsetX, s.transform.localPosition.y, s.transform.localPosition.z);
            offsetX += s.width;
        }
    }
}

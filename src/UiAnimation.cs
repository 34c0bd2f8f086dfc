/*
 * Loops a UISprite through five frames starting at mStartIndex, one every fireRate seconds, named
 * Loading00 plus a two-digit index; start 3 gives Loading0003 to Loading0007.
 */
using UnityEngine;

public class UiAnimation : MonoBehaviour {
    public bool ActivateWait = true; 
    public int mStartIndex; 
    int i; 
    public float fireRate = 0.1f; 
    private float nextFire; 
    private string mSubffix; 
     void Start () {
         i  = mStartIndex; 
     } 
     
     // Update is called once per frame 
     void Update () {
         if (ActivateWait) 
         {
             if (i < 5+mStartIndex) 
             { 
                 if (Time.time > nextFire) 
                 { 
                     nextFire = Time.time + fireRate;
                     mSubffix = i<10?("0"+i.ToString()):i.ToString(); 
                     GetComponent<UISprite>().spriteName = "Loading00"+mSubffix; 
                     i++; 
                 } 
             } 
             else 
             { 
                 // The wrap update only resets the index, so the first frame reappears on a later
                 // update.
                 i = mStartIndex; 
             } 
         }
     }
}

using UnityEngine;

using UI;

/// <summary>
/// Holds a reward slot's position and icon for inspector wiring. It has no behaviour of its own.
/// </summary>
public class UiInstanceReward : MonoBehaviour
{
  
    public int pos;
    public UITexture icon;
   
    // Use this for initialization
    void Start()
    {
       
    }
  

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Holds an editable Euler-angle vector; Start and Update are empty.
 */
using UnityEngine;

public class DataValueCtrl : MonoBehaviour
{
    public Vector3 m_localEulerAngles = Vector3.zero;

    void Start()
    {

    }

    void Update()
    {
        
    }
}

// Replacement for NGUI's UIStretch (see NGUITools.cs): the game only switches it on and off.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
}

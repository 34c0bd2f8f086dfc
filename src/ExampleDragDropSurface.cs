using UnityEngine;

/// <summary>
/// Example script showing how simple it is to create surfaces that objects can be dragged and dropped onto.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Surface (Example)")]
public class ExampleDragDropSurface : MonoBehaviour
{
	public bool rotatePlacedObject = false;
}

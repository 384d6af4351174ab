using UnityEngine;

/// <summary>
/// Полный вид тотема на сцене
/// </summary>
public class TotemFullView : MonoBehaviour
{
}

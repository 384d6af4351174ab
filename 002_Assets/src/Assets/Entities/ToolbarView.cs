/*
 * Empty base for toolbar view components that hold Inspector references.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class ToolbarView : MonoBehaviour
    {
    }
}

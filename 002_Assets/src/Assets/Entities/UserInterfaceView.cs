/*
 * Empty abstract MonoBehaviour base for view components; it declares no members.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Entities
{
    public abstract class UserInterfaceView : MonoBehaviour
    {

    }
}

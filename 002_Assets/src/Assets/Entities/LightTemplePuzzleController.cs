/*
 * Empty MonoBehaviour; attaching it to a GameObject adds no behaviour.
 */
using UnityEngine;


namespace Assets.Entities
{
    public class LightTemplePuzzleController : MonoBehaviour
    {
    }
}

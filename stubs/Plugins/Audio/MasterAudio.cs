// Stand-in for DarkTonic's MasterAudio plug-in (a host these machines lack). The achievement
// dialog imports its namespace and calls nothing in it; sound goes through SoundManager.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
    }
}

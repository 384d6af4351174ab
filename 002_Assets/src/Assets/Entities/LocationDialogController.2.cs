using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities.Requirements;
using Assets.NGUIUtils;
using UnityEngine;
using Assets.Arch.Audio;

namespace Assets.Entities
{
}

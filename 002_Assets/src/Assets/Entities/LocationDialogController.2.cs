using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
}

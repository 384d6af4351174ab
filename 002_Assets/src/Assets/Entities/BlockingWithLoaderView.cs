/*
 * Unity component that gives the loader dialog the widget hosting its progress bar.
 */
using UnityEngine;

namespace Assets.Entities
{
    using Assets.Arch.Mvc;

    public class BlockingWithLoaderView : MonoBehaviour
    {
		public UIWidget PivotWidget;
    }
}

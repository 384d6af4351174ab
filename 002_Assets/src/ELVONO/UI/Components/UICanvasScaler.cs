/*
 * The chat canvas' screen facts: its current resolution and orientation, an event when the device
 * turns, and the fitting of a panel into the screen's safe area.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace ELVONO.UI.Components
{
    public class UICanvasScaler : MonoBehaviour
    {
        [Serializable]
        public class OrientationEvent : UnityEvent<DeviceOrientation>
        {
        }

        public OrientationEvent OnDeviceOrientationChanged = new OrientationEvent();

        private DeviceOrientation orientation = DeviceOrientation.Unknown;

        public Vector2 CurrentResolution
        {
            get { return new Vector2(Screen.width, Screen.height); }
        }

        public DeviceOrientation Orientation
        {
            get
            {
                if (orientation == DeviceOrientation.Unknown)
                {
                    orientation = ScreenOrientation();
                }
                return orientation;
            }
        }

        /// <summary>
        /// Anchors the panel to the part of the screen the device leaves free.
        /// </summary>
        public void ApplySafeArea(RectTransform panel)
        {
            if (panel == null || Screen.width <= 0 || Screen.height <= 0)
            {
                return;
            }
            Rect safeArea = Screen.safeArea;
            panel.anchorMin = new Vector2(safeArea.xMin / Screen.width, safeArea.yMin / Screen.height);
            panel.anchorMax = new Vector2(safeArea.xMax / Screen.width, safeArea.yMax / Screen.height);
        }

        void Update()
        {
            DeviceOrientation current = ScreenOrientation();
            if (current != orientation)
            {
                orientation = current;
                OnDeviceOrientationChanged.Invoke(orientation);
            }
        }

        private static DeviceOrientation ScreenOrientation()
        {
            return Screen.width > Screen.height ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait;
        }
    }
}

/*
 * Builds a render-to-texture setup for one character. A camera renderer object comes from the
 * bundle, and the character's scene prefab is instantiated as its child and shifted so the chosen
 * pivot sits at the renderer's origin. The remaining setup steps (sorting layer, renderer
 * position, texture) come from the base class and run last in the constructor, after the child
 * exists. A quest bubble can be attached to the character on demand, and the character's 2D
 * collider outlines can be read in the camera's viewport space.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Renders one character (from the characters bundle) into a texture through its own camera:
    /// the character stands in the camera's view on its legs or with its head in the middle.
    /// </summary>
    public class CharacterRenderToTexture : BaseRenderToTexture
    {
        public enum PivotType
        {
            Legs,
            Heads
        }

        private const string _cameraRendererName = "_CharacterCameraRenderer";
        private const string _questBubleName = "_CharacterQuestBuble";

        private GameObject _questBuble;

        public CharacterView CharacterView { get; private set; }

        public CharacterRenderToTexture(CharacterItem item, PivotType pivotType, bool isShadowVisible)
        {
            _rendererObject = Object.Instantiate(AssetBundleLoader.GetAsset<GameObject>(_cameraRendererName));
            _rendererView = _rendererObject.GetComponent<BaseRendererToTextureView>();
            _mainRenderingObject = Object.Instantiate(AssetBundleLoader.GetAsset<GameObject>(item.CharacterType.PrefabForSceneName), _rendererObject.transform);

            CharacterView = _mainRenderingObject.GetComponent<CharacterView>();
            if (CharacterView.Shadow != null)
            {
                CharacterView.Shadow.SetActive(isShadowVisible);
            }

            var pivot = pivotType == PivotType.Heads ? CharacterView.HeadPivotPoint : CharacterView.LegsPivotPoint;
            // Moving by the negated pivot offset puts the pivot at the renderer's origin: a head
            // pivot at local (0, 2, 0) moves the character to (0, -2, 0). Without a pivot the
            // character stays at the origin.
            _mainRenderingObject.transform.localPosition = pivot != null ? -pivot.localPosition : Vector3.zero;

            ChangeSortingLayer();
            SetRendererObjectPosition();
            CreateRenderTexture();
        }

        public void ShowQuestBuble(bool isShown)
        {
            // The bubble is created once, the first time it is shown and only if the character has
            // a quest pivot; later calls just toggle it.
            if (_questBuble == null && isShown && CharacterView.QuestObjectPivot != null)
            {
                _questBuble = Object.Instantiate(AssetBundleLoader.GetAsset<GameObject>(_questBubleName), CharacterView.QuestObjectPivot.transform);
                CharacterView.QuestBubleAnimator = _questBuble.GetComponent<Animator>();
            }
            if (_questBuble != null)
            {
                _questBuble.SetActive(isShown);
            }
        }

        /// <summary>
        /// Outlines of the character's 2D colliders, in the rendering camera's viewport (0..1).
        /// </summary>
        public List<Vector2[]> GetAllCollidersPoints()
        {
            var result = new List<Vector2[]>();
            // Inactive colliders are included as well.
            var colliders = _mainRenderingObject.GetComponentsInChildren<PolygonCollider2D>(true);
            for (int i = 0; i < colliders.Length; i++)
            {
                var points = colliders[i].points;
                var viewportPoints = new Vector2[points.Length];
                for (int j = 0; j < points.Length; j++)
                {
                    var world = colliders[i].transform.TransformPoint(points[j]);
                    // Collider points are local to the collider, so they go to world space first.
                    // In the viewport the camera's centre is (0.5, 0.5), and points outside its
                    // view fall beyond 0..1. Assigning to Vector2 drops the depth.
                    viewportPoints[j] = _rendererView.Camera.WorldToViewportPoint(world);
                }
                result.Add(viewportPoints);
            }
            return result;
        }
    }
}

/*
 * Lays out render-to-texture objects away from the main scene and gives each one its own camera
 * texture. A static table, built once, holds spawn data for each concrete subclass type.
 * Subclasses look up their entry by runtime type, place their object in the next free grid slot,
 * and point their camera at a new texture sized from that entry. All instances of a type share one
 * entry, so that entry's counter decides which slot each instance gets. Destroy detaches the
 * camera and frees the texture and the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    public class BaseRenderToTexture
    {
        /// <summary>
        /// Layout and texture settings for one subclass type; AlreadyInstancedCount changes as
        /// instances are placed.
        /// </summary>
        protected class SpawnData
        {
            public Vector2 StartPosition;
            public int CountInRow;
            public int RendererTextureWidth;
            public int AlreadyInstancedCount;
        }

        /// <summary>
        /// Keyed by the concrete subclass type, filled once by the static constructor and shared by
        /// all instances.
        /// </summary>
        protected static Dictionary<Type, SpawnData> DataForInstatiating;

        protected GameObject _rendererObject;
        protected BaseRendererToTextureView _rendererView;
        protected GameObject _mainRenderingObject;

        public RenderTexture RenderTexture
        {
            get;
            protected set;
        }

        static BaseRenderToTexture()
        {
            var dictionary = new Dictionary<Type, SpawnData>();
            int charactersAvaliableInRow = 5;
            int bushAvaliableInRow = 1;
            int textCloudAvaliableInRow = 1;
            int interactiveCloudAvaliableInRow = 5;
            int popupAnimationAvaliableInRow = 3;
            // Halves the width for each step of the quality texture limit: with masterTextureLimit
            // 1, 1024 becomes 512 and the cloud width of 256 becomes 128.
            int textTextureWidth = Mathf.RoundToInt(1024f / Mathf.Pow(2f, QualitySettings.masterTextureLimit));
            int cloudTextureWidth = Mathf.RoundToInt(256f / Mathf.Pow(2f, QualitySettings.masterTextureLimit));
            dictionary.Add(typeof(CharacterRenderToTexture), new SpawnData
            {
                StartPosition = new Vector2(-350f, 0f),
                CountInRow = charactersAvaliableInRow,
                RendererTextureWidth = textTextureWidth,
                AlreadyInstancedCount = 0
            });
            dictionary.Add(typeof(BushesLoaderRenderToTexture), new SpawnData
            {
                StartPosition = new Vector2(-450f, 0f),
                CountInRow = bushAvaliableInRow,
                RendererTextureWidth = textTextureWidth,
                AlreadyInstancedCount = 0
            });
            dictionary.Add(typeof(TextCloudLoaderRenderToTexture), new SpawnData
            {
                StartPosition = new Vector2(-500f, 0f),
                CountInRow = textCloudAvaliableInRow,
                RendererTextureWidth = textTextureWidth,
                AlreadyInstancedCount = 0
            });
            dictionary.Add(typeof(InteractiveCloudLoaderRenderToTexture), new SpawnData
            {
                StartPosition = new Vector2(-550f, 0f),
                CountInRow = interactiveCloudAvaliableInRow,
                RendererTextureWidth = cloudTextureWidth,
                AlreadyInstancedCount = 0
            });
            dictionary.Add(typeof(PopupUIAnimationRenderToTexture), new SpawnData
            {
                StartPosition = new Vector2(-600f, 0f),
                CountInRow = popupAnimationAvaliableInRow,
                RendererTextureWidth = textTextureWidth,
                AlreadyInstancedCount = 0
            });

            DataForInstatiating = dictionary;
        }

        private SpawnData GetSpawnData()
        {
            SpawnData spawnData = null;
            // The lookup uses the runtime type, so a subclass with no entry gets null and the
            // callers below do nothing.
            DataForInstatiating.TryGetValue(GetType(), out spawnData);

            return spawnData;
        }

        protected void ChangeSortingLayer()
        {
            int layer = LayerMask.NameToLayer("AdditionalRender_1");
            // Only the root's layer is checked; if the root already has the layer, its children
            // are left as they are.
            if (_mainRenderingObject.layer != layer)
            {
                var allChildren = _mainRenderingObject.GetComponentsInChildren<Transform>(true);
                foreach (var child in allChildren)
                    child.gameObject.layer = layer;
            }
        }

        protected void CreateRenderTexture()
        {
            var spawnData = GetSpawnData();
            if (spawnData != null)
            {
                // Height follows the camera aspect: a width of 1024 with a 4:3 aspect gives 1024 /
                // 1.333 = 768. _rendererView must already be set.
                RenderTexture = new RenderTexture(spawnData.RendererTextureWidth,
                    (int)(spawnData.RendererTextureWidth / _rendererView.Camera.aspect), 24);
                RenderTexture.Create();
                _rendererView.Camera.targetTexture = RenderTexture;
            }
        }

        protected void SetRendererObjectPosition()
        {
            var spawnData = GetSpawnData();
            if (spawnData != null)
            {
                // Slots fill row by row: with CountInRow 5, the seventh instance (count 6) goes to
                // column 1, row 1.
                var x = (spawnData.AlreadyInstancedCount % spawnData.CountInRow);
                var y = (spawnData.AlreadyInstancedCount / spawnData.CountInRow);
                // Each column step moves left by the camera's view width (orthographicSize * 2 *
                // aspect) and each row step moves up by its view height, so each object sits one
                // full camera view from its neighbours.
                _rendererObject.transform.position = new Vector3(spawnData.StartPosition.x -
                    _rendererView.Camera.orthographicSize * 2.0f * _rendererView.Camera.aspect * x,
                    spawnData.StartPosition.y + _rendererView.Camera.orthographicSize * 2.0f * y,
                    0f);
                // Advances the shared counter so the next instance of this type takes the
                // following slot.
                spawnData.AlreadyInstancedCount++;
            }

        }

        public void Destroy()
        {
            if (_rendererView != null)
            {
                // The camera is detached from the texture before the texture is released.
                _rendererView.Camera.targetTexture = null;
                _rendererView.Camera.gameObject.SetActive(false);
            }
            RenderTexture.Release();
            
            if (_rendererObject != null)
                UnityEngine.Object.Destroy(_rendererObject);

            // Release frees the GPU memory, and destroying the object frees the RenderTexture
            // asset itself.
            UnityEngine.Object.Destroy(RenderTexture);
        }
    }
}

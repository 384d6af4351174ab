/*
 * Wraps a SceneObject_Proto that describes one saved scene object: its name, sprite source,
 * sorting layer and order, and transform. Most properties read and write the proto directly, so
 * their changes show in ToProto at once. The transform is also kept as an ObjectTransform wrapper,
 * built from the proto's transform.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class SceneObject
    {
        private SceneObject_Proto _sceneObjectProto;
        private ObjectTransform _transform;

        /// <summary>
        /// The transform wrapper stays null here until Transform is assigned.
        /// </summary>
        public SceneObject()
        {
            _sceneObjectProto = new SceneObject_Proto();
        }

        public SceneObject(SceneObject_Proto sceneObjectProto)
        {
            _sceneObjectProto = sceneObjectProto;
            _transform = new ObjectTransform(_sceneObjectProto.Transform);
        }

        public ObjectTransform Transform
        {
            get
            {
                return _transform;
            }

            // Assigning stores the new transform's proto in this proto and keeps the wrapper, so
            // both describe the same value.
            set
            {
                _sceneObjectProto.Transform = value.ToProto();
                _transform = value;
            }
        }

        public string SortingLayer
        {
            get
            {
                return _sceneObjectProto.SortingLayer;
            }

            set
            {
                _sceneObjectProto.SortingLayer = value;
            }
        }

        public int SortingOrderInLayer
        {
            get
            {
                return _sceneObjectProto.SortingOrderInLayer;
            }

            set
            {
                _sceneObjectProto.SortingOrderInLayer = value;
            }
        }

        public string SpriteName
        {
            get
            {
                return _sceneObjectProto.SpriteName;
            }

            set
            {
                _sceneObjectProto.SpriteName = value;
            }
        }

        public string SpritePath
        {
            get
            {
                return _sceneObjectProto.SpritePath;
            }

            set
            {
                _sceneObjectProto.SpritePath = value;
            }
        }

        /// <summary>
        /// Chooses how LoadObject finds the sprite: by name inside the sheet at SpritePath, or by
        /// loading SpriteName directly.
        /// </summary>
        public bool IsSpriteMultiple
        {
            get
            {
                return _sceneObjectProto.IsSpriteMultiple;
            }

            set
            {
                _sceneObjectProto.IsSpriteMultiple = value;
            }
        }

        /// <summary>
        /// LoadObject also uses this as the Resources path for a prefab and as the name of the
        /// created GameObject.
        /// </summary>
        public string ObjectName
        {
            get
            {
                return _sceneObjectProto.ObjectName;
            }

            set
            {
                _sceneObjectProto.ObjectName = value;
            }
        }

        public SceneObject_Proto ToProto()
        {
            return _sceneObjectProto;
        }
    }
}

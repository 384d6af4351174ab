using System.Collections.Generic;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Place, turn and size of a static scene object, and the indexes of its children among the
    /// scene's independent objects.
    /// </summary>
    public class ObjectTransform
    {
        private ObjectTransform_Proto _objectTransformProto;

        public ObjectTransform(ObjectTransform_Proto objectTransformProto)
        {
            _objectTransformProto = objectTransformProto ?? new ObjectTransform_Proto();
            Position = new Vector3(_objectTransformProto.Position);
            Rotation = new Vector3(_objectTransformProto.Rotation);
            Scale = new Vector3(_objectTransformProto.Scale);
        }

        public Vector3 Position { get; private set; }
        public Vector3 Rotation { get; private set; }
        public Vector3 Scale { get; private set; }

        public List<int> Children
        {
            get { return _objectTransformProto.ChildrenNumbes; }
        }

        public ObjectTransform_Proto ToProto()
        {
            return _objectTransformProto;
        }
    }
}

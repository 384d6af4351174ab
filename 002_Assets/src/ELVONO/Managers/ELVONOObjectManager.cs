/*
 * Keeps the user data a caller attached to a request, by the request's object id, so that the
 * request model built from the native answer gets the same user data back.
 */
using System.Collections.Generic;

namespace ELVONO.Managers
{
    internal class ELVONOObjectManager
    {
        private static ELVONOObjectManager s_instance = null;

        private readonly object _lock = new object();
        private readonly Dictionary<string, object> _globalObjectMap = new Dictionary<string, object>();

        private ELVONOObjectManager()
        {
        }

        public static ELVONOObjectManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new ELVONOObjectManager();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// A null object removes what was saved under the id.
        /// </summary>
        public void SaveObjectInGlobalObjectMap(string objectId, object obj)
        {
            if (string.IsNullOrEmpty(objectId))
            {
                return;
            }
            lock (_lock)
            {
                if (obj == null)
                {
                    _globalObjectMap.Remove(objectId);
                }
                else
                {
                    _globalObjectMap[objectId] = obj;
                }
            }
        }

        public object GetObjectInGlobalObjectMap(string objectId)
        {
            if (string.IsNullOrEmpty(objectId))
            {
                return null;
            }
            object obj = null;
            lock (_lock)
            {
                _globalObjectMap.TryGetValue(objectId, out obj);
            }
            return obj;
        }

        public void RemoveObjectInGlobalObjectMap(string objectId)
        {
            if (string.IsNullOrEmpty(objectId))
            {
                return;
            }
            lock (_lock)
            {
                _globalObjectMap.Remove(objectId);
            }
        }
    }
}

/*
 * Base for model objects bound to controllers. Reflection stands in for typed access: a property
 * is picked when its name contains a given fragment and its type has the requested short name,
 * which TryGetPosition and GetTypeOfItem rely on. FindExistingController searches the controller
 * trees under the Toolbox roots for the controller bound to an item, and Restore raises
 * ItemRestored.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Arch.Common;
using Assets.Entities;
using UnityEngine;

namespace Assets.Arch.Mvc
{
    public abstract class Item
    {
        public event Action ItemRestored;

        protected Item()
        {
        }

        /// <summary>
        /// GetProperty runs in strict mode here, so an item without a non-null Position property
        /// throws rather than returning null.
        /// </summary>
        public virtual Assets.Common.Vector3 TryGetPosition()
        {
            Assets.Common.Vector3 position = this.GetProperty<Assets.Common.Vector3>("Position");
            {
                if (position != null && !position.IsNull())
                {
                    return position;
                }
            return null;
            }
        }

        public virtual Type TryGetType()
        {
            return GetTypeOfItem(this);
        }

        /// <summary>
        /// Reads public properties in reflection order, running each getter, and returns the first
        /// value that is an Assets.Arch.Mvc.Type, or null if none is.
        /// </summary>
        public static Type GetTypeOfItem(Item item)
        {
            Type result = null;

            var properties = item.GetType().GetProperties();

            for (int i = 0; i < properties.Length && result == null; i++)
            {
                object objectProperty = properties[i].GetValue(item, null);
                if (objectProperty is Type)
                {
                    result = objectProperty as Type;
                }
            }

            return result;
        }

        /// <summary>
        /// Only the short type name is compared, so namespaces are ignored and any generic List
        /// matches List`1. Null values are skipped. When no match is left, strict mode throws and
        /// soft mode returns default(T). Example: the fragment Id matches both ItemId and
        /// Identifier, and whichever reflection lists first wins.
        /// </summary>
        public T GetProperty<T>(string partOfNameOfProperty, bool isSoftSearch = false)
        {
            PropertyInfo[] itemClassProperties = this.GetType().GetProperties();

            foreach (PropertyInfo currentPropertyInfJust in itemClassProperties)
            {
                if (currentPropertyInfJust.Name.Contains(partOfNameOfProperty) &&
                    currentPropertyInfJust.PropertyType.Name == typeof(T).Name)
                {
                    var objectProperty = currentPropertyInfJust.GetValue(this, null);
                    if (objectProperty != null)
                    {
                        return (T)objectProperty;
                    }
                }
            }
            if (!isSoftSearch)
            {
                throw new Exception("Property " + partOfNameOfProperty + " with this type not found!");
            }
            return default(T);
        }

        /// <summary>
        /// Assigns the first match even if it currently holds null. A miss is logged as an error
        /// only in strict mode.
        /// </summary>
        public void SetProperty<T>(string partOfNameOfProperty, T value, bool isSoftSearch = false)
        {
            PropertyInfo[] itemClassProperties = this.GetType().GetProperties();

            foreach (PropertyInfo currentPropertyInfJust in itemClassProperties)
            {
                if (currentPropertyInfJust.Name.Contains(partOfNameOfProperty) &&
                    currentPropertyInfJust.PropertyType.Name == typeof(T).Name)
                {
                    T objectProperty = (T)currentPropertyInfJust.GetValue(this, null);

                    currentPropertyInfJust.SetValue(this, value, null);

                    return;
                }
            }
            if (!isSoftSearch)
            {
                Debug.LogError("Property " + partOfNameOfProperty + " with this type not found!");
            }
            return;
        }

        /// <summary>
        /// The roots are tried in the listed order and the first hit wins; a null root is skipped
        /// by FindControllerByItem.
        /// </summary>
        public static Controller FindExistingController(Item item, System.Type typeOfResultController = null)
        {
            List<Controller> controllers = new List<Controller>
            {
                MonoSingleton<Toolbox>.Instance.SceneController,
                MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController,
                MonoSingleton<Toolbox>.Instance.OverlayMainPanel
            };

            Controller result = null;

            for (int i = 0; i < controllers.Count && result == null; i++)
            {
                result = FindControllerByItem(item, controllers[i], typeOfResultController);
            }
            return result;
        }

        /// <summary>
        /// Searches depth-first and compares items by reference. With a type filter, a matching
        /// item on the wrong controller class is passed over, and its children are still searched.
        /// </summary>
        private static Controller FindControllerByItem(Item item, Controller controller, System.Type typeToCompareWith = null)
        {
            if (controller != null)
            {
                bool isRightControllerType = ((typeToCompareWith != null && IsAssignable(controller.GetType(), typeToCompareWith)) || (typeToCompareWith == null));
                if (controller.Item == item && isRightControllerType)
                {
                    return controller;
                }

                Controller childResult = null;
                for (int i = 0; i < controller.Children.Count && childResult == null; i++)
                {
                    Controller child = controller.Children[i];
                    childResult = FindControllerByItem(item, child, typeToCompareWith);
                }

                return childResult;
            }
            return null;
        }

        /// <summary>
        /// Follows the base-type chain only, so interfaces never match. Example: C : B : Controller
        /// compared against B fails on C, then succeeds on B.
        /// </summary>
        private static bool IsAssignable(System.Type typeToVerify, System.Type typeToCompareWith)
        {
            bool result = false;
            System.Type processType = typeToVerify;
            do
            {
                result |= processType == typeToCompareWith;
                processType = processType.BaseType;
            }
            while (!result && processType != null);
            return result;
        }

        public virtual void Restore()
        {
            if (ItemRestored != null)
            {
                ItemRestored();
            }
        }
    }
}

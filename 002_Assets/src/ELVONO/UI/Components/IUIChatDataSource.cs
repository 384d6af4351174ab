/*
 * Supplier of a RectTransform that draws a given custom chat action.
 */
using UnityEngine;
using ELVONO.UI.Components.Extentions;
using UnityEngine.UI.Extensions;
using ELVONO.Actions;
namespace ELVONO.UI.Components
{
    public interface IUIChatDataSource
    {
          RectTransform GetCustomActionDrawable(IFIZZCustomAction action);
    }
}

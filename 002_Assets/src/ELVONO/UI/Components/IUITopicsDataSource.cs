/*
 * Supplier of a RectTransform that draws a given topic item.
 */
using UnityEngine;
using ELVONO.UI.Components.Extentions;
using UnityEngine.UI.Extensions;
using ELVONO.Models;
namespace ELVONO.UI.Components
{
    public interface IUITopicsDataSource
    {
        RectTransform GetTopicItemDrawable(IFIZZTopicItem topicItem);
    }
}

/*
 * Styles the friend requests view, which lists requests received and requests sent in two
 * sections. Each section has its own title text, count text and row style. The view is nested in
 * the friends screen config, which passes its requestsView sub-object here. Every part is created
 * up front and filled in place from the theme when its key exists.
 */
using UnityEngine;
using ELVONO.UI.Components;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIRequestsViewConfig
    {
        public UIImageConfig backgroundImage;

        /// <summary>
        /// Title and count are separate text styles, so a count can be styled apart from its
        /// heading.
        /// </summary>
        public UITextConfig requestsReceivedTitle;
        public UITextConfig requestsReceivedCount;

        public UITextConfig requestsSentTitle;
        public UITextConfig requestsSentCount;

        /// <summary>
        /// Received and sent rows have distinct config types, each loaded from its own key.
        /// </summary>
        public UIRequestReceivedCellConfig requestReceivedCell;
        public UIRequestSentCellConfig requestSentCell;

        public UIRequestsViewConfig()
        {
            backgroundImage = new UIImageConfig();

            requestsReceivedTitle = new UITextConfig();
            requestsReceivedCount = new UITextConfig();

            requestsSentTitle = new UITextConfig();
            requestsSentCount = new UITextConfig();

            requestReceivedCell = new UIRequestReceivedCellConfig();
            requestSentCell = new UIRequestSentCellConfig();
        }

        /// <summary>
        /// Missing keys leave their part untouched, so a theme can restyle only the sent section
        /// and keep the received one at its defaults.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("requestsReceivedTitle"))
                {
                    requestsReceivedTitle.LoadConfigration(jsonClass["requestsReceivedTitle"].AsObject);
                }

                if (jsonClass.HasKey("requestsReceivedCount"))
                {
                    requestsReceivedCount.LoadConfigration(jsonClass["requestsReceivedCount"].AsObject);
                }

                if (jsonClass.HasKey("requestsSentTitle"))
                {
                    requestsSentTitle.LoadConfigration(jsonClass["requestsSentTitle"].AsObject);
                }

                if (jsonClass.HasKey("requestsSentCount"))
                {
                    requestsSentCount.LoadConfigration(jsonClass["requestsSentCount"].AsObject);
                }

                if (jsonClass.HasKey("requestReceivedCell"))
                {
                    requestReceivedCell.LoadConfigration(jsonClass["requestReceivedCell"].AsObject);
                }

                if (jsonClass.HasKey("requestSentCell"))
                {
                    requestSentCell.LoadConfigration(jsonClass["requestSentCell"].AsObject);
                }
            }
        }
    }

}

/*
 * A scroll list filled from an ICustomScrollRectDataSource: one row per item, each made by the data
 * source (which may reuse the row it was given), stacked from the top of the content. Pulling the
 * list past its end in pullDirection raises onPullToRefresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ELVONO.UI.Components.Extentions
{
    public class CustomScrollRect : ScrollRect
    {
        public enum PullDirection
        {
            Up,
            Down
        }

        public PullDirection pullDirection = PullDirection.Up;

        public UnityEvent onPullToRefresh = new UnityEvent();

        private ICustomScrollRectDataSource dataSource;
        /// <summary>
        /// Row objects by item index, kept in step with rowTypes so each index records the type its
        /// row was made for; a null entry is an item the data source gave no object.
        /// </summary>
        private readonly List<GameObject> rows = new List<GameObject>();
        private readonly List<int> rowTypes = new List<int>();

        public void Initialize(ICustomScrollRectDataSource source)
        {
            dataSource = source;
            RebuildContent();
        }

        /// <summary>
        /// Asks the data source again for every row, handing it the row of the same type that
        /// stood at that index.
        /// </summary>
        public void RefreshContent()
        {
            if (dataSource == null || content == null)
            {
                return;
            }
            int count = dataSource.GetItemCount();
            float y = 0f;
            for (int i = 0; i < count; i++)
            {
                int type = dataSource.GetItemType(i);
                GameObject old = null;
                // A row is offered back for reuse only when the type at this index is unchanged;
                // otherwise the data source gets null.
                if (i < rows.Count && rowTypes[i] == type)
                {
                    old = rows[i];
                }
                GameObject row = dataSource.GetListItem(i, type, old);
                // If the data source returned a different object than the one offered, the old one
                // is no longer held and is destroyed.
                if (old != null && row != old)
                {
                    Destroy(old);
                }
                if (i < rows.Count)
                {
                    // When the type changed, the previous row was never offered, so it is
                    // destroyed here unless the data source returned that very object.
                    if (old == null && rows[i] != null && rows[i] != row)
                    {
                        Destroy(rows[i]);
                    }
                    rows[i] = row;
                    rowTypes[i] = type;
                }
                else
                {
                    rows.Add(row);
                    rowTypes.Add(type);
                }
                // A null row keeps its slot so indexes stay aligned, but it takes no height in the
                // layout.
                if (row == null)
                {
                    continue;
                }
                row.transform.SetParent(content, false);
                row.SetActive(true);
                RectTransform rowRect = row.GetComponent<RectTransform>();
                if (rowRect != null)
                {
                    // Rows stack downward: each one is placed at minus the summed height of the
                    // rows above it. For example, heights 40 and 60 put the third row at y = -100.
                    rowRect.anchoredPosition = new Vector2(rowRect.anchoredPosition.x, -y);
                    y += rowRect.rect.height;
                }
            }
            // Surplus rows are removed from the end, so shrinking from 5 items to 3 destroys rows
            // 4 and then 3.
            for (int i = rows.Count - 1; i >= count; i--)
            {
                if (rows[i] != null)
                {
                    Destroy(rows[i]);
                }
                rows.RemoveAt(i);
                rowTypes.RemoveAt(i);
            }
            content.sizeDelta = new Vector2(content.sizeDelta.x, y);
        }

        /// <summary>
        /// Drops every row and builds the list anew.
        /// </summary>
        public void RebuildContent()
        {
            foreach (GameObject row in rows)
            {
                if (row != null)
                {
                    Destroy(row);
                }
            }
            rows.Clear();
            rowTypes.Clear();
            RefreshContent();
        }

        public void GoToFirstScrollItem()
        {
            GoToScrollItem(0);
        }

        public void GoToScrollItem(int index)
        {
            StopMovement();
            int count = rows.Count;
            if (count <= 1)
            {
                verticalNormalizedPosition = 1f;
                return;
            }
            index = Mathf.Clamp(index, 0, count - 1);
            // Maps the index linearly, with 1 at the top. For 5 rows, index 0 gives 1, index 2
            // gives 0.5 and index 4 gives 0.
            verticalNormalizedPosition = 1f - (float)index / (count - 1);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            // A position above 1 or below 0 means the drag ended past an end of the list; only the
            // end that matches pullDirection raises the event.
            bool pulledDown = verticalNormalizedPosition > 1f;
            bool pulledUp = verticalNormalizedPosition < 0f;
            if ((pullDirection == PullDirection.Down && pulledDown) || (pullDirection == PullDirection.Up && pulledUp))
            {
                onPullToRefresh.Invoke();
            }
        }
    }
}

/*
 * A crew search panel: the search button raises OnSearchClicked with the input's text, and SetView
 * lays out the results in a grid of element views built from a Resources prefab. Rows are reused:
 * each SetView collects the grid's existing children, fills them in order, adds new ones only when
 * there are more results than rows, and deactivates the rest. Clicks on any row are passed on
 * through OnCommunityClicked.
 */
using Assets.Entities;
using Assets.NGUIUtils;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommunitySearchView : MonoBehaviour
{
    [SerializeField]
    private UIButton _searchButton;

    [SerializeField]
    private UIInput _input;

    [SerializeField]
    private UIGrid _grid;

    private GameObject CommunitySearchElementViewPrefab;

    private readonly string CommunitySearchElementViewPrefabName = "CommunitySearchElement";

    private List<CommunitySearchElementView> _elems;

    public event Action<string> OnSearchClicked;
    public event Action<CommunityItem> OnCommunityClicked;

    #region MonoBehaviour overrides
    private void Awake()
    {
        // The element prefab is loaded by name from Resources once, in Awake, and used whenever
        // the grid needs more rows.
        CommunitySearchElementViewPrefab = Resources.Load<GameObject>(CommunitySearchElementViewPrefabName);

        _searchButton.onClick.Clear();
        _searchButton.onClick.Add(new EventDelegate(HandleOnSearchButtonClicked));
    }
    #endregion MonoBehaviour overrides

    public void SetView(List<CommunityItem> communities) 
    {
        // A null or empty result list hides every existing row and skips the reposition.
        if (communities == null || communities.Count == 0)
        {
            HideElems();
        }
        else 
        {
            // Rescans the grid so rows added in earlier calls, hidden ones included, are found and
            // reused.
            TryToRefindElems();

            for (int i = 0; i < communities.Count; ++i)
            {
                // Example: with 3 existing rows and 5 results, rows 0 to 2 are reused and 2
                // children are added; a later call with 2 results fills two rows and hides the
                // other three.
                bool isThereWidgetForIt = i < _elems.Count;
                CommunitySearchElementView language = null;

                if (isThereWidgetForIt)
                {
                    language = _elems[i];
                }
                else
                {
                    var languageGO = NGUITools.AddChild(_grid.gameObject, CommunitySearchElementViewPrefab);
                    language = languageGO.GetComponent<CommunitySearchElementView>();
                    _elems.Add(language);
                }

                language.gameObject.SetActive(true);
                language.SetView(i, communities[i]);

                // Removing before adding keeps one handler per reused row, so a click is forwarded
                // once.
                language.OnCommunityClicked -= HandleOnCommunityClicked;
                language.OnCommunityClicked += HandleOnCommunityClicked;
            }

            for (int i = communities.Count; i < _elems.Count; ++i)
            {
                _elems[i].gameObject.SetActive(false);
            }

            // The grid must lay out again because rows were added, shown or hidden.
            _grid.repositionNow = true;
        }

    }

    private void HideElems() 
    {
        if (_elems == null || _elems.Count == 0)
        {
            TryToRefindElems();
        }

        foreach (var elem in _elems)
        {
            elem.gameObject.SetActive(false);
        }
    }

    private void TryToRefindElems() 
    {
        if (_elems == null)
        {
            _elems = new List<CommunitySearchElementView>();
        }

        _elems.Clear();

        // Inactive children are included, so hidden rows from earlier searches are found and
        // reused.
        _grid.GetComponentsInChildren<CommunitySearchElementView>(true, _elems);
    }

    private void HandleOnCommunityClicked(CommunityItem community) 
    {
        if (OnCommunityClicked != null) 
        {
            OnCommunityClicked(community);
        }
    }

    private void HandleOnSearchButtonClicked() 
    {
        if (OnSearchClicked != null)
        {
            OnSearchClicked(_input.value);
        }
    }

    public void Block(bool shouldBeBlocked) 
    {
        // Blocking affects only the search button; the input and the result rows stay usable.
        _searchButton.EnableButton(!shouldBeBlocked);
    }
}

/*
 * Builds a language picker window. On first Awake it loads an element prefab from Resources and
 * adds one child element per entry of LanguageCustomSettings.SystemLanguageLinks under the grid.
 * It marks the element whose NGUI language value equals Localization.language as selected and
 * wires the close and save buttons. Show activates the window, runs Awake itself if needed, and
 * selects the requested language through the same click handler the elements use. Each click
 * clears the previous highlight and records the new element in _lastSelected, which save reports
 * through OnSave before hiding the window.
 */
using Assets.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CommunityEditLangWindowView : MonoBehaviour
{
    [SerializeField]
    private UIButton _close;
    [SerializeField]
    private UIButton _save;
    [SerializeField]
    private UIGrid _grid;

    public event Action OnClose;
    public event Action<SystemLanguage> OnSave;

    private Dictionary<SystemLanguage, CommunityLangSelectElementView> _langs;
    private GameObject _langElemPrefab;
    private static string _langElemPrefabName = "LanguageSelectElemView";
    private CommunityLangSelectElementView _lastSelected;
    /// <summary>
    /// Guards Awake so the grid is filled only once, whether Unity runs it on activation or Show
    /// calls it directly.
    /// </summary>
    private bool _awakeIsCalled;

    private void Awake()
    {
        if (_awakeIsCalled)
            return;

        _langElemPrefab = Resources.Load<GameObject>(_langElemPrefabName);

        if (_langs == null)
            _langs = new Dictionary<SystemLanguage, CommunityLangSelectElementView>();

        var panel = _grid.GetComponentInParent<UIPanel>();

        for (int i = 0; i < LanguageCustomSettings.SystemLanguageLinks.Count; i++)
        {
            var boundPair = LanguageCustomSettings.SystemLanguageLinks.ElementAt(i);
            var elem = NGUITools.AddChild(_grid.gameObject, _langElemPrefab);
            var elemView = elem.GetComponent<CommunityLangSelectElementView>();

            var selfSprite = elem.GetComponent<UISprite>();
            if (selfSprite != null && panel != null)
            {
                // Lifts each element above the owning panel: the root sprite gets panel depth + 1,
                // and the child widgets are then offset by that depth, which keeps their relative
                // order.
                selfSprite.depth = panel.depth + 1;
                var otherWidgets = elem.GetComponentsInChildren<UIWidget>(true);
                if (otherWidgets != null)
                {
                    foreach (var widget in otherWidgets)
                    {
                        widget.depth = selfSprite.depth + widget.depth;
                    }
                }
            }

            // The element matching the current NGUI localization starts selected and becomes
            // _lastSelected.
            var value = Localization.language.Equals(boundPair.Value.NGUILangValue);
            elemView.SetView(value, boundPair.Key);

            if (value)
            {
                _lastSelected = elemView;
            }

            // Dictionary.Add throws if two links share the same SystemLanguage key.
            _langs.Add(boundPair.Key, elemView);
            // Removing before adding keeps exactly one subscription per element.
            elemView.OnClicked -= HandleOnElemClick;
            elemView.OnClicked += HandleOnElemClick;
        }

        _grid.repositionNow = true;

        _close.onClick.Clear();
        _close.onClick.Add(new EventDelegate(HandleOnCloseClicked));

        _save.onClick.Clear();
        _save.onClick.Add(new EventDelegate(HandleOnSaveClicked));

        _awakeIsCalled = true;
    }

    public void Show(SystemLanguage selectedButton)
    {
        _grid.repositionNow = true;
        gameObject.SetActive(true);

        // Awake does not run while a parent is inactive, so in that case the list is built here,
        // before the lookup below needs _langs.
        if (!_awakeIsCalled)
        {
            Awake();
        }

        CommunityLangSelectElementView elemView = null;

        // A language with no element leaves the current selection unchanged.
        if (_langs.TryGetValue(selectedButton, out elemView))
        {
            HandleOnElemClick(elemView);
        }
    }

    private void HandleOnCloseClicked()
    {
        gameObject.SetActive(false);

        if (OnClose != null)
        {
            OnClose();
        }
    }

    private void HandleOnSaveClicked()
    {
        gameObject.SetActive(false);

        if (OnSave != null)
        {
            // With nothing selected, English is reported.
            OnSave(_lastSelected != null ? _lastSelected.Language : SystemLanguage.English);
        }
    }

    private void HandleOnElemClick(CommunityLangSelectElementView elemView)
    {
        if (_lastSelected != null)
        {
            _lastSelected.SetView(false, _lastSelected.Language);
        }

        elemView.SetView(true, elemView.Language);
        _lastSelected = elemView;
    }
}

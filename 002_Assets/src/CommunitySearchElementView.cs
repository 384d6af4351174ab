/*
 * One row of the crew search results: the crew's icon, title, language flag, member count and
 * the level needed to join. Tapping the row raises OnCommunityClicked with the crew shown.
 */
using Assets.Common;
using Assets.Entities;
using System;
using UnityEngine;

public class CommunitySearchElementView : MonoBehaviour
{
    [SerializeField]
    private UIButton _button;

    [SerializeField]
    private CommunityIconView _iconView;

    [SerializeField]
    private UILabel _title;

    [SerializeField]
    private UISprite _languageFlag;

    [SerializeField]
    private UILabel _membersCount;

    [SerializeField]
    private UILabel _minLevel;

    private CommunityItem _community;

    public event Action<CommunityItem> OnCommunityClicked;

    private void Awake()
    {
        _button.onClick.Clear();
        _button.onClick.Add(new EventDelegate(HandleOnClicked));
    }

    /// <summary>
    /// index is the zero-based place of the row in the results.
    /// </summary>
    public void SetView(int index, CommunityItem community)
    {
        _community = community;
        gameObject.name = "CommunitySearchElement" + index.ToString("D4");

        _iconView.SetIconView(community.Icon);
        _title.text = community.Title;
        _languageFlag.spriteName = LanguageCustomSettings.TryToGetLangData(community.Language).FlagIconName;
        int membersCount = community.Members != null ? community.Members.Count : 0;
        _membersCount.text = string.Format("{0}/{1}", membersCount, community.MaxPlayersCount);
        _minLevel.text = community.MinLevelToJoin.ToString();
    }

    private void HandleOnClicked()
    {
        if (OnCommunityClicked != null && _community != null)
        {
            OnCommunityClicked(_community);
        }
    }
}

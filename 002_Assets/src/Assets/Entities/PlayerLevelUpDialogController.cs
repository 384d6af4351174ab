/*
 * Level-up dialog controller, created through CreateDialog with the coin and crystal reward. It
 * loads its prefabs from Resources. Once instantiated, it fills in the level, the reward, a
 * character picture and a paged grid of the types available on the current level, then starts the
 * animation and the sound. The Next button animates the grid out, moves to the next page and
 * animates it in. The confirm button hands out the reward and closes. The reward amounts are
 * zeroed once dropped, so ClearDialog, which also collects, never pays twice.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Dialog of a new player level: the level, its coins and crystals reward, the things opened
    /// on it (page by page).
    /// </summary>
    public class PlayerLevelUpDialogController : DialogController
    {
        private LevelUpDialogPanel _panel;
        private LevelUpAnimation _animation;
        private GameObject _itemPrefab;
        private CharacterBaseController _character;
        private List<Assets.Arch.Mvc.Type> _openedTypes;
        private int _pageIndex;
        private int _coinsReward;
        private int _crystallsReward;

        private PlayerLevelUpDialogController(LevelUpDialog item, int coinsReward, int crystallsReward)
            : base(item, Toolbox.Instance.UserInterfacesManagerController)
        {
            // The private constructor forces creation through CreateDialog; the parent is the
            // user-interface manager controller.
            Prefab = Resources.Load<GameObject>("LevelUpDialog");
            _itemPrefab = Resources.Load<GameObject>("LevelUpDialogItem");
            _coinsReward = coinsReward;
            _crystallsReward = crystallsReward;
        }

        public static PlayerLevelUpDialogController CreateDialog(LevelUpDialog item, int coinsReward, int crystallsReward)
        {
            return new PlayerLevelUpDialogController(item, coinsReward, crystallsReward);
        }

        public override bool Instantiate()
        {
            // Panel lookups, filling and event linking run only when the base controller has
            // created the object.
            bool result = base.Instantiate();
            if (result)
            {
                _panel = GameObject.GetComponentInChildren<LevelUpDialogPanel>();
                _animation = GameObject.GetComponentInChildren<LevelUpAnimation>();
                FillDialog();
                LinkEvents();
                _animation.StartAnimation();
                Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioEffectsController.LevelUp);
            }
            return result;
        }

        private void FillDialog()
        {
            var toolbox = Toolbox.Instance;
            _panel.LevelLabel.text = toolbox.PlayerObserverData.PlayerData.Level.ToString();
            _panel.CoinsCountLabel.text = _coinsReward.ToString();
            _panel.CrystallsCountLabel.text = _crystallsReward.ToString();

            CharacterItem character = toolbox.DynamicData.CharacterItems.FindCharacter(1);
            // Without that character, the picture is left as it is and no character controller is
            // kept for cleanup.
            if (character != null)
            {
                _character = character.CreateDialogController(this);
                _character.Instantiate();
                _character.PlayAnimation(CharacterType.SpecialAnimationActions[CharacterSpecialAnimationType.RenLevelUp]);
                _panel.CharacterTexture.mainTexture = _character.AsTexture();
            }

            _openedTypes = toolbox.AdminData.FindAllTypesAvailableOnCurrentLevel();
            _pageIndex = 0;
            FillPage();
        }

        private int PageSize
        {
            get
            {
                int perLine = _panel.UnblockedItemsGrid.maxPerLine;
                // Example: 4 per line and MaxRowsCount 2 give pages of 8; a grid with no per-line
                // limit puts every type on one page.
                return perLine > 0 ? perLine * LevelUpAnimation.MaxRowsCount : _openedTypes.Count;
            }
        }

        private void FillPage()
        {
            var grid = _panel.UnblockedItemsGrid;
            for (int i = grid.transform.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(grid.transform.GetChild(i).gameObject);
            }

            int pageSize = PageSize;
            int first = _pageIndex * pageSize;
            for (int i = first; i < _openedTypes.Count && i < first + pageSize; i++)
            {
                var itemView = NGUITools.AddChild(grid.gameObject, _itemPrefab).GetComponent<LevelUpDialogItemBehaviour>();
                itemView.ItemSprite.spriteName = _openedTypes[i].PrefabForUIName;
                itemView.ItemName.text = Localization.Get(_openedTypes[i].Name);
            }
            grid.Reposition();
            // Example: with 19 types and pages of 8, page 0 shows items 0–7 along with the Next
            // button, and page 2 shows items 16–18 and hides it because 24 is not below 19.
            _panel.NextButton.gameObject.SetActive(first + pageSize < _openedTypes.Count);
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            _panel.ConfirmButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                CollectReward();
                Close();
            }));
            _panel.NextButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                // The page is advanced only in the callback after the outgoing animation, so the
                // old items stay visible while they move.
                _animation.MakeGongsMoving(_panel.UnblockedItemsGrid, false, () =>
                {
                    _pageIndex++;
                    FillPage();
                    _animation.MakeGongsMoving(_panel.UnblockedItemsGrid);
                });
            }));
            _panel.ShareButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                string level = Toolbox.Instance.PlayerObserverData.PlayerData.Level.ToString();
                // Shares the level-up with the localized name and description, each formatted with
                // the current level.
                Toolbox.Instance.AllSocialNetworksManager.FacebookManager.API_ShareEvent(
                    string.Format(Localization.Get("share_level_up_name"), level),
                    string.Format(Localization.Get("share_level_up_description"), level), "http://share-host.example/share/level_up.jpg");
            }));
        }

        public override void UnLinkEvents()
        {
            // Clear removes every delegate on these buttons, not only those added in LinkEvents.
            _panel.ConfirmButton.onClick.Clear();
            _panel.NextButton.onClick.Clear();
            _panel.ShareButton.onClick.Clear();
            base.UnLinkEvents();
        }

        private void CollectReward()
        {
            var toolbox = Toolbox.Instance;
            if (_coinsReward > 0)
            {
                // Each reward is dropped from its icon's position on the panel; a zero or negative
                // amount drops nothing.
                toolbox.RequirementsManager.DropAndCollect(new Requirement(toolbox.AdminData.ResourceTypes.CoinsType, _coinsReward), _panel.CoinsIcon.position, false);
            }
            if (_crystallsReward > 0)
            {
                toolbox.RequirementsManager.DropAndCollect(new Requirement(toolbox.AdminData.ResourceTypes.CrystallsType, _crystallsReward), _panel.CrystallsIcon.position, false);
            }
            // Zeroing makes any later call drop nothing, so collecting from the confirm button and
            // again in ClearDialog pays only once.
            _coinsReward = 0;
            _crystallsReward = 0;
        }

        protected override void ClearDialog()
        {
            // Collects whatever is still unpaid, so a dialog cleared without the confirm button
            // still gives its reward.
            CollectReward();
            if (_animation != null)
            {
                _animation.Clear();
            }
            if (_character != null)
            {
                _character.Destroy();
                _character = null;
            }
            base.ClearDialog();
        }
    }
}

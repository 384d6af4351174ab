/*
 * Collects the inspector references for the altar dialog in one component: a shared title and
 * buttons, the gifts panel with its product grid and count submenu, the start-game panel, the
 * minigame field with its energy bar, and popup windows for the chests limit, base info, game end
 * and found chest. It has no logic of its own; other code reads and wires these fields.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class AltarDialogView : MonoBehaviour {
        [Header ("-------- Common part --------")]
        [Space (-10)]
        [Header ("Common")]
        public UILocalize TitleLabel;

        [Header ("Buttons")]
        public UIButton CloseButton;
        public UIButton InformationMinigameButton;

        [Header ("-------- GiftsPanelContent --------")]
        public UIButton InformationGiftsPanelButton;
        public GameObject GiftsPanel;
        public UIGrid ProductsGrid;
        public UIScrollView ProductsScrollView;
        /// <summary>
        /// Submenu for choosing how many units of a resource to give; its own class clamps the
        /// count and shows the energy.
        /// </summary>
        public AltarDialogGiftSubmenuView MovingSubmenu;

        [Header ("-------- Start Game Part --------")]
        [Space (-10)]
        [Header ("Common")]
        public UIPanel StartGamePanel;
        public UIButton StartGameButton;
        public UITexture StartGameTarsiTexture;
        public UISlider GiftPanelEnergyProgressBar;
        public UILabel GiftPanelEnergyCounter;

        [Header ("-------- Minigame Part --------")]
        public AltarMinigameFieldView MinigameField;
        public UIButton ShowGiftsPanelInMinigameButton;
        /// <summary>
        /// The minigame has its own energy slider and counter, separate from the gift panel's pair
        /// above.
        /// </summary>
        public UISlider InMinigameEnergyProgressBar;
        public UILabel InMinigameEnergyCounter;

        [Header ("-------- Popup panels --------")]
        [Space (-10)]
        [Header ("Minigame chests limit  popup message")]
        public GameObject ChestsLimitWindowObject;
        public UITexture ChestsLimitTarsiTexture;
        public UIButton ChestsLimitToTarsiButton;
        public UIButton ChestsLimitPlayAnywayButton;

        [Space (-10)]
            [Header("Minigame base info popup message")]
            public GameObject BaseInfoWindowObject;
            public UITexture BaseInfoTarsiTexture;
            public UIButton BaseInfoCloseButton;
        
        [Space (-10)]
        [Header ("Endgame subpanel")]
        public GameObject EndGameSubpanel;
        public UILabel BuyEnergyCountLabel;
        public UILabel WatchVideoCountLabel;
        public UITexture FinishGameCharacterTexture;
        public ButtonWithConfirmationAndCost EndGameBuyEnergyButton;
        public UIButton EndGameWatchAdsButton;
        public GameObject EndGameWatchAdsNoAdsLabelObject;
        public UIButton EndGameConfirmFinishGameButton;

        [Space (-10)]
        [Header ("Found chest panel")]
        public GameObject FoundChestSubpanel;
        public GameObject FoundChestPivot;
        public UIButton FoundChestToTarsiButton;

    }
}

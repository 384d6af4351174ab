/*
 * Follows the player through the tutorial: the stage the player is at comes from the player's
 * data and the order of stages from the admin data. An action of the current stage that the
 * server confirmed asks the server to move the player to the next stage; its answer switches the
 * stage. While a stage runs, the interface lets through what the stage needs; a stage that only
 * tells the player something is shown as a talk and is done when the talk is closed.
 */
using System;
using System.Collections.Generic;
using Message;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    public class TutorialManager
    {
        public enum SpecialData
        {
            ManufactureMill,
            ManufacturedProducibleStarch
        }

        public class SpecialBuildingData
        {
            public int Id;

            public SpecialBuildingData(int id)
            {
                Id = id;
            }
        }

        /// <summary>
        /// Admin ids of the building and the product that the tutorial's workshop stages use.
        /// </summary>
        public static readonly Dictionary<SpecialData, SpecialBuildingData> SpecialBuildingsData = new Dictionary<SpecialData, SpecialBuildingData>
        {
            { SpecialData.ManufactureMill, new SpecialBuildingData(1) },
            { SpecialData.ManufacturedProducibleStarch, new SpecialBuildingData(1) }
        };

        /// <summary>
        /// Stages that only tell the player something, and the character who tells it.
        /// </summary>
        private static readonly List<TutorialStageName> TellingStages = new List<TutorialStageName>
        {
            TutorialStageName.Tutorial_CoreTutorialComplete,
            TutorialStageName.Tutorial_ThereIsTheKitchen,
            TutorialStageName.Tutorial_TeaIntro_2,
            TutorialStageName.Tutorial_ThereIsTheCeremony,
            TutorialStageName.Tutorial_ThereIsTheRoadsideshop,
            TutorialStageName.Tutorial_ThereIsTheMarket
        };
        private const int TellingCharacterId = 1;

        private bool _stageTold;

        public event Action StageSwitchedSuccessfully;

        public bool WaitingForConfirmingSwitchStage { get; private set; }

        /// <summary>
        /// Where the tutorial places the workshop, and the cells it keeps free for it.
        /// </summary>
        public Vector3 WorkshopPosition { get; private set; }
        public Dictionary<SpecialData, List<Vector3>> BlockingCellsGroups { get; private set; }

        public TutorialManager()
        {
            WorkshopPosition = new Vector3(0, 0, 0);
            BlockingCellsGroups = new Dictionary<SpecialData, List<Vector3>>
            {
                { SpecialData.ManufactureMill, new List<Vector3>() }
            };
        }

        private AdminData.TutorialStage CurrentStage
        {
            get
            {
                var toolbox = MonoSingleton<Toolbox>.Instance;
                if (toolbox.AdminData == null || toolbox.PlayerObserverData == null || toolbox.PlayerObserverData.PlayerData == null)
                {
                    return null;
                }
                return toolbox.PlayerObserverData.PlayerData.TutorialStageData;
            }
        }

        public bool IsTutorialStageNow
        {
            get { return MonoSingleton<Toolbox>.Instance.isNormalModeActive && CurrentStage != null && !IsTutorialComplete; }
        }

        /// <summary>
        /// The player's stage is the tutorial's last one or a stage after it.
        /// </summary>
        public bool IsTutorialComplete
        {
            get { return CurrentStage != null && CurrentStage.Id >= TutorialStageName.Tutorial_TutorialComplete; }
        }

        /// <summary>
        /// The server confirmed an action of the stage: when it is the current stage, the player
        /// moves on once the server agrees.
        /// </summary>
        public void ActionConfirmedByServer(TutorialStageName stageName)
        {
            var stage = CurrentStage;
            if (stage != null && stage.Id == stageName && !WaitingForConfirmingSwitchStage)
            {
                WaitingForConfirmingSwitchStage = true;
                var message = new PlayerDataMessage_Proto
                {
                    Function = PlayerDataFunction.PLAYER_DATA_TUTORIAL_STAGE_UP,
                    TutorialStageName = (int)stageName
                };
                RPCDispatcher.Instance.SendDataMessage(MessageModule.PLAYER_DATA, message);
            }
        }

        public void IncreaseStageServerAnswer(TutorialStageName newStageName)
        {
            WaitingForConfirmingSwitchStage = false;
            MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.TutorialStage = (int)newStageName;

            if (StageSwitchedSuccessfully != null)
            {
                StageSwitchedSuccessfully();
            }

            ExecuteCurrentStage();
        }

        /// <summary>
        /// Shows the stage the player is at where it only tells something; the player does the
        /// others' actions, which confirm them.
        /// </summary>
        public void ExecuteCurrentStage()
        {
            var stage = CurrentStage;
            if (IsTutorialStageNow && TellingStages.Contains(stage.Id) && !_stageTold && !WaitingForConfirmingSwitchStage)
            {
                TellStage(stage.Id);
            }
            SystemInformationController.Debug("Tutorial stage: " + (stage != null ? stage.Id.ToString() : "none"), false);
        }

        private void TellStage(TutorialStageName stageName)
        {
            var phrase = new TalkItem(TellingCharacterId, stageName.ToString());
            DialogController dialog;
            if (stageName == TutorialStageName.Tutorial_TeaIntro_2)
            {
                dialog = TutorialTeaIntro2Controller.CreateDialog(new TeaIntro2Item(phrase));
            }
            else
            {
                dialog = TalkController.CreateDialog(new TalkDialogItem(phrase));
            }
            dialog.AddCloseCallback(() =>
            {
                _stageTold = false;
                ActionConfirmedByServer(stageName);
            });
            _stageTold = dialog.Instantiate();
        }
    }
}

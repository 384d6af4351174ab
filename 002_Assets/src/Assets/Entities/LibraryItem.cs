/*
 * Models one library building on the client and runs its restoration and tea-recipe actions as
 * request and answer pairs. Each public action either spends resources through RequirementsManager
 * first or goes straight to a private query that sends a LibraryMessage_Proto to the LIBRARY
 * module. A matching ServerAnswer method, called when the reply arrives, applies the change to
 * State, StartTimeForRestore and the restore timer. Every request that calls MakeBlock(true) is
 * paired with MakeBlock(false) in its answer. Listeners learn of changes through the Update,
 * TempleRestored, OnTeaChipPastedToRecepie and OnTeaAssebled events, and State becomes RESTORING
 * on the start answer and COMPLETE on the restore answer.
 */
using Assets.Arch.Interop.Timers;
using Assets.Arch.Interop;
using Assets.Common;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    /// <summary>
    /// Ресурсо-генерирующее здание.
    /// </summary>
    public class LibraryItem : TempleItem, ICalculate
    {
        private int _type;
        /// <summary>
        /// Row index into DynamicData.TotemItems, read by the TotemItem property on each access.
        /// </summary>
        private int _totemId;

        /// <summary>
        /// Zone cells that also lie on the characters grid; stays empty until
        /// CalculatePositionAround runs, which happens in the restore answer.
        /// </summary>
        public List<Vector3> PositionsAroundTemple = new List<Vector3>();

        /// <summary>
        /// Listener armed by CalculateRestoringTimer that fires when restoration time runs out;
        /// kept so it can be removed before re-arming, on boost and on completion.
        /// </summary>
        private TimerListener _currentRestoringTimer;

        /// <summary>
        /// Starts empty for every instance; nothing in this class adds to it.
        /// </summary>
        public Dictionary<TeaSubtype, List<int>> NewTeasGotten;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public LibraryItem(LibraryItem_Proto libraryRoomItem)
        {
            Id = libraryRoomItem.Id;
            Position = new Vector3(libraryRoomItem.Position);
            StartTimeForRestore = libraryRoomItem.StartTimeForRestore;
            State = libraryRoomItem.State;
            _totemId = libraryRoomItem.Totem;
            _type = libraryRoomItem.Type;
            NewTeasGotten = new Dictionary<TeaSubtype, List<int>>();
        }

        public int Id
        {
            get;
            set;
        }

        public Vector3 Position
        {
            get;
            set;
        }

        public StructureState State
        {
            get;
            set;
        }

        public int StartTimeForRestore
        {
            get; 
            set;
        }

        /// <summary>
        /// Raised by MakeUpdate after each state change and when the restore timer expires, so
        /// views can redraw.
        /// </summary>
        public event System.Action Update;

        /// <summary>
        /// Raised once the server confirms completion, carrying the totem start time from that
        /// answer.
        /// </summary>
        public event System.Action<int> TempleRestored;

        public event System.Action<TeaChipItem> OnTeaChipPastedToRecepie;

        public event System.Action<TeaItem> OnTeaAssebled;

        public LibraryType LibraryRoomType
        {
            get
            {                
                // Read from shared admin data on each access rather than stored per instance.
                return Toolbox.Instance.AdminData.LibraryRoomType;
            }
        }

        public TotemItem TotemItem
        {
            get
            {
                return Toolbox.Instance.DynamicData.TotemItems.Rows[_totemId];
            }
        }

        public bool IsRestored
        {
            get
            {
                // Only COMPLETE counts: RESTORING with no time left is still not restored until
                // the server answers.
                return State == StructureState.COMPLETE;
            }
        }

        public int TimeToFinishRestore
        {
            get
            {
                // Outside RESTORING the result is -1, which CalculateRestoringTimer treats as no
                // timer; inside it, the remaining time comes from the start time and the type's
                // TimeForRestore, and the NVT treats zero or less as finished.
                if (State == StructureState.RESTORING)
                {
                    return TimeUtils.CalculateTimeToFinish(StartTimeForRestore, LibraryRoomType.TimeForRestore);
                }
                else
                {
                    return -1;
                }
            }
        }
        /// <summary>
        /// Получает ресурсо-генерирующий контроллер.
        /// </summary>
        public LibraryController GetController()
        {
            // Builds a new controller on every call, so callers that need one shared instance must
            // keep it.
            return new LibraryController(this);
        }


        /// <summary>
        /// Начать реставрацию.
        /// </summary>
        public void StartRestoring()
        {         
            // The server query and the block sit in the callback handed to Spend, so they happen
            // only when Spend invokes it; StartRestoring itself is passed as the last argument.
            Toolbox.Instance.RequirementsManager.Spend(LibraryRoomType.TollForRestore, null,
            () =>
            {
                StartRestoreServerQuery();
                MakeBlock(true);
            }, StartRestoring);
        }

        public void RestoringStartedServerAnswer(int startTime)
        {
            // The start time and State are set before Update listeners run and before the timer is
            // armed, so both read the server's values.
            StartTimeForRestore = startTime;
            State = StructureState.RESTORING;
            MakeUpdate();
            CalculateRestoringTimer();
            MakeBlock(false);

            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_LibraryRestore);
        }

        private void CalculateRestoringTimer()
        {
            // Outside RESTORING this is -1 and no timer is set; a value of 30 arms a listener that
            // fires after 30 timer units.
            int timeToFinish = TimeToFinishRestore;
            if ( timeToFinish >= 0 )
            {
                // Removing the old listener first keeps this code path to at most one restore
                // timer per library.
                if (_currentRestoringTimer != null)
                    TimerDispatcher.Instance.RemoveListener(_currentRestoringTimer);
                _currentRestoringTimer = TimerDispatcher.Instance.AddListner(timeToFinish, CompleteRestoringAfterTime);
            }
        }

        /// <summary>
        /// Закончить ресотрацию после того как время истечет.
        /// </summary>
        private void CompleteRestoringAfterTime()
        {
            // Only raises Update; State stays RESTORING until Restore is called and
            // RestoreServerAnswer arrives.
            MakeUpdate();
        }

        /// <summary>
        /// Ускорить ресторацию.
        /// </summary>
        public void BoostRestoring()
        {
            // Does nothing outside RESTORING.
            if (State == StructureState.RESTORING)
            {
                Action boostAction = () =>
                {
                    BoostRestoreServerQuery();
                    MakeBlock(true);
                };
                // Crystals are charged only outside tutorial stages and when the boost cost of the
                // remaining time is positive; otherwise the query goes out at no cost.
                // CalculateBoostCost is evaluated twice, once for the test and once for the price.
                if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow &&
                    Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinishRestore) > 0)
                    Toolbox.Instance.RequirementsManager.Spend(
                        new Requirement(
                            Toolbox.Instance.AdminData.ResourceTypes.CrystallsType,
                            Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinishRestore)), null,
                        boostAction, null);
                else
                {
                    boostAction();
                }
            }
        }

        public void BoostRestoringServerAnswer(int newStartTime)
        {
            // Remaining time is measured with the old start time before it is overwritten, so the
            // analytics event reports how much time the boost skipped.
            int timeBoosted = TimeUtils.CalculateTimeToFinish(StartTimeForRestore, LibraryRoomType.TimeForRestore);
            StartTimeForRestore = newStartTime;
            // The old expiry listener is dropped because it was timed from the old start.
            TimerDispatcher.Instance.RemoveListener(_currentRestoringTimer);
            MakeUpdate();
            MakeBlock(false);
            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_LibraryRestoring, timeBoosted, "Library");
        }

        public override void Restore()
        {
            // Blocks, asks the server to complete and stops any drag in progress; the state change
            // waits for RestoreServerAnswer, which is also where base.Restore is finally called.
            MakeBlock(true);
            CompleteRestoreServerQuery();
            Toolbox.Instance.UserInterfacesManager.StopAllDraggingProcesses();
        }

        public void RestoreServerAnswer(int totemStartTime)
        {
            // COMPLETE is set and the timer removed before listeners are notified, so IsRestored
            // reads true inside Update and TempleRestored handlers.
            State = StructureState.COMPLETE;
            TimerDispatcher.Instance.RemoveListener(_currentRestoringTimer);
            MakeUpdate();
            if (TempleRestored != null)
                TempleRestored(totemStartTime);
            // The library's zone cells become travel targets for characters; the same zone feeds
            // CalculatePositionAround just below.
            Toolbox.Instance.DynamicData.CharacterItems.AddZoneCellsToAvailablePlacesForTraveling(LibraryRoomType.Zone);

            CalculatePositionAround();
            MakeBlock(false);
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Sound_of_grade");
            base.Restore();
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(Toolbox.Instance.AchievementManager.AchievementId_RestoreLibrary, 1);
            AnalyticManager.SendRestoreAnalytic(AnalyticEventSubtype.Restore_Library, LibraryRoomType.TollForRestore, LibraryRoomType.RewardForRestore, "Library");


            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_LibraryRestore);
            Toolbox.Instance.TutorialManager.ExecuteCurrentStage();
        }

        public void PlaceTeaChip(int chipItemId)
        {
            PlaceTeaChipServerQuery(chipItemId);
        }

        public void PlaceTeaChipServerAnswer(int chipItemId)
        {
            TeaChipItem teaChipItem;
            // An unknown chip id is ignored and no event is raised.
            if (Toolbox.Instance.PlayerObserverData.TeaChipItems.Rows.TryGetValue(chipItemId, out teaChipItem))
            {
                teaChipItem.OnCentralPanel = true;
                if (OnTeaChipPastedToRecepie != null)
                    OnTeaChipPastedToRecepie(teaChipItem);
            }
        }

        public void AssembleTea(int teaItemId)
        {
            AssembleTeaServerQuery(teaItemId);
        }

        public void AssembleTeaServerAnswer(TeaItem teaItem)
        {
            Toolbox.Instance.AchievementManager.AssemblyTeaResipe(teaItem.TeaType.TeaSubtype);
            // The task analytics event reports zero hard and soft currency change, with no
            // description or resources.
            AnalyticManager.SendEvent(AnalyticEventTable.task_completes, new KeyValuePair<string, object>[]
            {
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.AssembleTeaRecipe.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), null),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), 0),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), 0)
            });

            // Marked opened before OnTeaAssebled fires, so handlers see the updated flag.
            teaItem.IsOpened = true;
            if (OnTeaAssebled != null)
                OnTeaAssebled(teaItem);

            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_LibraryAssembleTeaRecipe);
        }

        public void CalculatePositionAround()
        {
            // A new list replaces the old one, so references taken earlier keep the previous
            // contents.
            PositionsAroundTemple = new List<Vector3>();
            List<Vector3> cells = Toolbox.Instance.AdminData.ZoneTypes.Rows[LibraryRoomType.Zone].Cells;
            for (int i = 0; i < cells.Count; i++)
            {
                Vector3 position = cells[i];
                // Only zone cells present on the characters grid are kept; zone cells A, B and C
                // with only A and C on the grid give [A, C].
                if (Toolbox.Instance.StaticData.SceneType.CharactersGrid.CellCoordinates.Contains(position))
                {
                    PositionsAroundTemple.Add(position);
                }
            }
        }

        #region ServerQueries

        /// <summary>
        /// The start, boost and complete requests carry only the function code; the chip and tea
        /// requests also send this library's Id and the chosen item id.
        /// </summary>
        private void StartRestoreServerQuery()
        {
            LibraryMessage_Proto msg = new LibraryMessage_Proto
            {
                Function = LibraryFunction.LIBRARY_START_RESTORE,
            };
            UnityEngine.Debug.Log("Start send message START RESTORE LIBRARY");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LIBRARY, msg);
        }

        private void BoostRestoreServerQuery()
        {
            LibraryMessage_Proto msg = new LibraryMessage_Proto
            {
                Function = LibraryFunction.LIBRARY_ACCELERATE_RESTORE,
            };
            UnityEngine.Debug.Log("Start send message BOOST RESTORE LIBRARY");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LIBRARY, msg);
        }

        private void CompleteRestoreServerQuery()
        {
            LibraryMessage_Proto msg = new LibraryMessage_Proto
            {
                Function = LibraryFunction.LIBRARY_COMPLETE_RESTORE,
            };
            UnityEngine.Debug.Log("Start send message COMPLETE RESTORE LIBRARY");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LIBRARY, msg);
        }

        private void PlaceTeaChipServerQuery(int chipItemId)
        {
            LibraryMessage_Proto msg = new LibraryMessage_Proto
            {
                Function = LibraryFunction.LIBRARY_PLACE_TEA_CHIP,
                Id = Id,
                ChipId = chipItemId,
            };
            UnityEngine.Debug.Log("Start send message PLACED TEA CHIP");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LIBRARY, msg);
        }

        private void AssembleTeaServerQuery(int teaItemId)
        {
            LibraryMessage_Proto msg = new LibraryMessage_Proto
            {
                Function = LibraryFunction.LIBRARY_ASSEMBLE_TEA,
                Id = Id,
                TeaId = teaItemId,
            };
            UnityEngine.Debug.Log("Start send message ASSEMBLE TEA");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LIBRARY, msg);
        }
        #endregion
        public void MakeUpdate()
        {
            // The null check skips raising when nobody has subscribed.
            if (Update != null)
                Update();
        }

        #region ICalculate

        public void CalculateData()
        {
            
        }

        #endregion
    }
}

using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Entities;

namespace Assets.Entities {
    /// <summary>
    /// Recipe type built from a proto: the resources it consumes (Toll) and produces (Production)
    /// become Requirement lists, plus an Id and a production time. Its main resource is the first
    /// produced resource whose genesis type is MANUFACTURED_RESOURCE, found lazily and cached by
    /// FindMainResource. Level gating and the UI and scene prefab names all read from that main
    /// resource. The nested Comparer orders types with opened ones before locked ones, then by
    /// unlock level, and during the tutorial puts the starch producible first.
    /// </summary>
    public class ProducibleType : Type {
        public class Comparer : IComparer<ProducibleType> {
            public int Compare(ProducibleType x, ProducibleType y) {
                var result = 0;
                // A null on either side yields -1, so Compare(null, x) and Compare(x, null) both
                // say the first argument is smaller.
                if (x == null) {
                    result = -1;
                } else if (y == null) {
                    result = -1;
                } else {
                    if (x.IsOpened) {
                        if (y.IsOpened) {
                            // Both opened means the lower unlock level comes first; for example,
                            // levels 3 and 7 give -4, so x sorts first.
                            result = x.MainResourceLevelAvaliable - y.MainResourceLevelAvaliable;
                        } else {
                            result = -1;
                        }
                    } else if (y.IsOpened) {
                        // x locked and y opened puts y first; two locked types fall through to the
                        // same level difference.
                        result = 1;
                    } else {
                        result = x.MainResourceLevelAvaliable - y.MainResourceLevelAvaliable;
                    }

                    // The tutorial rule overrides the level ordering, so the starch producible
                    // sorts before any other.
                    if (Toolbox.Instance.TutorialManager.IsTutorialStageNow) {
                        var starchId = TutorialManager.SpecialBuildingsData[TutorialManager.SpecialData.ManufacturedProducibleStarch].Id;
                        if (x.Id == starchId && y.Id != starchId) {
                            result = -1;
                        } else if (y.Id == starchId && x.Id != starchId) {
                            result = 1;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Shared comparer instance; Comparer holds no state of its own.
        /// </summary>
        public static Comparer ComparerInstance = new Comparer();
        /// <summary>
        /// Cached by FindMainResource; it stays null if no manufactured resource is produced.
        /// </summary>
        private Requirement _mainResource;
        private ResourceType _mainResourceType;

        public ProducibleType(Producible_Proto producibleType) {
            // A null proto is replaced by a default one rather than rejected.
            if (producibleType == null) {
                producibleType = new Producible_Proto();
            }

            Id = producibleType.Id;
            Name = producibleType.Name;
            ProducingResources = new List<Requirement>();
            for (var i = 0; i < producibleType.Production.Count; i++) {
                ProducingResources.Add(new Requirement(producibleType.Production[i]));
            }

            ProducingTime = producibleType.TimeForProduce;

            RequieringResources = new List<Requirement>();
            for (var i = 0; i < producibleType.Toll.Count; i++) {
                RequieringResources.Add(new Requirement(producibleType.Toll[i]));
            }
        }

        public int Id { get; set; }

        public List<Requirement> RequieringResources { get; set; }

        public List<Requirement> ProducingResources { get; set; }

        public int ProducingTime { get; set; }

        public int MainResourceLevelAvaliable {
            get {
                FindMainResource();
                return _mainResourceType.LevelAvaliable;
            }
        }

        public bool IsOpened {
            get {
                FindMainResource();
                // A type is opened when its unlock level is at most the player's level; for
                // example, unlock level 5 with a player at level 5 gives true.
                return MainResourceLevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level;
            }
        }

        public override bool BecomesAvaliableOnPlayerLevelWithOffset(int levelOffset) {
            FindMainResource();
            // True only on exact equality: with offset 1, a type unlocking at level 6 matches a
            // level-5 player.
            return MainResourceLevelAvaliable == Toolbox.Instance.PlayerObserverData.PlayerData.Level + levelOffset;
        }

        public string PrefabForUIName {
            get {
                FindMainResource();
                // Unlike the level getters, these check for a missing main resource and return
                // null after a debug message.
                if (_mainResourceType != null) {
                    return _mainResourceType.PrefabForUIName;
                } else {
                    SystemInformationController.Debug("Thre is no producible resource!");
                    return null;
                }
            }
        }

        public string PrefabForSceneName {
            get {
                FindMainResource();
                if (_mainResourceType != null) {
                    return _mainResourceType.PrefabForSceneName;
                } else {
                    SystemInformationController.Debug("Thre is no producible resource!");
                    return null;
                }
            }
        }

        public Requirement FindMainResource() {
            // The scan runs only while nothing is cached, so when no manufactured resource exists
            // it repeats on each call.
            if (_mainResource == null) {
                foreach (var producingResource in ProducingResources) {
                    var resoure = producingResource.ResourceType;
                    // The first match wins, and later manufactured outputs are ignored.
                    if (resoure.GenesisType == ResourceSubtypes.MANUFACTURED_RESOURCE ) {
                        _mainResource = producingResource;
                        _mainResourceType = resoure;
                        break;
                    }
                }
            }

            return _mainResource;
        }
    }
}

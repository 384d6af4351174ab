/*
 * Builds and runs the scene root: it either rebuilds a saved hierarchy of scene objects or creates
 * empty named parents, then attaches input, a background collider, the main camera and three
 * looping wind sounds. Placing an object goes through CanBePlaced. OccupyCellsAtPosition then
 * records the object in a grid's occupancy map, gives its renderers a sorting order from its cell
 * position, and sets a z that follows that order. ChangeWindVolume listens to size and camera-zoom
 * events and cross-fades the wind sources by orthographic size. Destroy unlinks those events and
 * frees the hierarchy while keeping the camera.
 */
using UnityEngine;
using Assets.Common;
using Assets.Arch.Mvc;
using Assets.Common.CameraScripts;
using System.Collections.Generic;
using System.Linq;
using System;
using Assets.Arch.Events;
using Vector3 = Assets.Common.Vector3;
using Event = Assets.Arch.Events.Event;
using Type = System.Type;

namespace Assets.Entities
{
    public class SceneController : Controller
    {
        public const string GameObjectName = "SceneObjectsMainParent";
        public const string IndependentSceneObjectsParentName = "IndependentObjects";
        public const string BackgroundSpritesName = "BackgroundBigSprites";
        public const string WaterObjectsName = "WaterObjects";
        public const string TilesObjectsName = "Tiles";
        public const string ObjectToResortInGameName = "ObjectsToResortInGame";
        public const string ZonesParentName = "ZonesParent";

        private const string _backgroundObjectName = "Background";
        private const string _parentForCharactersName = "ParentForCharacters";
        private const string _birdEyeMapObjectName = "BirdEyeMapBackground";
        public const string BlockingZoneObjectsParentName = "BlockingZoneObjects";
        public const string BackgroundCollliderLayerName = "BackgroundCollider";

        /// <summary>
        /// Names of scene objects whose whole loaded subtree gets grid-based sorting in LoadObject.
        /// </summary>
        private List<string> _parentsForResortingObjects;
        /// <summary>
        /// Set while LoadObject is inside one of those objects, so the children it loads
        /// recursively are resorted too.
        /// </summary>
        bool _resortingModeNow;

        /// <summary>
        /// Start value for the minimum search in SetSortingLayerAtPosition and the offset
        /// GetZBySortingOrder adds before scaling.
        /// </summary>
        const int _maxSortingOrder = int.MaxValue;

        public GameObject IndependentObjectsParent { get; protected set; }
        public GameObject BackgroundSpritesParent { get; protected set; }
        public GameObject WaterObjectsParent { get; protected set; }
        public GameObject TilesObjectsParent { get; protected set; }
        public GameObject ObjectToResortInGameParent { get; protected set; }
        public GameObject ZonesParent { get; protected set; }
        public GameObject Background { get; protected set; }
        public GameObject ParentForCharacters { get; protected set; }

        /// <summary>
        /// Sorting order given to the lowest renderer of an object at cell (0,0); the constructor
        /// lowers it by the root's own tile offset.
        /// </summary>
        int _baseSortingOrder = int.MaxValue / 2;
        /// <summary>
        /// Sorting step per unit of X+Y, so cell (3,4) sits 700 below the base.
        /// </summary>
        int _deltaSortingTile = 100;

        CameraMovementController _cameraMovement;

        public InputManager SceneInputManager;

        public SceneController(SceneItem item, Controller parent) : base(item, parent)
        {
            _parentsForResortingObjects = new List<string>() { ObjectToResortInGameName, ZonesParentName };

            // With saved objects, the first entry is the root: LoadObject rebuilds it together
            // with its children, and the named parents are then found by name rather than created.
            if (item.Type.IndependentSceneObjects != null && item.Type.IndependentSceneObjects.Count > 0)
            {
                var e = item.Type.IndependentSceneObjects[0];
                LoadObject(e);
                GameObject = GameObject.Find(e.ObjectName);
                IndependentObjectsParent = GameObject.Find(IndependentSceneObjectsParentName);
                BackgroundSpritesParent = GameObject.Find(BackgroundSpritesName);
                WaterObjectsParent = GameObject.Find(WaterObjectsName);
                TilesObjectsParent = GameObject.Find(TilesObjectsName);
                ObjectToResortInGameParent = GameObject.Find(ObjectToResortInGameName);
                ZonesParent = GameObject.Find(ZonesParentName);
                Background = GameObject.Find(e.ObjectName + "/" + IndependentSceneObjectsParentName + "/" + _backgroundObjectName);
                ParentForCharacters = GameObject.Find(e.ObjectName + "/" + IndependentSceneObjectsParentName + "/" + _parentForCharactersName);
            }
            else
            {
                // Without saved objects, an empty hierarchy is built: six parents under the root,
                // and Background and ParentForCharacters under IndependentObjects.
                GameObject = new GameObject(GameObjectName);

                IndependentObjectsParent = new GameObject(IndependentSceneObjectsParentName);
                IndependentObjectsParent.transform.parent = GameObject.transform;

                BackgroundSpritesParent = new GameObject(BackgroundSpritesName);
                BackgroundSpritesParent.transform.parent = GameObject.transform;

                WaterObjectsParent = new GameObject(WaterObjectsName);
                WaterObjectsParent.transform.parent = GameObject.transform;

                TilesObjectsParent = new GameObject(TilesObjectsName);
                TilesObjectsParent.transform.parent = GameObject.transform;

                ObjectToResortInGameParent = new GameObject(ObjectToResortInGameName);
                ObjectToResortInGameParent.transform.parent = GameObject.transform;

                ZonesParent = new GameObject(ZonesParentName);
                ZonesParent.transform.parent = GameObject.transform;

                Background = new GameObject(_backgroundObjectName);
                Background.transform.parent = IndependentObjectsParent.transform;

                ParentForCharacters = new GameObject(_parentForCharactersName);
                ParentForCharacters.transform.parent = IndependentObjectsParent.transform;
            }

            SceneInputManager = GameObject.AddComponent<InputManager>();
            var inputListener = GameObject.AddComponent<InputListener>();
            inputListener.SetMarkType(InputListener.MarkType.AlwaysAvailable);

            // Background is null when the loaded hierarchy has nothing at that path; the collider
            // and the camera borders are then skipped.
            if (Background != null)
            {
                var backgroundCollider = Background.AddComponent<BoxCollider2D>();
                Background.layer = LayerMask.NameToLayer(BackgroundCollliderLayerName);

                if (item.Type.IndependentSceneObjects.Count == 0)
                {
                    // No background sprite gives the collider its size: it spans the buildings grid and what the
                    // farthest camera shows beyond its edges.
                    var farest = Camera.main.GetComponent<CameraMovementController>().FarestOrtSize;
                    var field = new Bounds(GridUtils.CalculatePosition(item.Type.BuildingsGrid.CellCoordinates[0]), UnityEngine.Vector3.zero);
                    foreach (var cell in item.Type.BuildingsGrid.CellCoordinates)
                        field.Encapsulate(GridUtils.CalculatePosition(cell));
                    backgroundCollider.offset = field.center;
                    // Example: cells spanning x 0 to 10 and y 0 to 6, with FarestOrtSize 5 and
                    // aspect 1.5, give a box 25 by 16 centred on the grid.
                    backgroundCollider.size = new Vector2(field.size.x + 2 * farest * Camera.main.aspect, field.size.y + 2 * farest);
                }
            }

            // The camera becomes a child of the root, which is why Destroy detaches it before
            // freeing the hierarchy.
            Camera.main.transform.parent = GameObject.transform;
            // This must be fetched before LinkGlobalEvents and InitialiseWinds, because both use
            // it and the wind setup ends in ChangeWindVolume.
            _cameraMovement = Camera.main.GetComponent<CameraMovementController>();

            if (Background != null)
            {
                _cameraMovement.MainViewBorders = Background.transform;
            }

            _cameraMovement.Init();

            LinkGlobalEvents();

            InitialiseWinds();

            // Objects resorted by LoadObject above used the base before this shift; placements
            // made after construction use the shifted base.
            _baseSortingOrder -= TiledSortingOrder(GridUtils.Calculate2DIndexes(GameObject.transform.position));
        }

        /// <summary>
        /// Instantiates a prefab from Resources named ObjectName when one exists. Otherwise it
        /// makes an empty object with an optional sprite, picked by name from a sprite sheet when
        /// IsSpriteMultiple is set. In both cases the saved position, rotation and scale are
        /// applied afterwards, overriding the prefab's own.
        /// </summary>
        GameObject LoadObject(SceneObject sceneObjectData)
        {
            GameObject createdObject;
            var objectWithScript = Resources.Load<GameObject>(sceneObjectData.ObjectName);

            bool isCreateFromScript = objectWithScript != null;
            if (isCreateFromScript)
            {
                createdObject = GameObject.Instantiate(objectWithScript, sceneObjectData.Transform.Position.ToUnityVector3(), Quaternion.Euler(sceneObjectData.Transform.Rotation.ToUnityVector3()));
                createdObject.name = sceneObjectData.ObjectName;
            }
            else
            {
                createdObject = new GameObject(sceneObjectData.ObjectName);
                Sprite targetSprite = null;
                if (sceneObjectData.IsSpriteMultiple)
                {
                    Sprite[] parts = Resources.LoadAll<Sprite>(sceneObjectData.SpritePath);
                    int index = GetIndexOfSpriteInMultipleSprite(sceneObjectData.SpritePath, sceneObjectData.SpriteName);
                    if (index >= 0)
                        targetSprite = parts[index];
                }
                else
                    targetSprite = Resources.Load<Sprite>(sceneObjectData.SpriteName);

                if (targetSprite != null)
                {
                    var spriteRenderer = createdObject.AddComponent<SpriteRenderer>();
                    spriteRenderer.sprite = targetSprite;
                    spriteRenderer.sortingLayerName = sceneObjectData.SortingLayer;
                    spriteRenderer.sortingOrder = sceneObjectData.SortingOrderInLayer;
                }
            }

            createdObject.transform.position = sceneObjectData.Transform.Position.ToUnityVector3();
            createdObject.transform.eulerAngles = sceneObjectData.Transform.Rotation.ToUnityVector3();
            createdObject.transform.localScale = sceneObjectData.Transform.Scale.ToUnityVector3();

            // Only the object that turns resorting on turns it off again, so every object loaded
            // beneath it, at any depth, is resorted.
            bool isCurrentObjectNeedResorting = _parentsForResortingObjects.Contains(sceneObjectData.ObjectName);
            if (isCurrentObjectNeedResorting)
                _resortingModeNow = true;
            if (_resortingModeNow)
            {
                // Each object is sorted by the grid cell under its own saved position, and its z
                // is set from the highest order returned.
                int position = SetSortingLayerAtPosition(createdObject, GridUtils.Calculate2DIndexes(sceneObjectData.Transform.Position.ToUnityVector3()));
                UnityEngine.Vector3 tempPos = createdObject.transform.position;
                tempPos.z = GetZBySortingOrder(position);
                createdObject.transform.position = tempPos;
            }

            // Children are rebuilt only for non-prefab objects. Each child index points into
            // IndependentSceneObjects, and the loop ends at the first index that is out of range.
            if (!isCreateFromScript)
            {
                var childrenIndexes = sceneObjectData.Transform.Children;
                SceneType currentSceneType = (Item as SceneItem).Type;

                for (int i = 0; i < childrenIndexes.Count && currentSceneType.IndependentSceneObjects.Count > childrenIndexes[i]; i++)
                {
                    GameObject child = LoadObject(currentSceneType.IndependentSceneObjects[childrenIndexes[i]]);
                    child.transform.parent = createdObject.transform;
                }
            }

            if (isCurrentObjectNeedResorting)
                _resortingModeNow = false;
            return createdObject;
        }

        /// <summary>
        /// Returns the position of the named sprite among those loaded from the path, or -1 when
        /// none has that name; LoadObject uses it to index its own load of the same path.
        /// </summary>
        int GetIndexOfSpriteInMultipleSprite(string pathToMultipleSprite, string nameForSearch)
        {
            var foundedSprites = Resources.LoadAll<Sprite>(pathToMultipleSprite);
            int indexOfSprite = -1;
            if (foundedSprites != null)
            {
                var spritesNames = new string[foundedSprites.Length];
                for (int i = 0; i < spritesNames.Length; i++)
                    spritesNames[i] = foundedSprites[i].name;
                indexOfSprite = Array.IndexOf(spritesNames, nameForSearch);
            }

            return indexOfSprite;
        }

        /// <summary>
        /// Only the buildings grid and the blocking cells are checked, not zones, even when the
        /// guest grid is the one written. Returns null when the shape does not fit; otherwise it
        /// returns the zones that the placed cells intersect.
        /// </summary>
        public List<ZoneItem> OccupyCellsAtPosition(List<Vector3> cells, Vector3 position, GameObject gameObjectAtCurrentCell, bool verifyGuestLogicGrid = false)
        {
            var cellsPositionWithCurrentPosition = GridUtils.CalculatePositionWithShape(cells, position);

            SceneType currentSceneType = (Item as SceneItem).Type;
            if (CanBePlaced(cellsPositionWithCurrentPosition, gameObjectAtCurrentCell, ObjectCanBePlaced.OCCUPANCY_BUILDINGS_GRID))
            {
                for (int i = 0; i < cellsPositionWithCurrentPosition.Count; i++)
                {
                    var cell = cellsPositionWithCurrentPosition[i];
                    GameObject forCheckGameObject;

                    // An existing non-null owner is kept; only missing or null entries take the
                    // new object.
                    if (verifyGuestLogicGrid == false)
                    {
                        bool exist = currentSceneType.BuildingsGrid.GameObjectsOnOccupedCells.TryGetValue(cell, out forCheckGameObject);
                        if (!exist)
                            currentSceneType.BuildingsGrid.GameObjectsOnOccupedCells.Add(cell, gameObjectAtCurrentCell);
                        else if (exist && forCheckGameObject == null)
                            currentSceneType.BuildingsGrid.GameObjectsOnOccupedCells[cell] = gameObjectAtCurrentCell;
                    }
                    else
                    {
                        bool exist = currentSceneType.OrderTreeGuestsGrid.GameObjectsOnOccupedCells.TryGetValue(cell, out forCheckGameObject);
                        if (!exist)
                            currentSceneType.OrderTreeGuestsGrid.GameObjectsOnOccupedCells.Add(cell, gameObjectAtCurrentCell);
                        else if (exist && forCheckGameObject == null)
                            currentSceneType.OrderTreeGuestsGrid.GameObjectsOnOccupedCells[cell] = gameObjectAtCurrentCell;
                    }
                }

                // Sorting comes from the centre of the placed shape, and z follows the highest
                // resulting order, so depth matches draw order.
                int sortingOrder = SetSortingLayerAtPosition(gameObjectAtCurrentCell, cellsPositionWithCurrentPosition);

                UnityEngine.Vector3 target = GridUtils.CalculatePosition(position).ToVector3();
                target.z = GetZBySortingOrder(sortingOrder);
                gameObjectAtCurrentCell.transform.position = target;

                return Toolbox.Instance.DynamicData.ZoneItems.ZonesThatControllerItersect(cellsPositionWithCurrentPosition);
            }
            return null;
        }

        /// <summary>
        /// Removes whatever is recorded at each shape cell, without checking that it is the object
        /// being moved.
        /// </summary>
        public void DeoccupyCellsAtPosition(List<Vector3> cells, Vector3 position, bool verifyGuestLogicGrid = false)
        {
            var cellsPositionWithCurrentPosition = GridUtils.CalculatePositionWithShape(cells, position);

            SceneType currentSceneType = (Item as SceneItem).Type;
            for (int i = 0; i < cells.Count; i++)
            {
                var cell = cellsPositionWithCurrentPosition[i];

                if (verifyGuestLogicGrid == false)
                    currentSceneType.BuildingsGrid.GameObjectsOnOccupedCells.Remove(cell);
                else
                    currentSceneType.OrderTreeGuestsGrid.GameObjectsOnOccupedCells.Remove(cell);
            }
        }

        /// <summary>
        /// Shifts every renderer, inactive ones included, by the same amount, so the lowest lands
        /// at base minus the tile order of the shape's centre and the relative order is kept.
        /// Example: orders 5 and 7 at centre (2,1) become base-300 and base-298, and base-298 is
        /// returned. Because the current minimum is subtracted, a later call for a new cell moves
        /// the orders instead of adding to them. With no renderers the result is 0.
        /// </summary>
        public int SetSortingLayerAtPosition(GameObject gameObject, List<Vector3> positionedShape)
        {
            var center = GridUtils.FindCenterOfShape(positionedShape);
            var renderers = gameObject.GetComponentsInChildren<Renderer>(true);

            int minimumFoundSortingOrder = _maxSortingOrder;
            for (int i = 0; i < renderers.Length; i++)
            {
                Renderer curRenderer = renderers[i];
                if (minimumFoundSortingOrder > curRenderer.sortingOrder)
                    minimumFoundSortingOrder = curRenderer.sortingOrder;
            }

            int greatestOrder = 0;
            for (int i = 0; i < renderers.Length; i++)
            {
                Renderer curRenderer = renderers[i];
                curRenderer.sortingOrder += _baseSortingOrder - TiledSortingOrder(center) - minimumFoundSortingOrder;
                if (greatestOrder < curRenderer.sortingOrder)
                    greatestOrder = curRenderer.sortingOrder;
            }

            return greatestOrder;
        }

        public int SetSortingLayerAtPosition(GameObject gameObject, Vector3 position)
        {
            return SetSortingLayerAtPosition(gameObject, new List<Vector3>() { position });
        }

        /// <summary>
        /// Cells with a larger X+Y get a lower sorting order; the int casts drop any fractional
        /// part.
        /// </summary>
        int TiledSortingOrder(Vector3 ijkPosition)
        {
            return ((int)ijkPosition.X + (int)ijkPosition.Y) * _deltaSortingTile;
        }

        /// <summary>
        /// Flags, so both checks can be combined; CanBePlaced uses both by default.
        /// </summary>
        [Flags]
        public enum ObjectCanBePlaced
        {
            OCCUPANCY_BUILDINGS_GRID = 1,
            OCCUPANCY_ZONES = 2
        }
        /// <summary>
        /// The zone check requires the shape to lie on an opened zone. The grid check requires the
        /// scene's buildings grid to accept the shape and no cell to be in BlockingBuildingCells.
        /// The grid is read through Toolbox.Instance.SceneController rather than this instance.
        /// </summary>
        public bool CanBePlaced(List<Vector3> realPositionWithShape, GameObject GameObject,
            ObjectCanBePlaced options = ObjectCanBePlaced.OCCUPANCY_BUILDINGS_GRID | ObjectCanBePlaced.OCCUPANCY_ZONES)
        {
            bool boolResult = true;

            if ((options & ObjectCanBePlaced.OCCUPANCY_ZONES) == ObjectCanBePlaced.OCCUPANCY_ZONES)
                boolResult &= Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(realPositionWithShape);

            if ((options & ObjectCanBePlaced.OCCUPANCY_BUILDINGS_GRID) == ObjectCanBePlaced.OCCUPANCY_BUILDINGS_GRID)
            {
                boolResult &= (((Toolbox.Instance.SceneController.Item as SceneItem).Type.BuildingsGrid.CanBePlaced(realPositionWithShape, GameObject)));
                for (int i = 0; i < realPositionWithShape.Count; i++)
                    boolResult &= !Toolbox.Instance.DynamicData.BlockingBuildingCells.Cells.Contains(realPositionWithShape[i]);
            }

            return boolResult;
        }

        /// <summary>
        /// Maps a sorting order to a z between about 0 and -1: order 0 gives about -0.5 and
        /// int.MaxValue about -1, so higher orders get lower z. The long cast stops the addition
        /// from overflowing int.
        /// </summary>
        float GetZBySortingOrder(int sortingOrder)
        {
            return -((long)sortingOrder + _maxSortingOrder) / 4294967296f;
        }

        const float _farMaxBorder = 1f;
        const float _farMiddleBorder = 0.75f;
        const float _middleNearBorder = 0.33f;
        const float _nearMinBorder = 0f;
        /// <summary>
        /// Loudest level any wind source is set to; the outermost zoom band uses half of it.
        /// </summary>
        const float _volumeMaxValue = 0.45f;
        const float _volumeMinValue = 0f;
        const float _halfCrossZone = 0.15f;

        AudioSource _farWindAudioSource;
        AudioSource _middleWindAudioSource;
        AudioSource _nearWindAudioSource;

        /// <summary>
        /// Reuses or creates three named objects under the root, each with a new looping
        /// AudioSource that starts at once, then mutes them all. MuteWind also sets their volumes
        /// from the current zoom.
        /// </summary>
        public void InitialiseWinds()
        {
            string forSearchHardWindName = "HardWind";
            GameObject hardWind = GameObject.Find(forSearchHardWindName);
            if (hardWind == null)
                hardWind = new GameObject(forSearchHardWindName);
            hardWind.transform.parent = GameObject.transform;
            _farWindAudioSource = hardWind.AddComponent<AudioSource>();
            _farWindAudioSource.clip = Resources.Load<AudioClip>("Hard_Wind");
            _farWindAudioSource.loop = true;
            _farWindAudioSource.Play();

            forSearchHardWindName = "SoftWind";
            GameObject softWind = GameObject.Find(forSearchHardWindName);
            if (softWind == null)
                softWind = new GameObject(forSearchHardWindName);
            softWind.transform.parent = GameObject.transform;
            _middleWindAudioSource = softWind.AddComponent<AudioSource>();
            _middleWindAudioSource.clip = Resources.Load<AudioClip>("Wind_Soft");
            _middleWindAudioSource.loop = true;
            _middleWindAudioSource.Play();

            forSearchHardWindName = "MorningWind";
            GameObject morningWind = GameObject.Find(forSearchHardWindName);

            if (morningWind == null)
                morningWind = new GameObject(forSearchHardWindName);

            morningWind.transform.parent = GameObject.transform;
            _nearWindAudioSource = morningWind.AddComponent<AudioSource>();
            _nearWindAudioSource.clip = Resources.Load<AudioClip>("Morning_Forest");
            _nearWindAudioSource.loop = true;
            _nearWindAudioSource.Play();

            MuteWind(true);
        }

        public void LinkGlobalEvents()
        {
            GlobalEventDispatcher.Instance.AddEventListener<SizeChangingEvent>(ChangeWindVolume);
            _cameraMovement.OnCameraViewZoneChanged += ChangeWindVolume;
        }

        /// <summary>
        /// Does nothing while sound is off, so volumes keep their last values. It splits the range
        /// from nearest to farthest orthographic size into bands at 0.18, 0.48, 0.6, 0.9 and 1 of
        /// the way, with linear cross-fades in the 0.6 to 0.9 and 0.18 to 0.48 bands. Example: with
        /// sizes 2 to 12 and a current size of 9.5, the size is halfway between 8 and 11, so
        /// HardWind and SoftWind each get 0.225.
        /// </summary>
        void ChangeWindVolume(Event obj)
        {
            if (PlayerPrefsData.IsSoundOn)
            {
                float mostCloseOrtSize = _cameraMovement.GeneralNearestOrtSize;
                float mostFarOrtSize = _cameraMovement.GeneralFarestOrtSize;
                float ortSizeDiff = mostFarOrtSize - mostCloseOrtSize;
                var currentOrtSize = _cameraMovement.Camera.orthographicSize;

                float farMaxBorder = OrtSizeByPart(_farMaxBorder);
                float farMiddleUpperBorder = OrtSizeByPart(0.9f);
                float farMiddleLowerBorder = OrtSizeByPart(0.6f);

                float middleNearUpperBorder = OrtSizeByPart(0.48000002f);
                float middleNearLowerBorder = OrtSizeByPart(0.18f);
                float nearMinBorder = OrtSizeByPart(_nearMinBorder);

                float nearWinVolume = 0f;
                float middleWinVolume = 0f;
                float farWindVolume = 0f;

                // In the top tenth of the range only HardWind plays, at 0.225.
                if (currentOrtSize <= farMaxBorder && currentOrtSize > farMiddleUpperBorder)
                {
                    nearWinVolume = 0.225f;
                    middleWinVolume = 0f;
                    farWindVolume = 0f;
                }
                else if (currentOrtSize > farMiddleLowerBorder)
                {
                    var between = (currentOrtSize - farMiddleLowerBorder) / (farMiddleUpperBorder - farMiddleLowerBorder);
                    nearWinVolume = between * _volumeMaxValue;
                    middleWinVolume = (1 - between) * _volumeMaxValue;
                    farWindVolume = 0f;
                }
                else if (currentOrtSize <= farMiddleLowerBorder && currentOrtSize > middleNearUpperBorder)
                {
                    nearWinVolume = 0f;
                    middleWinVolume = _volumeMaxValue;
                    farWindVolume = 0f;
                }
                else if (currentOrtSize <= middleNearUpperBorder && currentOrtSize > middleNearLowerBorder)
                {
                    var between = (currentOrtSize - middleNearLowerBorder) / (middleNearUpperBorder - middleNearLowerBorder);
                    nearWinVolume = 0f;
                    middleWinVolume = between * _volumeMaxValue;
                    farWindVolume = (1 - between) * _volumeMaxValue;
                }
                else if (currentOrtSize <= middleNearLowerBorder)
                {
                    nearWinVolume = 0f;
                    middleWinVolume = 0f;
                    farWindVolume = _volumeMaxValue;
                }
                _farWindAudioSource.volume = nearWinVolume;
                _middleWindAudioSource.volume = middleWinVolume;
                _nearWindAudioSource.volume = farWindVolume;
            }
        }

        /// <summary>
        /// Linear point between the nearest and farthest sizes: part 0 gives the nearest, 1 the
        /// farthest, and 0.5 with sizes 2 and 12 gives 7.
        /// </summary>
        float OrtSizeByPart(float part)
        {
            float mostCloseOrtSize = _cameraMovement.GeneralNearestOrtSize;
            float mostFarOrtSize = _cameraMovement.GeneralFarestOrtSize;
            float ortSizeDiff = mostFarOrtSize - mostCloseOrtSize;

            return mostCloseOrtSize + part * ortSizeDiff;
        }

        /// <summary>
        /// When sound is on, volumes are refreshed first, so unmuting plays at the level that
        /// matches the current zoom.
        /// </summary>
        public void MuteWind(bool willBeMuted)
        {
            ChangeWindVolume(null);
            _farWindAudioSource.mute = willBeMuted;
            _middleWindAudioSource.mute = willBeMuted;
            _nearWindAudioSource.mute = willBeMuted;
        }

        /// <summary>
        /// Relies on each child's Destroy removing it from Children; otherwise this loop would not
        /// end.
        /// </summary>
        public void ClearChildren()
        {
            while (Children.Count > 0)
                Children[0].Destroy();
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            GlobalEventDispatcher.Instance.RemoveEventListener<SizeChangingEvent>(ChangeWindVolume);
            _cameraMovement.OnCameraViewZoneChanged -= ChangeWindVolume;
        }

        /// <summary>
        /// Events are unlinked before the hierarchy goes, and the camera is detached first so
        /// DestroyImmediate does not take it down with the root.
        /// </summary>
        public override void Destroy(Item item = null)
        {
            UnLinkEvents();

            Camera.main.transform.parent = null;
            GameObject.DestroyImmediate(GameObject);

            base.Destroy(item);
        }

        /// <summary>
        /// Depth-first search for descendants whose type derives from one of the given types; the
        /// type itself never matches, because IsSubclassOf excludes it. A matched child's subtree
        /// is still searched unless the search stops at the first hit. In that mode the count check
        /// carries the stop up through every level of recursion. A null list is created here.
        /// </summary>
        public static void GetBuildingsControllers(Controller parent, ref List<Controller> controllersList, List<Type> typesOfControllerToSelect,
            bool finishSearchAfterFirstOccurance = false)
        {
            if (controllersList == null)
                controllersList = new List<Controller>();

            for (int i = 0; i < parent.Children.Count; i++)
            {
                Controller child = parent.Children[i];

                bool isIt = false;
                for (int k = 0; !isIt && k < typesOfControllerToSelect.Count; k++)
                    isIt = child.GetType().IsSubclassOf(typesOfControllerToSelect[k]);

                if (isIt)
                {
                    controllersList.Add(child);
                    if (finishSearchAfterFirstOccurance)
                        break;
                }

                int countBeforeSearch = controllersList.Count;
                GetBuildingsControllers(child, ref controllersList, typesOfControllerToSelect, finishSearchAfterFirstOccurance);
                if (finishSearchAfterFirstOccurance && controllersList.Count > countBeforeSearch)
                    break;
            }
        }
    }
}

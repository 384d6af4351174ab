/*
 * Controls one unopened zone on the map: its scene objects, a selection outline and the popup for
 * unlocking it. LinkWithSceneObjects has to run first. It stores the zone's scene root, finds the
 * optional BlockingZoneObjects child, gives every collider an input listener and caches the
 * sprites. InstantiateController then builds outline segments around the zone's border cells, and
 * LinkEvents connects taps and ZoneItem events to Interact, Update, the blocking handlers and the
 * fade-out on opening. Update is the central refresh: it shows or hides parts from the item's
 * state and recolours them, and once the zone is opened it destroys the controller. Destroy
 * detaches everything and moves the colliders back to their stored positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using UnityEngine;
using DG.Tweening;

namespace Assets.Entities
{
    public class ZoneController :Controller
    {

        /// <summary>
        /// Shared world point that every zone collider's transform is moved to. Each collider then
        /// reaches its own area through its offset.
        /// </summary>
        private static readonly Vector3 _specialPositionForColliders=new Vector3(0,2000,0);
        public GameObject MainParent;
        private GameObject BlockingParent;

        /// <summary>
        /// These materials are static, so every ZoneController shares them, and each constructor
        /// loads them again.
        /// </summary>
        private static Material _matOutlineAvailable;
        private static Material _matOutlineBlocked;

        private static Material _matObjectsAvailalble;
        private static Material _matObjectsBlocked;

        private static Material _matSpriteDefault;
        private SpriteRenderer[] _mainParentSprites;
        private SpriteRenderer[] _unavailableObjectSprites;

        private Assets.Arch.Events.InputListener[] _allListeners;

        /// <summary>
        /// Original world position of each moved collider, used by Destroy to put the collider back
        /// and clear its offset.
        /// </summary>
        private Dictionary<Collider2D,Vector3> _collidersInitalPositions;

        //рендереры отвечающие за обводку зоны(линии границ зоны)
        private GameObject _outlineParent;
        private List<Renderer> _outlineRenderers;

        /// <summary>
        /// Current fade-out, kept so that a new fade or a block change can complete the running one
        /// first.
        /// </summary>
        private Sequence _openSequence;

        /// <summary>
        /// Set when the player picks this zone and cleared on deselection. It controls outline
        /// visibility and the highlight materials and colours.
        /// </summary>
        private bool _isZoneSelectedNow;

        /// <summary>
        /// Light grey tint for the zone's sprites while the zone is selected and not blocked.
        /// </summary>
        private readonly Color _selectedObjectsColor =default(Color).FromHex("bbbbbbff");
        public ZoneController(ZoneItem item, Controller parent) : base(item, parent)
        {
            _matOutlineAvailable = Resources.Load<Material>("ZoneOutlineAvaliable");
            _matOutlineBlocked = Resources.Load<Material>("ZoneOutlineNotEnoughSomething");

            _matObjectsAvailalble = Resources.Load<Material>("AdditionalZoneOutlineAvaliable");
            _matObjectsBlocked = Resources.Load<Material>("AdditionalZoneOutlineNotEnoughSomething");

         

            _matSpriteDefault = Resources.Load<Material>("SpritesDefault");

            _collidersInitalPositions=new Dictionary<Collider2D,Vector3>();
        }

        /// <summary>
        /// Order matters: the outline is built before Update shows or colours it, and the listeners
        /// are hooked before the initial block state is pushed to them.
        /// </summary>
        public override bool Instantiate()
        {
            var result = base.Instantiate();
            if (result)
            {
                InstantiateController();
                LinkEvents();
                Update();
                var zoneItem = Item as ZoneItem;
                BlockController(zoneItem.IsBlocked);
            }
            return result;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            ZoneItem zoneItem = Item as ZoneItem;

            // Outline points come from the zone's cell list. If MainParent is not linked yet, no
            // outline is built, and Colorize then has no renderer list to work on.
            List<Vector3> borderCells = Common.GridUtils.GetBorderOfCellsArray(zoneItem.ZoneType.Cells);

            if (MainParent != null)
            {
                _outlineParent = new GameObject("OutlineObject");
                _outlineParent.transform.parent = MainParent.transform;
                _outlineParent.transform.localPosition = Vector3.zero;

                _outlineRenderers = new List<Renderer>();


                for (int i = 0; i < borderCells.Count; i++)
                {

                    var prevPoint = i - 1 < 0 ? borderCells[borderCells.Count - 1] : borderCells[i - 1];
                    var point = borderCells[i];
                    // Wraps to the first point, which closes the loop. With four border points
                    // there are four segments, and the one for i = 3 runs from point 3 back to
                    // point 0.
                    var nextPoint = i + 1 < borderCells.Count ? borderCells[i + 1] : borderCells[0];

                    GameObject newLine = new GameObject(i.ToString());
                    newLine.transform.parent = _outlineParent.transform;
                    newLine.transform.localPosition = Vector3.zero;

                    LineRenderer lr = newLine.AddComponent<LineRenderer>();
                    lr.useWorldSpace = true;
                    lr.startWidth = 0.3f;
                    lr.endWidth = 0.3f;
                    lr.numCapVertices = 2;


                    lr.SetPosition(0, point);
                    lr.SetPosition(1, nextPoint);
                    lr.sortingLayerName = "GroundOverlay";

                    _outlineRenderers.Add(lr);

                }
                // Lifts the outline above the zone's own sprites so the border stays visible.
                _outlineParent.PlaceAbove(MainParent,3);
            }
        }

        public override void LinkEvents()
        {
            
            base.LinkEvents();
            // The listener array is filled by LinkWithSceneObjects. Without that call, taps on the
            // zone reach no handler.
            if(_allListeners!=null)
            for (int i = 0; i < _allListeners.Length; i++)
            {
                var listener = _allListeners[i];
                if (listener != null)
                {

                    listener.AddListener<Assets.Arch.Events.PushEvent>(Interact);
                }
            }

            ZoneItem zoneItem =Item as ZoneItem;
            zoneItem.Block += BlockController;
            zoneItem.Update += Update;
            zoneItem.Unblock += HideBlockingPart;
            zoneItem.Open += OnOpen;
            zoneItem.Select += Select;
            Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones += Update;

        }

        /// <summary>
        /// Must be called once per controller before Instantiate. A second call would hit colliders
        /// already stored, and Dictionary.Add throws on a duplicate key.
        /// </summary>
        public void LinkWithSceneObjects(GameObject parentObject)
        {
            MainParent = parentObject;
            if (MainParent != null)


            {
                foreach (var transform in MainParent.GetComponentsInChildren<Transform>(true))
                {
                    var go = transform.gameObject;

                    //тут находится все что блокируется при невыполнении условий
                    if (transform.parent == MainParent.transform && transform.name == "BlockingZoneObjects")
                    {
                        BlockingParent=transform.gameObject;
                    }
                    else
                    {

                        // Every collider below the root, except the BlockingZoneObjects node
                        // itself, gets an InputListener, and one is added when the object has
                        // none, so the listener scan below covers every tappable object.
                        var col = go.GetComponent<Collider2D>();
                       
                        if (col != null)
                        {
                            var listener = go.GetComponent<Arch.Events.InputListener>();
                            if (listener == null)
                            {
                                listener = go.AddComponent<Arch.Events.InputListener>();
                            }

                            // The transform goes to the shared point and the offset is set to the
                            // gap. For an unscaled, unrotated transform this puts the collider's
                            // shape back where the object stood. For example, a collider at
                            // (5,0,0) gets offset (5,-2000,0).
                            var difference = col.transform.position - _specialPositionForColliders;

                            _collidersInitalPositions.Add(col, col.transform.position);
                            col.transform.position = _specialPositionForColliders;
                            col.offset = difference;
                        }
                    }
                }

                _mainParentSprites = MainParent.GetComponentsInChildren<SpriteRenderer>(true);
                _allListeners = MainParent.GetComponentsInChildren<Assets.Arch.Events.InputListener>(true);

                if (BlockingParent != null)
                {
                    _unavailableObjectSprites = BlockingParent.GetComponentsInChildren<SpriteRenderer>(true);
                }
            }
        }

        /// <summary>
        /// Reacts to selection only in normal mode. Selecting runs the same path as a tap, while
        /// deselecting just clears the flag and refreshes.
        /// </summary>
        private void Select(bool willBeSelected)
        {
            if (Toolbox.Instance.isNormalModeActive)
            {
                if (willBeSelected)
                {
                    Interact();
                }
                else
                {
                    ZoneItem zoneItem = Item as ZoneItem;
                 _isZoneSelectedNow=false;
                    Update();
                }
            }
          
        }

        /// <summary>
        /// Handler for tap events from the zone's listeners. It plays the click sound, which the
        /// selection path through Select does not do.
        /// </summary>
        private void Interact(Arch.Events.InputEvent obj)
        {


            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

            Interact();
        }
        

        /// <summary>
        /// A zone marked unusable only shows the coming-soon popup. A closed zone outside friend
        /// mode closes the other UI, marks itself selected and opens the unlock popup after the
        /// camera arrives. The refresh at the end runs in every case so the outline follows the
        /// selection flag.
        /// </summary>
        private void Interact()
        {


            ZoneItem zoneItem = Item as ZoneItem;
            if (MainParent != null)



            {
                if (Toolbox.Instance.isNormalModeActive)
                {

                    if (zoneItem.ZoneType.IsUnavaliableToUse)
                    {
                        PopupPanelSimpleTextController comingSoon = ComingSoonFabric.CreatePopup(
                            "Title_txt_more_zone_coming_soon", Localization.Get("Text_more_zone_coming_soon", true));
                        comingSoon.Instantiate();
                    }
                    else if (!zoneItem.IsOpened && !Toolbox.Instance.isFriendModeActive)
                    {
                        Toolbox.Instance.OverlayMainPanel.CloseAllPanels(false);
                        Toolbox.Instance.UserInterfacesManager.ClosePopupPanel();
                        Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);

                        _isZoneSelectedNow = true;

                        Common.CameraUtils.MoveToObject(MainParent, Vector3.zero, () =>
                        {
                            OpenZonePanel openZonePanel = new OpenZonePanel(zoneItem, Toolbox.Instance.UserInterfacesManagerController);

                            // The popup mode has to be set before Instantiate, because the panel
                            // links its buttons and fills itself by mode.
                            if (!zoneItem.IsNotBlockedByNeighbourZones)
                            {
                                openZonePanel.SetPanelMode(OpenZonePanel.OpenZonePanelMode.Closed);
                            }
                            else
                            {
                                openZonePanel.SetPanelMode(OpenZonePanel.OpenZonePanelMode.AvailableToBuy);
                            }
                            openZonePanel.Instantiate();

                        });
                    }
                }
                Update();
            }
        }

        private void ShowAfterZoneOpenedDialog()
        {
            ZoneItem zoneItem = Item as ZoneItem;

            // Looks for a neighbour character tied to this zone. DefaultIfEmpty supplies a null
            // value when there is none, so First cannot throw.
            CharacterType characterWithurrentZoneOpenedDialog = Toolbox.Instance.AdminData.CharacterTypes.Rows
                .Where(elem => elem.Value.Role == CharacterRole.NEIGHBOUR && elem.Value.ZoneAvaliable == zoneItem.ZoneType.Id).DefaultIfEmpty(new KeyValuePair<int, CharacterType>(-1,null)).First().Value;

            // The zone's own opening dialogs play only when no such neighbour character exists and
            // the list is not empty.
            if (characterWithurrentZoneOpenedDialog == null && zoneItem.ZoneType.OnOpenZoneDialogs.Count > 0)
            {
                TalkController talk = TalkController.CreateDialog(new TalkDialogItem(zoneItem.ZoneType.OnOpenZoneDialogs));
                talk.Instantiate();
            }
        }

        /// <summary>
        /// Outside the tutorial, the opening dialog is shown before the zone's sprites start to
        /// fade out.
        /// </summary>
        private void OnOpen()
        {
            if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                ShowAfterZoneOpenedDialog();
            }
            HideMainPart();
        }

        private void HideBlockingPart()
        {
            HidePart(_unavailableObjectSprites);
        }

        private void HideMainPart()
        {
            HidePart(_mainParentSprites);
        }

        /// <summary>
        /// Any running fade is completed first, which snaps it to its end state. All given sprites
        /// then fade to transparent together over 2.5 seconds. Update runs whether the sequence
        /// finishes or is killed, so an opened zone still gets destroyed.
        /// </summary>
        private void HidePart(SpriteRenderer[] renderers)
        {
            if (_openSequence != null)
            {
                _openSequence.Complete();
            }
            _openSequence=DOTween.Sequence();

            if (renderers != null)
                for (int i = 0; i < renderers.Length; i++)
                {
                    var rend = renderers[i];
                    _openSequence.Join(rend.DOColor(new Color(1f,1f,1f,0f),2.5f));
                }

            TweenCallback callback = () =>
            {
               Update();
            };

            _openSequence.OnComplete(callback).OnKill(callback);
        }

        /// <summary>
        /// Hides the root once the zone is opened, shows the blocking objects while neighbours
        /// still block the zone, and shows the outline only while the zone is selected. An opened
        /// zone destroys this controller instead of recolouring it.
        /// </summary>
        public override void Update()
        {
            base.Update();
            ZoneItem zoneItem = Item as ZoneItem;

            if (MainParent != null)
            {
                MainParent.SetActive(!zoneItem.IsOpened);
            }

            if (BlockingParent != null)
            {
                BlockingParent.SetActive(!zoneItem.IsNotBlockedByNeighbourZones);
            }

            if (_outlineParent != null)
            {
                _outlineParent.SetActive(_isZoneSelectedNow);
            }

            if (zoneItem.IsOpened)
            {
                Destroy();
            }
            else
            {
                Colorize(zoneItem.IsBlocked);
            }
        }

        /// <summary>
        /// The outline uses the available material only when the zone is free of neighbours and
        /// ready to open. The sprites switch to the highlight materials only while the zone is
        /// selected, and go back to the default sprite material otherwise.
        /// </summary>
        private void Colorize(bool isBlocked)
        {
            ZoneItem zoneItem = Item as ZoneItem;

            for (var i = 0; i < _outlineRenderers.Count; i++)
            {
                var outlineRenderer = _outlineRenderers[i];
                if (outlineRenderer != null)
                {
                    if (zoneItem.IsNotBlockedByNeighbourZones&& zoneItem.IsReadyToOpen)
                    {
                        outlineRenderer.material = _matOutlineAvailable;
                    }
                    else
                    {
                        outlineRenderer.material = _matOutlineBlocked;
                    }
                }

            }

            for (int i = 0; i < _mainParentSprites.Length; i++)
            {
                var renderer = _mainParentSprites[i];
              
                if(_isZoneSelectedNow)
                {
                    if (zoneItem.IsReadyToOpen)
                    {
                        renderer.material = _matObjectsAvailalble;
                    }
                    else
                    {
                        renderer.material = _matObjectsBlocked;
                    }
                }
                else
                {
                    renderer.material = _matSpriteDefault;
                }
            }

            ColorizeChilderObjects(isBlocked);
        }

        private void ColorizeChilderObjects(bool isBlocked)
        {         
            for (int i = 0; i < _mainParentSprites.Length; i++)
            {
                SpriteRenderer sprite = _mainParentSprites[i];

                // Blocking takes priority. A blocked zone is tinted with the blocked colour even
                // while selected, and otherwise the sprites are grey when selected and white when
                // not.
                sprite.color = isBlocked
                    ? UnityColorExt.BlockedColor
                    : (_isZoneSelectedNow ? _selectedObjectsColor : Color.white);
            }
        }
        
        /// <summary>
        /// Pushes the block state to every input listener so taps are ignored. It also snaps any
        /// running fade to its end, so the recolouring is not overwritten by an animation.
        /// </summary>
        private void BlockController(bool shouldBeBlocked)
        {
            if (MainParent != null)
            {
                if (_allListeners != null)
                    for (int i = 0; i < _allListeners.Length; i++)
                    {
                        var listener = _allListeners[i];
                        listener.IsBlocked = shouldBeBlocked;
                    }

                if (_openSequence != null)
                {
                    _openSequence.Complete();
                }

                ColorizeChilderObjects(shouldBeBlocked);
            }
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            ZoneItem zoneItem = Item as ZoneItem;
            zoneItem.Block -= BlockController;
            zoneItem.Update -= Update;
            zoneItem.Unblock -= HideBlockingPart;
            zoneItem.Open -= OnOpen;
            zoneItem.Select -= Select;

            Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones -= Update;
        }
        /// <summary>
        /// Unlinks first so no event can refresh the zone mid-teardown. It then removes the
        /// listener components it tracked, destroys the outline renderers, and moves each stored
        /// collider back to its original position with a zero offset.
        /// </summary>
        public override void Destroy(Item item = null)
        {
            UnLinkEvents();

            MainParent = null;
            BlockingParent = null;
            if (_allListeners != null)
            {
                for (int i = 0; i < _allListeners.Length; i++)
                {
                    var listener = _allListeners[i];
                    if (listener != null)
                    {
                        listener.RemoveAllListeners();
                        UnityEngine.Object.Destroy(listener);
                    }
                }
            }

            if (_outlineRenderers != null)
            {
                while (_outlineRenderers.Count > 0)
                {
                    UnityEngine.Object.Destroy(_outlineRenderers[0]);
                    _outlineRenderers.RemoveAt(0);
                }
            }

            while (_collidersInitalPositions.Count > 0)
            {
                var info = _collidersInitalPositions.ElementAt(0);
                info.Key.transform.position= info.Value;
                info.Key.offset = Vector3.zero;
                _collidersInitalPositions.Remove(info.Key);
            }
            base.Destroy(item);
        }

 
    }
}

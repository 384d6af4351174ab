/*
 * Lets a character be dragged from the location grid into a selection slot. Dragging a grid entry,
 * where isCopy is true, leaves a dimmed shadow in the grid. It also spawns an enlarged character
 * that takes over the current touch, carrying its own copy of this component with isCopy false. On
 * release the copy is snapped to a selected character container and reported through
 * CharacterSelected. Otherwise the character is reported with a null container and the grid entry
 * is restored.
 */
using DG.Tweening;
using UnityEngine;
using Assets.NGUIUtils;  
using Assets.Entities;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System.Linq;

public class LocationDragDropItem : CommonUIDragDrop
{
 
    private LocationDragData _locationDataBase;
    /// <summary>
    /// True on grid entries. The spawned dragged copy sets it false, so dragging that copy again
    /// does not spawn another copy.
    /// </summary>
    public bool isCopy = true;
    /// <summary>
    /// Duration, in seconds, of the tween that moves a dropped character onto its slot pivot.
    /// </summary>
    private float _timeToPlaceCharacter = 0.5f;
   

    public delegate void CharacterSelectedEvent(LocationCharacterDropContainer changedContainer, CharacterItem newSelectedCharacter);
    public event CharacterSelectedEvent CharacterSelected;

    public override void StartDragging()
    {
        if (!interactable) return;
        if (!mDragging)
        {
            _locationDataBase = gameObject.GetComponent<LocationDragData>();

            if (isCopy)
            {
                // Clears the grid entry's press so the drag continues on the copy instead.
                mPressed = false;
                
                //на фантом вещи навешиваем выемку(новую карту на ней) 
                UISprite locationDatView = gameObject.GetComponent<UISprite>();
                UISprite shadowLocationDataView = NGUITools.AddChild<UISprite>(locationDatView.gameObject, locationDatView);
                shadowLocationDataView.CopyData(locationDatView);
                // Black at 0.4 alpha, drawn one depth above the entry, marks the slot the
                // character came from.
                shadowLocationDataView.color = new Color(0f, 0f, 0f, 0.4f);
                shadowLocationDataView.depth = locationDatView.depth + 1;
                             
                //Выключаем коллайдер этого фантома
                gameObject.GetComponent<Collider2D>().enabled = false;
                
                //создаем перетаскиваемый объект
                _locationDataBase.CharacterController = _locationDataBase.CharacterData.CreateDialogController(null, true, CharacterRenderToTexture.PivotType.Legs);
                _locationDataBase.CharacterController.Instantiate();
                // The copy is shown at double scale with the sad emotion while it is dragged.
                _locationDataBase.CharacterController.SetScale(new Vector3(2f, 2f, 2f));
                _locationDataBase.CharacterController.PlayAnimation(CharacterType.AnimationEmotions[Assets.Common.CharacterEmotion.Sad]);
                LocationDragData locationData = _locationDataBase.CharacterController.GameObject.AddComponent<LocationDragData>();
                locationData.CharacterData = _locationDataBase.CharacterData;
                locationData.CharacterController = _locationDataBase.CharacterController;
                // The copy's LocationDragData points back to the grid entry so ReturnCharacter can
                // restore it.
                locationData.OriginalInGrid = locationDatView.gameObject;
                UICamera.currentTouch.dragged = _locationDataBase.CharacterController.GameObject;
                LocationDragDropItem itemDrop = _locationDataBase.CharacterController.GameObject.AddComponent<LocationDragDropItem>();
                itemDrop.isCopy = false;

                // Copies each subscriber to the new component. CharacterSelected must have one
                // here, since GetInvocationList is called on it directly.
                foreach (var item in CharacterSelected.GetInvocationList().Select(t => t as CharacterSelectedEvent))
                    itemDrop.CharacterSelected += item;

                itemDrop.StartDragActions = StartDragActions;
                itemDrop.FinishDragActions = FinishDragActions;
                // Hands over this touch with pressed and dragging set, so the copy continues the
                // drag already in progress.
                itemDrop.mTouch = mTouch;
                itemDrop.mPressed = true;
                itemDrop.mDragging = true;
                itemDrop.Start();
             
                //Композиция - создаем вещь, как дочернюю CharacterController
                itemDrop.OnClone(gameObject);
                
                itemDrop.OnDragDropStart();

                // Keeps a current touch before mTouch is cleared, then tells the grid entry it is
                // no longer pressed or hovered.
                if (UICamera.currentTouch == null) UICamera.currentTouch = mTouch;
                mTouch = null;
                UICamera.Notify(gameObject, "OnPress", false);
                UICamera.Notify(gameObject, "OnHover", false);
                
            }
            else
            {
                // Dragging an existing copy reports its character with a null container before the
                // drag starts, as a return to the grid does.
                mDragging = true;
                CharacterSelected(null, _locationDataBase.CharacterData);
                OnDragDropStart();
            }

        }

    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        // Follows the pointer, converted to world space by the UI camera; the delta is not used.
        mTrans.position = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);

        LocationCharacterDropContainer surfaceContainer = null; 
        if (surface != null)
        {
            Transform parent = surface.transform;
            // Searches the surface and up to 14 of its ancestors, stopping at the first
            // LocationCharacterDropContainer.
            for (int depth = 0; surfaceContainer == null && parent != null && depth < 15; depth++)
            {
                surfaceContainer = parent.GetComponent<LocationCharacterDropContainer>();
                parent = parent.parent;
            }

            LocationDragData locationData = GetComponent<LocationDragData>();
            if (locationData == null) SystemInformationController.Debug("LocationData lost");
            
            bool needToReturnCharacterToInitialPosition = true;

            // A container left at the default type counts as no container, so the character is
            // returned.
            if (surfaceContainer != null && surfaceContainer.ContainerType != default(ContainerType))
            {
                
                needToReturnCharacterToInitialPosition = false;
                if (surfaceContainer.ContainerType == ContainerType.GeneralDropContainer)
                {
                    LocationDialogController locationDialog = Toolbox.Instance.UserInterfacesManager.GetDialog<LocationDialogController>() as LocationDialogController;
                    if(locationDialog != null)
                    {
                        // The general area places the character in the selected container nearest
                        // to its local position.
                        LocationCharacterDropContainer  nearestContainer = locationDialog.GetNearestCharacterDropContainer(transform.localPosition);
                        if (nearestContainer != null)
                        {
                            // Reparents to the slot before tweening, and CharacterSelected fires
                            // only after the tween ends.
                            transform.parent = nearestContainer.transform;
                            LocationSelectedCharacterView selectedView = nearestContainer.GetComponent<LocationSelectedCharacterView>();
                            if (selectedView == null) SystemInformationController.Debug("Selected character container view lost!");
                            LocationDragData.MoveTo(transform, selectedView.CharacterPivotPoint.position, _timeToPlaceCharacter, () => {
                                CharacterSelected(nearestContainer, locationData.CharacterData);
                            });
                        }
                        else
                        {
                            SystemInformationController.Debug("Containers for characters not found... Verify data");
                        }
                    }
                    else
                    {
                        SystemInformationController.Debug("How did u do that? Dialog closed, but u still drag it part.");
                    }
                }
                else if(surfaceContainer.ContainerType == ContainerType.SelectedCharacterDropContainer)
                {
                    LocationSelectedCharacterView selectedView = surfaceContainer.GetComponent<LocationSelectedCharacterView>();
                    if (selectedView == null) SystemInformationController.Debug("Selected character container view lost!");
                    // Dropped on a slot directly, the character tweens to that slot's pivot
                    // without being reparented.
                    LocationDragData.MoveTo(transform, selectedView.CharacterPivotPoint.position, _timeToPlaceCharacter, () => {
                        CharacterSelected(surfaceContainer, locationData.CharacterData);
                    });
                }
            }

            if (needToReturnCharacterToInitialPosition)
            {
                // Reports the deselection first, then ReturnCharacter destroys the dragged copy
                // and restores the grid entry.
                CharacterSelected(null, locationData.CharacterData);
                locationData.ReturnCharacter();
            }
        }
    }

}

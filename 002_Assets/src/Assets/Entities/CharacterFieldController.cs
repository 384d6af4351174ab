/*
 * Shows a CharacterItem on the game field and keeps that view in step with the item. The
 * constructor loads the view prefab. InstantiateController parents the view, points its renderer
 * at the character's render texture and snaps it to the item's grid position. LinkEvents
 * subscribes to the item's events so that position, path walking, animation, sound and refresh
 * requests made on the item reach this view, and UnLinkEvents removes the same handlers. A walk
 * ends by writing the last tile back to the item, whose PositionChanged event then snaps the view
 * onto that tile.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;
using Assets.Entities;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    public class CharacterFieldController : CharacterBaseController
    {
        private const string _idleQuestBubleAnimation = "idle";
        private const string _tapQuestBubleAnimation = "tap";

        protected InputListener _inputListener;

        protected CharacterMovingController _animationMoving;

        private Renderer _characterViewRenderer;

        private Transform _alternativeParent;

        /// <summary>
        /// Passes the scene controller as parent and true for both boolean base arguments; the
        /// alternative parent, if given, is used later in InstantiateController instead of the
        /// scene's character parent.
        /// </summary>
        public CharacterFieldController(CharacterItem item, CharacterRenderToTexture.PivotType pivotType = CharacterRenderToTexture.PivotType.Legs, Transform alternativeParent = null) : base(item, Toolbox.Instance.SceneController, true, pivotType, true)
        {
            Prefab = AssetBundleLoader.GetAsset<GameObject>("_CharacterFieldView");
            _alternativeParent = alternativeParent;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

			// A null alternative parent means the view goes under the scene controller's shared
			// ParentForCharacters transform.
			GameObject.transform.parent = _alternativeParent == null ? Toolbox.Instance.SceneController.ParentForCharacters.gameObject.transform : _alternativeParent;

            _characterViewRenderer = GameObject.GetComponentInChildren<Renderer>();
            if (_characterViewRenderer != null)
            {
                // The field view displays the character through the texture rendered by
                // _rendererToTexture rather than drawing the character directly; Destroy clears
                // this texture again.
                _characterViewRenderer.material.mainTexture = _rendererToTexture.RenderTexture;
            }

            CharacterItem itemInner = Item as CharacterItem;

            _inputListener = GameObject.GetComponentInChildren<InputListener>();
            _animationMoving = GameObject.GetComponent<CharacterMovingController>();

            // Update runs before positioning so that the quest bubble and collider paths are set
            // as soon as the view exists.
            Update();

            ChangeCharacterPosition(itemInner.Position);
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            CharacterItem itemInner = Item as CharacterItem;

            // Taps are listened for only when the toolbox reports normal mode at link time;
            // toggling the mode later does not add or remove this listener.
            if (_inputListener != null && Toolbox.Instance.isNormalModeActive)
            {
                _inputListener.AddListener<PushEvent>(ClickOnCharacter);
            }

            itemInner.PositionChanged += PositionWasChanged;
            itemInner.ForceCharacterToTakeControllerPosition += ForceCharacterToTakeControllerPosition;
            itemInner.SendCharacterToPointUsingPath += AnimateChangingCharacterPosition;
            itemInner.Update += Update;
            itemInner.MakeControllerPlayAnimation += PlayAnimation;
            itemInner.PlayEmotionSound += PlayEmotionSound;
        }

        protected void PositionWasChanged()
        {
            CharacterItem itemInner = Item as CharacterItem;

            ChangeCharacterPosition(itemInner.Position);
        }

        protected void ForceCharacterToTakeControllerPosition()
        {
            CharacterItem itemInner = Item as CharacterItem;

            if (GameObject != null)
            {
                // Converts the view's current world position back to grid indexes; assigning it
                // fires PositionChanged, which snaps the view onto that grid cell.
                Vector3 currentPosition = GridUtils.Calculate2DIndexes(GameObject.transform.position);
                itemInner.Position = currentPosition;
            }
        }

        protected void ChangeCharacterPosition(Vector3 newPosition)
        {
            // Stopping first cancels any path walk in progress, so an external position change
            // always wins over an animated move.
            _animationMoving.Stop();

            GameObject.transform.position = GridUtils.CalculatePosition(newPosition);

            Toolbox.Instance.SceneController.SetSortingLayerAtPosition(GameObject, newPosition);
        }

        public void AnimateChangingCharacterPosition(List<Vector3> path, Action callback = null)
        {
            if (GameObject != null)
            {
                CharacterItem item = (CharacterItem)Item;

                List<UnityEngine.Vector3> worldPath = new List<UnityEngine.Vector3>();

                foreach (Vector3 tile in path)
                {
                    worldPath.Add(tile.ToWorld());
                }

				// With an empty path the walk ends where the character already stands; otherwise
				// it ends on the last tile, e.g. a path of three tiles ends on the third.
				Vector3 finalPoint = path.Count == 0 ? item.Position : path[path.Count - 1];

			    if (_animationMoving != null)
			    {
				    // On completion the item's Position is set, which fires PositionChanged and so
				    // stops the mover and snaps the view exactly onto the final tile and sorting
				    // layer, before the caller's callback runs.
				    _animationMoving.BeginMoving(worldPath, () => { item.Position = finalPoint; callback?.Invoke(); }, item);
			    }
            }
        }

        public override void Update()
        {
            base.Update();

            CharacterItem itemInner = Item as CharacterItem;

			// The quest bubble shows when at least one active quest owned by this character is not
			// yet reviewed; e.g. two quests, one reviewed, gives true.
			bool active = false;
			List<QuestItem> quests = itemInner.CorrespondingActiveQuests;
			if(quests!= null)
				for (int i = 0; i < quests.Count; i++)
				{
					active |= !quests[i].IsReviewed;
				}

			// Outside normal mode the bubble is always hidden, whatever the quests say.
			active &= Toolbox.Instance.isNormalModeActive;

			_rendererToTexture.ShowQuestBuble(active);

            if (!itemInner.IsCeremonyCharacter)
            {
                PolygonCollider2D colliderComponent = GameObject.GetComponent<PolygonCollider2D>();

                if (colliderComponent != null)
                {
                    // Copies every collider path from the rendered character into the field
                    // collider, so tap hits follow the current pose and outfit; ceremony
                    // characters skip this.
                    List<Vector2[]> backup = _rendererToTexture.GetAllCollidersPoints();

                    colliderComponent.pathCount = backup.Count;
                    for (int i = 0; i < backup.Count; i++)
                    {
                        colliderComponent.SetPath(i, backup[i]);
                    }
                }
            }
        }

        private void ClickOnCharacter(InputEvent obj)
        {
            CharacterItem item = Item as CharacterItem;

            // Taps do nothing while the Push permission is cleared on the item.
            if (item.IsEventAllowed(CharacterEventPermission.Push))
            {
                item.ChangeCharacterBehaviour(CharacterBehaviour.Tap);

                _rendererToTexture.CharacterView.QuestBubleAnimator.Play(_tapQuestBubleAnimation);
                List<QuestItem> quests = item.CorrespondingActiveQuests;
                if(quests != null)
                {
                    // CorrespondingActiveQuests returns null rather than an empty list when there
                    // are none, so here the list has at least one entry; Range excludes its upper
                    // bound, so the index is always valid.
                    QuestItem q = quests[UnityEngine.Random.Range(0, quests.Count)];
                    Toolbox.Instance.OverlayMainPanel.QuestPanel.HandleOnCharIconClicked(q);
                }
            }
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            CharacterItem itemInner = Item as CharacterItem;

            itemInner.PositionChanged -= PositionWasChanged;
            itemInner.ForceCharacterToTakeControllerPosition -= ForceCharacterToTakeControllerPosition;
            itemInner.SendCharacterToPointUsingPath -= AnimateChangingCharacterPosition;
            itemInner.Update -= Update;
            itemInner.MakeControllerPlayAnimation -= PlayAnimation;
            itemInner.PlayEmotionSound -= PlayEmotionSound;
        }
        public override void Destroy(Item itemInp = null)
        {
            if (_characterViewRenderer != null)
            {
                // The texture is cleared from the material before the base teardown runs.
                _characterViewRenderer.material.mainTexture =  null;
            }

            base.Destroy(itemInp);
        }
    }
}

/*
 * Builds and drives the scene object for one decoration, choosing its prefab and sprites from the
 * decoration's behaviour type. The constructor picks a dedicated prefab for dynamic decorations,
 * or a shared static or fence prefab filled with sprites from the lazily loaded atlas dictionary.
 * Instantiate then sets up the renderer, occupies grid space, subscribes to the item's events and
 * runs a first Update. Fence pieces (join-adjacent) switch between a lone pole and full segments
 * depending on same-type neighbours, and each move phase refreshes that look. Buy and move
 * completions send a server request and block the item until the answer arrives.
 */
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;
using DG.Tweening;
using UnityEngine;



namespace Assets.Entities
{
    public class DecorationController : Assets.Entities.MovableController
    {
        /// <summary>
        /// Holds the two fence renderers; it is assigned only in InstantiateController for
        /// join-adjacent decorations, so fence view methods need that call first.
        /// </summary>
        private DecorationView _view;
        /// <summary>
        /// Full sprite, used as the whole image for static and walkable-tile decorations and as the
        /// segment image for fences.
        /// </summary>
        private Sprite _staticFullView;
        /// <summary>
        /// Sprite for a fence piece standing alone, looked up by the type's alternative scene view
        /// name.
        /// </summary>
        private Sprite _fencePole;

        public DecorationController(DecorationItem item, Controller parent) : base(item, parent)
		{
            // Dynamic decorations carry their own prefab named by the type; behaviour types not
            // listed in either branch leave Prefab untouched here.
            if (item.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_DYNAMIC)
            {
                this.Prefab  = AssetBundleLoader.GetAsset<GameObject>(item.DecorationType.PrefabForSceneName);
            }
            else if (item.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_STATIC ||
                     item.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_JOIN_AJACENT  || 
                     item.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_WALKABLE_TILE)
            {
                // The sprite dictionary is static and shared, so the atlases are loaded once, by
                // the first static or fence decoration created.
                if (GetterStaticDecorationSprites.StaticDecorationSprites.Count == 0)
                {
                    GetterStaticDecorationSprites.GetSprites();
                }

                if (item.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_STATIC ||
                    item.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_WALKABLE_TILE)
                {
                    this.Prefab = AssetBundleLoader.GetAsset<GameObject>("_tf_decor_static_main");
                    // The dictionary indexer throws KeyNotFoundException when no loaded sprite has
                    // the type's scene name.
                    _staticFullView = GetterStaticDecorationSprites.StaticDecorationSprites[item.DecorationType.PrefabForSceneName];
                }
                else
                {
                    this.Prefab = AssetBundleLoader.GetAsset<GameObject>("_tf_decor_fence_main");
                    this._staticFullView = GetterStaticDecorationSprites.StaticDecorationSprites[item.DecorationType.PrefabForSceneName];
                    this._fencePole = GetterStaticDecorationSprites.StaticDecorationSprites[item.DecorationType.PrefabForAlternativeSceneView];
                }
            }

		}

        public override void Destroy(Item item = null)
        {
            DecorationItem decorationItem = this.Item as DecorationItem; 
            // Removes the handlers added in LinkEvents so the item stops calling into a destroyed
            // controller.
            decorationItem.Update -= this.Update;
            decorationItem.Block -= this.BlockPlaceableController;
            base.Destroy(item);
        }

        public override bool Instantiate()
        {
            var t =  base.Instantiate();

            if (t)
            {
                // Order matters: InstantiateController assigns _view before Update, which for
                // fences calls ChangeFenceViewState and reads _view.
                this.InstantiateController();
                this.OccupyPlace();
                this.LinkEvents();
                this.Update();
            }

            return t;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            DecorationItem decorationItem = this.Item as DecorationItem;
            DecorationBehaviourType decorationType = decorationItem.DecorationType.BehaviourType;
            if (decorationType == DecorationBehaviourType.DECOR_BEHAVIOUR_STATIC || decorationType == DecorationBehaviourType.DECOR_BEHAVIOUR_WALKABLE_TILE)
            {
                SpriteRenderer spriteRenderer = GameObject.GetComponent<SpriteRenderer>();
                spriteRenderer.sprite = _staticFullView;
                // Adding the PolygonCollider2D after the sprite is assigned lets Unity build the
                // collider outline from that sprite.
                spriteRenderer.gameObject.AddComponent<PolygonCollider2D>();
                if (decorationType == DecorationBehaviourType.DECOR_BEHAVIOUR_WALKABLE_TILE)
                {
                    // Walkable tiles are moved to the "Tiles+1" sorting layer, and the name is
                    // kept in PrefabLayerBaseName as well as on the renderer.
                    this.PrefabLayerBaseName = "Tiles+1";
                    spriteRenderer.sortingLayerName = this.PrefabLayerBaseName;
                }
                
            }
            else if (decorationType == DecorationBehaviourType.DECOR_BEHAVIOUR_JOIN_AJACENT)
            {
               this._view = GameObject.GetComponent<DecorationView>();
                // The first fence look is computed from the neighbours, and neighbouring fences
                // are refreshed too.
                ChangeFenceViewState(false);
            }
        }

		public override void LinkEvents()
		{
            this._mainInputListener = GameObject.GetComponent<InputListener>();

            DecorationItem decorationItem = this.Item as DecorationItem; 
            decorationItem.Update += this.Update;
            decorationItem.Block += this.BlockPlaceableController;

			// Buy and move completions from the base controller are routed to the server request
			// handlers at the end of the class.
			this.OnItemToBeBought += this.ThisThingBuyed;
			this.ItemMoved += this.ThisThingMoved;

			base.LinkEvents();
		}
        
		public override void Update()
		{
			base.Update();

            DecorationItem decorationItem = this.Item as DecorationItem; 
            // Fences recompute their look on every item update, for example after a neighbour has
            // been placed.
            if (decorationItem.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_JOIN_AJACENT)
            {
                ChangeFenceViewState(false);
            }
        }

        /// <summary>
        /// Sets a fence's sprites. With makeFenceShowingAsPole the main renderer shows the pole and
        /// the second is hidden. Otherwise it checks the cells at x+1 and y+1 for a decoration of
        /// the same type: with neither, only the pole is shown; else both renderers get the full
        /// sprite, the main one enabled when y+1 matches and the second when x+1 matches. For
        /// example, a same-type neighbour only at x+1 gives main hidden, second shown. Non-fence
        /// types do nothing.
        /// </summary>
        public void ChangeFenceViewState(bool makeFenceShowingAsPole, bool updateOthers = true)
        {

                DecorationItem decorationItem = this.Item as DecorationItem; 
                if (decorationItem.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_JOIN_AJACENT)
                {
                
                if (makeFenceShowingAsPole)
                {
                    _view.MainView.enabled = true;
                    _view.SecondView.enabled = false;
                    _view.MainView.sprite = this._fencePole;
                }
                else
                {
                    Assets.Common.Vector3 pos1 = decorationItem.Position + new Assets.Common.Vector3(1, 0,0);
                    Assets.Common.Vector3 pos2 = decorationItem.Position + new Assets.Common.Vector3(0, 1, 0);
                    
                    // Passing this item excludes it from the search; hidden items are skipped and
                    // the item being bought is included inside FindAtPosition.
                    DecorationItem item1 = MonoSingleton<Toolbox>.Instance.PlayerObserverData.DecorationItems.FindAtPosition(pos1, decorationItem);
                    DecorationItem item2 = MonoSingleton<Toolbox>.Instance.PlayerObserverData.DecorationItems.FindAtPosition(pos2, decorationItem);
                    
                    bool item1TypeIsEqual = (item1 != null && item1.DecorationType == decorationItem.DecorationType);
                    bool item2TypeIsEqual = (item2 != null && item2.DecorationType == decorationItem.DecorationType);

                    // True when no matching neighbour exists in either direction, meaning the
                    // piece stands alone.
                    bool itemsIsTheso = !item1TypeIsEqual && !item2TypeIsEqual;

                    Sprite oppositeSprite = itemsIsTheso ? this._fencePole : this._staticFullView;

                    bool showFull1 = item1TypeIsEqual;
                    bool showFull2 = item2TypeIsEqual;

                    _view.MainView.enabled = showFull2 || itemsIsTheso;
                    _view.MainView.sprite = oppositeSprite;

                    _view.SecondView.enabled = showFull1;
                    _view.SecondView.sprite = oppositeSprite;
                }
                
                
                // Same-type fences within 2 cells are redrawn with updateOthers false, so the
                // refresh does not cascade back to this one.
                if (updateOthers)
                {
                    MonoSingleton<Toolbox>.Instance.PlayerObserverData.DecorationItems.UpdateAllControllers(decorationItem, new DecorationItems.UpdateStageSceneriesParameters()
                    {
                        CurrentPosition = decorationItem.Position,
                        isUpdatetingOnlySpecialType = true,
                        SpecialTypeToUpdate = DecorationBehaviourType.DECOR_BEHAVIOUR_JOIN_AJACENT,
                        RadiousToUpdate = new Vector2(2, 2)
                    });
                } 
            }
        }

        public override void StartMovingObject(InputEvent e)
        {
            // While a fence is picked up it is shown as a lone pole; the root renderer's color is
            // read before the view change and passed with _allRenderers to RepaintSpritesInObject
            // afterwards. Without a SpriteRenderer on the root, no repaint happens.
            base.StartMovingObject(e);
            DecorationItem decorationItem = this.Item as DecorationItem; 
            if (decorationItem.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_JOIN_AJACENT)
            {
                var spriteRenderer = GameObject.GetComponent<SpriteRenderer>();
                var origColor = Color.white;
                if (spriteRenderer != null)
                {
                    origColor = spriteRenderer.color;
                }
                ChangeFenceViewState(true);
                if (spriteRenderer != null) RepaintSpritesInObject(origColor, this._allRenderers);
            }
        }

        public override void ContinueMovingObject(Assets.Arch.Events.Event e)
        {
            // Keeps the pole look during dragging, with the same color capture and repaint as
            // StartMovingObject.
            base.ContinueMovingObject(e);
            DecorationItem decorationItem = this.Item as DecorationItem;
            if (decorationItem.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_JOIN_AJACENT)
            {
                var spriteRenderer = GameObject.GetComponent<SpriteRenderer>();
                var origColor = Color.white;
                if (spriteRenderer != null)
                {
                    origColor = spriteRenderer.color;
                }

                ChangeFenceViewState(true);
                if (spriteRenderer != null) RepaintSpritesInObject(origColor, this._allRenderers);
            }
        }

         public override void MoveObject(Assets.Arch.Events.Event e)
        {
            // From this phase on, the fence is rebuilt from its neighbours at the current position
            // instead of being shown as a pole.
            base.MoveObject(e);
			DecorationItem decorationItem = this.Item as DecorationItem; 
            if (decorationItem.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_JOIN_AJACENT)
            {
                var spriteRenderer = GameObject.GetComponent<SpriteRenderer>();
                var origColor = Color.white;
                if (spriteRenderer != null)
                {
                    origColor = spriteRenderer.color;
                }

                ChangeFenceViewState(false);
                if (spriteRenderer != null) RepaintSpritesInObject(origColor, this._allRenderers);
            }
        }

        public override void EndMovingObject(Assets.Arch.Events.Event e)
        {
            base.EndMovingObject(e);
			DecorationItem decorationItem = this.Item as DecorationItem; 
            if (decorationItem.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_JOIN_AJACENT)
            {
                var spriteRenderer = GameObject.GetComponent<SpriteRenderer>();
                var origColor = Color.white;
                if (spriteRenderer != null)
                {
                    origColor = spriteRenderer.color;
                }

                ChangeFenceViewState(false);
                if (spriteRenderer != null) RepaintSpritesInObject(origColor, this._allRenderers);
            }
		}

        public override void FinishMovingObject(Assets.Arch.Events.Event e)
        {
            base.FinishMovingObject(e);
			DecorationItem decorationItem = this.Item as DecorationItem; 
            if (decorationItem.DecorationType.BehaviourType == DecorationBehaviourType.DECOR_BEHAVIOUR_JOIN_AJACENT)
            {
                var spriteRenderer = GameObject.GetComponent<SpriteRenderer>();
                var origColor = Color.white;
                if (spriteRenderer != null)
                {
                    origColor = spriteRenderer.color;
                }

                ChangeFenceViewState(false);
                if (spriteRenderer != null) RepaintSpritesInObject(origColor, this._allRenderers);
            }
        }

		/// <summary>
		/// Sends the buy request with the last saved position and rotation, then blocks the item;
		/// DecorationItem.BuyNewItemServerAnswer unblocks it.
		/// </summary>
		private void ThisThingBuyed()
		{
			DecorationItem decorationItem = (DecorationItem)this.Item;

			decorationItem.BuyingQueryToServer(this._lastSavedPosition, this.IsRotated);
			decorationItem.MakeBlock(true);
		}

		/// <summary>
		/// Same as buying but with a move request; MoveItemServerAnswer lifts the block.
		/// </summary>
		private void ThisThingMoved()
		{
			DecorationItem decorationItem = (DecorationItem)this.Item;

			decorationItem.FinishMovingQueryToServer(this._lastSavedPosition, this.IsRotated);
			decorationItem.MakeBlock(true);
		}
	}
}

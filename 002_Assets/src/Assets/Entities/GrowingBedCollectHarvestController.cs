/*
 * Toolbar for harvesting a bed. It shows a tool icon matched to the bed subtype, places itself
 * using its pivot scripts and, in the tutorial, adds an animated hand that moves from the tool to
 * the interaction point. CreateToolbar reuses a toolbar of this type that is already open by
 * swapping its Item and Parent, and otherwise builds a new one. Hide keeps the toolbar's own
 * object active but turns off every child and prepares collecting. ClearToolbar turns the children
 * back on before the base cleanup, so a hidden toolbar is whole again when reused.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.NGUIUtils;

namespace Assets.Entities
{
	public class GrowingBedCollectHarvestController : ToolbarController 
	{
		private BasicCollectToolToolbarView _toolViewScript;
		private MovingHandleDynamic _movingHandle;
		
		/// <summary>
		/// Private, so instances come only from CreateToolbar; the open-sound name is set to empty.
		/// </summary>
		private GrowingBedCollectHarvestController(BedItem item, Controller parent)
			: base(item, parent, false){
			
			Prefab = Resources.Load<GameObject>("CollectHarvestToolbar");
			_openInterfaceSoundName = string.Empty;
		}
		
		public static GrowingBedCollectHarvestController CreateToolbar(BedItem item, Controller parent)
		{
			GrowingBedCollectHarvestController toolbar;
			
			if(Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(GrowingBedCollectHarvestController))){
				toolbar = (Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(GrowingBedCollectHarvestController)) as GrowingBedCollectHarvestController);
				
				toolbar.Item = item;
				toolbar.Parent = parent; 
			}
			else{
				toolbar = new GrowingBedCollectHarvestController(item, parent);
			}
			
			return toolbar;
		}
		
		public override bool Instantiate()
		{
			// Everything below runs only if the base class actually opened the toolbar.
			bool opened = base.Instantiate();
			
			if(opened){
				BedItem bItem = (BedItem)Item;
				
				_toolViewScript = GameObject.GetComponent<BasicCollectToolToolbarView>();
				if(_toolViewScript != null){
					string toolSprite = "Tool_sickle";
					
					// Any subtype not listed keeps the default sickle sprite.
					switch(bItem.BedType.Subtype){
						case BedSubtype.EARTHEN_BED: {
							toolSprite = "Tool_sickle";
							break;
						}
						case BedSubtype.WATER_BED: {
							toolSprite = "Tool_scoop_net";
							break;
						}
						case BedSubtype.EGG_TREE_ACT_LIKE_BED: {
							toolSprite = "Basket";
							break;
						}
						case BedSubtype.MILK_TREE_ACT_LIKE_BED: {
							toolSprite = "Basket";
							break;
						}
					}
					
					_toolViewScript.ToolSprite.SetSprite(toolSprite);
				}
				
				SetPositionUsingPivotScripts();
				
				TutorialHandleSet();
			}
			
			return opened;
		}

		/// <summary>
		/// Runs only during the tutorial. The hand starts at the tool sprite's local position and
		/// moves to the pivot point with Time 1; it relies on _toolViewScript having been set in
		/// Instantiate.
		/// </summary>
		private void TutorialHandleSet()
		{
			if(Toolbox.Instance.TutorialManager.IsTutorialStageNow){
				Camera mainCamera = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
				Camera uiCamera = Toolbox.Instance.UserInterfacesManagerController.UICamera;
				
				WindowPivotCenter pivotForInteraction = GameObject.GetComponent<WindowPivotCenter>();
				
				_movingHandle = new MovingHandleDynamic("HandleHand", this);
				_movingHandle.Instantiate();
				_movingHandle.GameObject.transform.localPosition = _toolViewScript.ToolSprite.transform.localPosition;
				
				_movingHandle.SetSequence(new List<HandleMovingData>(){
					new HandleMovingData(){
						Point = pivotForInteraction.PivotPoint.transform.localPosition,
						Time = 1
					}
				});
			}
		}
 		
        /// <summary>
        /// Does not call base.Hide. The root object stays active while every descendant is turned
        /// off, including already inactive ones, because of the true flag.
        /// </summary>
        public override void Hide(Item item = null)
		{
            Toolbox.Instance.DynamicData.PrepareToCollect(true);
			
			foreach(Transform child in GameObject.GetComponentsInChildren<Transform>(true))
			{
				if(child.gameObject != GameObject)
					child.gameObject.SetActive(false);
			}
		}
        
        /// <summary>
        /// The children are turned back on first, so a toolbar hidden by Hide is fully visible
        /// again when reused.
        /// </summary>
        protected override void ClearToolbar()
		{
			foreach(Transform child in GameObject.GetComponentsInChildren<Transform>(true))
			{
				if(child.gameObject != GameObject)
					child.gameObject.SetActive(true);
			}
			
			if(_movingHandle != null)
				_movingHandle.Destroy();
			
			base.ClearToolbar();
		}
	}
}

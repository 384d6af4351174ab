/*
 * Controller for scene-level UI setup. On a successful Instantiate it finds the UI camera, the
 * main camera and the drag-drop root, and it creates two containers under the UI root:
 * "DialogsParent" and a panel-backed "ParentForNVT". Hard, soft and loader blocking dialogs are
 * created lazily by paired Block* calls that keep at most one of each kind. The Is*Blocked
 * properties ask the manager whether such a dialog is open. Destroy removes both containers and
 * drops the prefab cache loaded at construction.
 */
using Assets.Arch.Mvc;
using Assets.Arch.Events;
using UnityEngine;

namespace Assets.Entities
{

   public class UserInterfacesManagerController : Controller
   {

      /// <summary>
      /// Created in InstantiateController with a UIPanel at depth 1; it is null until then.
      /// </summary>
      public GameObject ParentForNVT { get; protected set; }

      /// <summary>
      /// Non-null only between BlockHard(true) and the matching BlockHard(false).
      /// </summary>
      public BlockingHardDialogController HardBlockingDialog { get; private set; }

      public BlockingSoftDialogController SoftBlockingDialog { get; private set; }

      public BlockingWithLoaderDialogController BlockingDialogWithLoader { get; private set; }

      /// <summary>
      /// Open state comes from the manager's record, not from the HardBlockingDialog field.
      /// </summary>
      public bool IsHardBlocked
      {
         get { return MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsSpecialDialogOpened(typeof(BlockingHardDialogController)); }
      }

      public bool IsSoftBlocked
      {
         get { return MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsSpecialDialogOpened(typeof(BlockingSoftDialogController)); }
      }

      public bool IsWithLoaderBlocked
      {
         get { return MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsSpecialDialogOpened(typeof(BlockingWithLoaderDialogController)); }
      }

      /// <summary>
      /// True when any of the three blocking dialog types is open.
      /// </summary>
      public bool IsBlocked
      {
         get { return IsHardBlocked || IsSoftBlocked || IsWithLoaderBlocked; }
      }

      public UniPrefabData UniPrefabs;

      public Camera UICamera;
      public Camera MainCamera;

      public UIDragDropRoot UIDragDropRoot;

      public PlanterableType CurrentRecipe;

      /// <summary>
      /// Prefabs load here, at construction, before Instantiate runs.
      /// </summary>
      public UserInterfacesManagerController(UserInterfacesManager userInterfacesManager, Controller parent) : base(userInterfacesManager, parent)
      {
         UniPrefabs = new UniPrefabData();
      }

      /// <summary>
      /// Only normalSprite changes when the button's own GameObject has no UISprite.
      /// </summary>
      public void ChangeSpriteForButton(UIButton button, string name)
      {
         button.normalSprite = name;
         var sprite = button.gameObject.GetComponent<UISprite>();
         if(sprite != null)
         {
            sprite.spriteName = name;
         }
      }

      private void FindUIComponentsOnScene()
      {
         // The camera is found by the path "<UIRoot name>/Camera"; if that object is missing,
         // GameObject.Find returns null and GetComponent throws.
         UICamera = GameObject.Find(Toolbox.Instance.UIRoot.name + "/Camera").GetComponent<Camera>();
         MainCamera = Camera.main;
         // The search starts at the UI root itself and returns the first UIDragDropRoot found.
         UIDragDropRoot = Toolbox.Instance.UIRoot.GetComponentInChildren<UIDragDropRoot>();
      }

      public override void InstantiateController()
      {

         base.InstantiateController();

         FindUIComponentsOnScene();

         // NGUITools.AddChild instantiates a copy of the template under the UI root, and the
         // template is then destroyed so that only the child remains.
         GameObject dialogsRoot = new GameObject();
         GameObject = NGUITools.AddChild(Toolbox.Instance.UIRoot.gameObject, dialogsRoot);
         Object.DestroyImmediate(dialogsRoot);
         GameObject.name = "DialogsParent";

         GameObject parentForNVT = new GameObject();
         ParentForNVT = NGUITools.AddChild(Toolbox.Instance.UIRoot.gameObject, parentForNVT);
         Object.DestroyImmediate(parentForNVT);
         // Depth 1 gives this container its own panel, which is ordered by depth against other
         // panels.
         var pan = ParentForNVT.AddComponent<UIPanel>();
         pan.depth = 1;
         ParentForNVT.name = "ParentForNVT";
      }


      /// <summary>
      /// InstantiateController runs only when the base instantiation reports success.
      /// </summary>
      public override bool Instantiate()
      {
         var result = base.Instantiate();
         if (result)
         {
            InstantiateController();
         }
         return result;
      }

      /// <summary>
      /// Repeated true calls do not create a second dialog, and false with no open dialog does
      /// nothing.
      /// </summary>
      public void BlockHard(bool willBeBlocked)
      {
         if (willBeBlocked)
         {
            if (HardBlockingDialog == null)
            {
               HardBlockingDialog = BlockingHardDialogController.CreateDialog(new DialogItem(false, DialogItem.Background.GeneralBlack), this);
               HardBlockingDialog.Instantiate();
            }
         }
         else
         {
            if (HardBlockingDialog != null)
            {
               (HardBlockingDialog.Item as DialogItem).Close();
               // Clearing the reference lets the next BlockHard(true) build a fresh dialog.
               HardBlockingDialog = null;
            }
         }
      }

      /// <summary>
      /// Same lazy create-and-close pattern as BlockHard, for the soft blocking dialog.
      /// </summary>
      public void BlockSoft(bool willBeBlocked)
      {
         if (willBeBlocked)
         {
            if (SoftBlockingDialog == null)
            {
               SoftBlockingDialog = BlockingSoftDialogController.CreateDialog(new DialogItem(false, DialogItem.Background.GeneralBlack), this);
               SoftBlockingDialog.Instantiate();
            }
         }
         else
         {
            if (SoftBlockingDialog != null)
            {
               (SoftBlockingDialog.Item as DialogItem).Close();
               SoftBlockingDialog = null;
            }
         }
      }

      /// <summary>
      /// Same pattern again, for the blocking dialog that shows a loader.
      /// </summary>
      public void BlockWithLoader(bool willBeBlocked)
      {
         if (willBeBlocked)
         {
            if (BlockingDialogWithLoader == null)
            {
               BlockingDialogWithLoader = BlockingWithLoaderDialogController.CreateDialog(new DialogItem(false, DialogItem.Background.GeneralBlack), this);
               BlockingDialogWithLoader.Instantiate();
            }
         }
         else
         {
            if (BlockingDialogWithLoader != null)
            {
               (BlockingDialogWithLoader.Item as DialogItem).Close();
               BlockingDialogWithLoader = null;
            }
         }
      }

      /// <summary>
      /// Both positions are taken from the current camera position, so the event carries a zero
      /// change and lets listeners rerun position-dependent logic without moving the camera; the
      /// conversion to Vector2 drops z.
      /// </summary>
      public void SimulateCameraMoving()
      {

         Vector2 hudViewPositionBeforeChange = MainCamera.transform.position;
         Vector2 hudViewPositionAfterChange = MainCamera.transform.position;

         PositionChangingEvent evPos = new PositionChangingEvent(hudViewPositionBeforeChange, hudViewPositionAfterChange);
         GlobalEventDispatcher.Instance.DispatchEvent(evPos);
      }


      /// <summary>
      /// Object.Destroy is deferred to the end of the frame, so the containers still exist until
      /// then; base.Destroy runs last, after this controller's own objects are released.
      /// </summary>
      public override void Destroy(Item item = null)
      {
         if (ParentForNVT != null)
         {
            Object.Destroy(ParentForNVT);
         }
         if (GameObject != null)
         {
            Object.Destroy(GameObject);
         }

         UniPrefabs = null;

         base.Destroy(item);
      }
   }
}

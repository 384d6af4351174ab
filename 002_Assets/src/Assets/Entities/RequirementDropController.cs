/*
 * Creates a reward drop widget under the UI manager at a given point and fills it with an icon and
 * a count. A point given in main-camera world space is first converted into UI-camera space.
 * Instantiate creates the object, and Fill then reads its view and DropCollectObject components.
 */
using Assets.Arch.Mvc;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    public class RequirementDropController : Controller
    {

        #region Variables

        private RequirementDropView _view;
        private Vector3 _spawnPosition;

        #endregion

        #region Properties

        public DropCollectObject DropComponent
        {
            get;
            private set;
        }

        #endregion

        public RequirementDropController(Vector3 spawnPosition, bool isPositionRelativeToMainCamera)
            : base(null, Toolbox.Instance.UserInterfacesManagerController)
        {
            Prefab = Resources.Load<GameObject>("RequirementDropPrefab");
            Camera mainCamera = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
            Camera uiCamera = Toolbox.Instance.UserInterfacesManagerController.UICamera;
            // Converts the world point to a screen point through the main camera, then back to
            // world through the UI camera, so the drop appears over the same spot on screen.
            _spawnPosition = isPositionRelativeToMainCamera ? uiCamera.ScreenToWorldPoint(mainCamera.WorldToScreenPoint(spawnPosition)) : spawnPosition;
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            // The child object is created only when the base instantiation succeeds.
            if (result)
                InstantiateController();

            return result;
        }

        public override void InstantiateController()
        {
            GameObject = NGUITools.AddChild(Parent.GameObject, Prefab);
            GameObject.transform.position = _spawnPosition;
        }

        public void Fill(string spriteName, string countLabelText)
        {
            // Instantiate must have run first, because this reads components from GameObject.
            _view = GameObject.GetComponent<RequirementDropView>();
            DropComponent = GameObject.GetComponent<DropCollectObject>();
            if (_view != null)
            {
                _view.Icon.SetSprite(spriteName);
                _view.Count.text = countLabelText;
                // The count label is hidden when no text is given.
                _view.Count.gameObject.SetActive(!string.IsNullOrEmpty(countLabelText));
            }
        }

        public override void Destroy(Item item = null)
        {
            if (GameObject != null)
                NGUITools.Destroy(GameObject);

            base.Destroy(item);
        }
    }
}

/*
 * Builds the off-screen renderer for a tutorial animation. It instantiates the camera renderer
 * asset, then picks the animation prefab and its main Animator state by subtype. The prefab is
 * parented under the renderer at local origin, and the render texture is created. GetAnimationTime
 * reports that state's length, which the dialog uses to time when skipping is allowed.
 */
using UnityEngine;

namespace Assets.Entities {
    public class PopupUIAnimationRenderToTexture : BaseRenderToTexture {
        private Animator _animator;
        /// <summary>
        /// Name of the Animator state whose length GetAnimationTime returns; it is set together
        /// with the prefab name.
        /// </summary>
        private string mainStateName;

        public PopupUIAnimationRenderToTexture(PopupUIAnimationDialogItem.Subtype subtype) {
            _rendererObject = Object.Instantiate(AssetBundleLoader.GetAsset<GameObject>("_PopupUIAnimationCameraRenderer"));
            _rendererView = _rendererObject.GetComponent<BaseRendererToTextureView>();
            string prefabName = null;

            switch (subtype) {
                case  PopupUIAnimationDialogItem.Subtype.TutorialHarvesing:
                    prefabName = "TutorialPopUpGather";
                    mainStateName = "gather_show";
                    break;
                case PopupUIAnimationDialogItem.Subtype.TutorialPlanting:
                    prefabName = "TutorialPopUpPlant";
                    mainStateName = "plant_show";
                    break;
                case PopupUIAnimationDialogItem.Subtype.TutorialProduction:
                    prefabName = "TutorialPopUpProduce";
                    mainStateName = "produce_show";
                    break;

                case PopupUIAnimationDialogItem.Subtype.TutorialMilkCycle:
                    prefabName = "TutorialPopUpMilk";
                    mainStateName = "milk_show";
                    break;
            }

            // For an unmapped subtype nothing is instantiated and no render texture is made; only
            // a debug line is logged.
            if (!string.IsNullOrEmpty(prefabName)) {
                _mainRenderingObject = MonoBehaviour.Instantiate(AssetBundleLoader.GetAsset<GameObject>(prefabName), _rendererObject.transform);
                _animator = _mainRenderingObject.GetComponent<Animator>();
                ChangeSortingLayer();
                SetRendererObjectPosition();
                // The animation prefab sits at the renderer object's origin.
                _mainRenderingObject.transform.localPosition = Vector3.zero;
                CreateRenderTexture();
            } else {
                SystemInformationController.Debug("PopupUIAnimation prefab not found for type " + subtype);
            }        
        }

        public float GetAnimationTime() {
            // -1 marks that no animator exists, such as for an unmapped subtype or a prefab
            // without an Animator.
            var result = -1f;
            if (_animator != null) {
                result = _animator.GetAnimationStateLength(mainStateName);
            }

            return result;
        }
    }
}

/*
 * Drives a character shown for a CharacterItem. It loads the scene prefab named by the character
 * type, and after a successful Instantiate it builds a CharacterRenderToTexture for the item and
 * subscribes to the item's animation and emotion-sound events. When asked, it also spawns its own
 * copy of the prefab, which SetScale resizes. PlayAnimation plays a state on the rendered
 * character's animator and schedules an optional callback for that state's length through the
 * shared TimerDispatcher. Destroy undoes this in reverse order: events, the pending timer, the
 * render texture, its own object, then the base controller.
 */
using System;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Shows a character: the character is rendered into a texture (AsTexture) that a dialog puts
    /// on its widgets, or, with its own object, onto that object. It plays the animations and
    /// emotion sounds its item asks for, and goes away when the item destroys its controller.
    /// </summary>
    public class CharacterBaseController : Controller
    {
        protected CharacterRenderToTexture _rendererToTexture;

        private readonly bool _needToCreateOwnGameObject;
        private readonly CharacterRenderToTexture.PivotType _pivotType;
        private readonly bool _isShadowVisible;
        private TimerListener _animationCallbackTimer;

        public CharacterBaseController(CharacterItem item, Controller parent, bool needToCreateOwnGameObject,
            CharacterRenderToTexture.PivotType pivotType, bool isShadowVisible) : base(item, parent)
        {
            _needToCreateOwnGameObject = needToCreateOwnGameObject;
            _pivotType = pivotType;
            _isShadowVisible = isShadowVisible;
            Prefab = AssetBundleLoader.GetAsset<GameObject>(item.CharacterType.PrefabForSceneName);
        }

        protected CharacterItem CharacterItem
        {
            get { return Item as CharacterItem; }
        }

        public override bool Instantiate()
        {
            var result = base.Instantiate();
            // InstantiateController and LinkEvents run only when the base succeeded, so a failed
            // instantiation leaves no renderer and no subscriptions.
            if (result)
            {
                InstantiateController();
                LinkEvents();
            }
            return result;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            _rendererToTexture = new CharacterRenderToTexture(CharacterItem, _pivotType, _isShadowVisible);

            // Without the flag, or when the constructor found no prefab in the bundle, no own copy
            // of the character is spawned.
            if (_needToCreateOwnGameObject && Prefab != null)
            {
                GameObject = UnityEngine.Object.Instantiate(Prefab);
            }
        }

        public Texture AsTexture()
        {
            return _rendererToTexture != null ? _rendererToTexture.RenderTexture : null;
        }

        public void SetScale(UnityEngine.Vector3 scale)
        {
            if (GameObject != null)
            {
                GameObject.transform.localScale = scale;
            }
        }

        public void PlayAnimation(string animationName, Action callback = null)
        {
            // A new call cancels the callback still pending from the previous call.
            MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_animationCallbackTimer);
            var animator = _rendererToTexture != null ? _rendererToTexture.CharacterView.MainAnimator : null;
            // With no animator or an empty name nothing plays and the length stays 0, so a given
            // callback is still scheduled, with a zero delay.
            var length = 0f;
            if (animator != null && !string.IsNullOrEmpty(animationName))
            {
                animator.Play(animationName);
                length = animator.GetAnimationStateLength(animationName);
            }
            if (callback != null)
            {
                _animationCallbackTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(length, callback);
            }
        }

        public void PlayEmotionSound(CharacterEmotion emotion)
        {
            var type = CharacterItem.CharacterType;
            // Emotions other than these three play no sound.
            switch (emotion)
            {
                case CharacterEmotion.Happy:
                    type.PlayCharacterHappiness(type.Size, type.Gender);
                    break;
                case CharacterEmotion.Sad:
                    type.PlayCharacterSad(type.Size, type.Gender);
                    break;
                case CharacterEmotion.Stand:
                    type.PlayCharacterWait(type.Size, type.Gender);
                    break;
            }
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            CharacterItem.MakeControllerPlayAnimation += PlayAnimation;
            CharacterItem.PlayEmotionSound += PlayEmotionSound;
        }

        public override void UnLinkEvents()
        {
            CharacterItem.MakeControllerPlayAnimation -= PlayAnimation;
            CharacterItem.PlayEmotionSound -= PlayEmotionSound;
            base.UnLinkEvents();
        }

        public override void Destroy(Item item = null)
        {
            // Unsubscribing first keeps the item's events from reaching a controller whose
            // renderer is already gone.
            UnLinkEvents();
            MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_animationCallbackTimer);
            if (_rendererToTexture != null)
            {
                _rendererToTexture.Destroy();
                _rendererToTexture = null;
            }
            if (GameObject != null)
            {
                UnityEngine.Object.Destroy(GameObject);
            }
            base.Destroy(item);
        }
    }
}

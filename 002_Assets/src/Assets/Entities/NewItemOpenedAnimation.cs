/*
 * Plays the reveal animation of the new-item dialog as one DOTween sequence. Awake records the
 * layout positions of the ribbon, name and action button. Clear then puts everything into its
 * hidden start pose: those three at their recorded spots, and the item, shine and share button at
 * zero scale. StartAnimation clears again before building a fresh sequence, so it can be
 * restarted, and runs the callback when the whole sequence completes.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Управляет стандартной анимацией для показа NewItemOpenedDialogController.
    /// </summary>
    public class NewItemOpenedAnimation : MonoBehaviour
    {                        
        public Transform Ribbon;
        public Transform Item;
        public Transform ShineEffect;
        public ParticleSystem Particle;
        public Transform Name;
        public Transform ShareButton;
        public Transform DoActionButton;        

        private Vector3 _startPositionRibbon;
        private Vector3 _startPositionDoActionButton;
        private Vector3 _startPositionName;

        /// <summary>
        /// Hidden elements start at zero scale and grow to 1 during the animation.
        /// </summary>
        private readonly Vector3 _startScale = Vector3.zero;
        private const float _finalScale = 1.0f;

        private Sequence _mySequence;

        private void Awake()
        {
            SaveStartPositions();
            Clear();
        }

        /// <summary>
        /// Начинает анимацию.
        /// </summary>
        /// <param name="callback">Колбек, выполняемый после выполнения анимации.</param>
        [ContextMenu("Execute")]
        public void StartAnimation(Action callback)
        {
            Clear();
            _mySequence = DOTween.Sequence();

            // Steps run in order. The ribbon slides in, then the item pops up and starts the
            // particles, then the shine grows while the name slides in, then the share button
            // grows while the action button slides in. Join makes each of those pairs run
            // together.
            _mySequence.Append(
           Ribbon.DOLocalMove(new Vector3(-4, 15, 0), 0.7f, false).SetEase(Ease.InOutExpo)).Append(
           Item.DOScale(_finalScale, 0.5f).SetEase(Ease.OutBack).SetDelay(0.05f)
            .OnPlay(StartParticleSystem)).Append(
            ShineEffect.DOScale(_finalScale, 0.5f).SetEase(Ease.OutBack).SetDelay(0.1f)).Join(
            Name.DOLocalMove(new Vector3(4, -121, 0), 0.7f, false).SetDelay(1.2f)).Append(
            ShareButton.DOScale(_finalScale, 0.5f).SetEase(Ease.OutBack).SetDelay(0.05f)).Join(
            DoActionButton.DOLocalMove(new Vector3(0, -400, 0), 0.7f, false).SetDelay(0.15f))
            .OnComplete(() => { if (callback != null) callback(); });
        }

        /// <summary>
        /// Очищает анимации.
        /// </summary>
        [ContextMenu("Clear")]
        public void Clear()
        {
            // Killing without completing stops a running sequence without firing its OnComplete
            // callback.
            _mySequence.Kill(false);

            Ribbon.localPosition = _startPositionRibbon;
            Name.localPosition = _startPositionName;
            DoActionButton.localPosition = _startPositionDoActionButton;

            Item.localScale =  _startScale;
            ShineEffect.localScale = _startScale;            
            ShareButton.localScale =  _startScale;

            Particle.Stop();
        }

        private void StartParticleSystem()
        {
            Particle.Play();
            Particle.gameObject.GetComponent<InsertInNGUI>().ShowParticle();
        }

        /// <summary>
        /// Сохраняет стартовые позиции для предметов, у которых анимация идёт как от центра.
        /// </summary>
        [ContextMenu("Save start positions")]
        private void SaveStartPositions()
        {
            _startPositionRibbon = Ribbon.localPosition;
            _startPositionName = Name.localPosition;
            _startPositionDoActionButton = DoActionButton.localPosition;
        }         
    }
}

/*
 * Animates one reward cell: its border pieces fill in one after another, then its icon jumps in
 * from a bag position, then its count label scales up. Each Show kills any earlier sequence before
 * building a new one, so cells can be reused.
 */
using DG.Tweening;
using UnityEngine;

public class RequirementRewardGridView : MonoBehaviour
{
    /// <summary>
    /// Values are bit flags (1, 2, 4), so Left | Right is 5; Middle alone shows neither side piece.
    /// </summary>
    public enum Type
    {
        Left = 1,
        Middle = 2,
        Right = 4
    }

    public UISprite Icon;
    public UILabel Count;
    public GameObject CountObject;
    
    [SerializeField] private UISprite _leftSprite;
    [SerializeField] private UISprite _centralSprite;
    [SerializeField] private UISprite _rightSprite;

    private Sequence _showingAnimation;
    private bool _isInitialized;
    private int _baseCentralDepth;
    private Vector3 _iconLocalPos;

    private const float _showAnimationTime = 0.3f;
   
    /// <summary>
    /// Each step lasts 0.3 s; with Left | Right the steps are three fills, the icon and the count,
    /// about 1.5 s in all.
    /// </summary>
    public void Show(Vector3 bagPosition, int index, Type type = Type.Middle)
    {
        bool isLeft = (type & Type.Left) == Type.Left;
        bool isRight = (type & Type.Right) == Type.Right;
        
        _leftSprite.gameObject.SetActive(isLeft);
        _rightSprite.gameObject.SetActive(isRight);
        
        if (_showingAnimation != null)
        {
            _showingAnimation.Kill();
        }

        _showingAnimation = DOTween.Sequence();
        // The base depth and icon position are captured only on the first Show, so later calls
        // restore the original values and not ones left over from an animation.
        if (!_isInitialized)
        {
            _isInitialized = true;
            _baseCentralDepth = _centralSprite.depth;
            _iconLocalPos = Icon.transform.localPosition;
        }
        // Each higher index sits one depth step lower.
        _centralSprite.depth = _baseCentralDepth - index;
        
        _leftSprite.fillAmount = 0.0f;
        _centralSprite.fillAmount = 0.0f;
        _rightSprite.fillAmount = 0.0f;
        Icon.transform.localScale = Vector3.zero;
        CountObject.transform.localScale = Vector3.zero;

        if (isLeft)
        {
            _showingAnimation.Append(DOTween.To(() => _leftSprite.fillAmount, x => _leftSprite.fillAmount = x, 1.0f, _showAnimationTime));
        }
        
        _showingAnimation.Append(DOTween.To(() => _centralSprite.fillAmount, x => _centralSprite.fillAmount = x, 1.0f, _showAnimationTime));
        
        if (isRight)
        {
            _showingAnimation.Append(DOTween.To(() => _rightSprite.fillAmount, x => _rightSprite.fillAmount = x, 1.0f, _showAnimationTime));
        }
        
        _showingAnimation.Append(Icon.transform.DOScale(1.0f, _showAnimationTime));

        Vector3 targetPos = _iconLocalPos;
        // bagPosition is a world position, while the jump target is the icon's stored local
        // position.
        Icon.transform.position = bagPosition;
        
        // Join runs the jump alongside the icon scale, and the drop sound plays when the jump
        // lands.
        _showingAnimation.Join(Icon.transform.DOLocalJump(targetPos, 10f, 1, _showAnimationTime).OnComplete(PlaySoundDrop));
        
        _showingAnimation.Append(CountObject.transform.DOScale(1.0f, _showAnimationTime));
    }

    private void PlaySoundDrop()
    {
        Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.MusicManager.AudioController.PlaySound("Put_the_product_in_cell");
    }
}

/*
 * Runs the reward window's entrance and opening effects. Coroutines move the header and chest in,
 * fade in the hint label and pulse a background circle, using DOTween ids so the pulse can later
 * be paused or killed. ResetSetting returns everything to its hidden starting state.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class RequirementRewardWindowView : MonoBehaviour
{
	public Transform ChestPivot;

	public UILabel PressOnChestLabel;

	public UIGrid RewardsGrid;

	public UIButton CollectRewardButton;

	public Assets.GUIUtils.DoTweenTranslate RewardPanelTranslateScript;

	public Assets.GUIUtils.DoTweenTranslate HeaderTranslateScript;

	public Assets.GUIUtils.DoTweenTranslate ChestTranslateScript;

	public UISprite BackgroundCircle;

	public InsertInNGUI ParticleScript;

	private bool _showComingAnimation;

	private bool _showOpenAnimation;

	public RequirementRewardWindowView()
	{
	}

	private IEnumerator AnimateComing()
	{
		yield return null;
		// After one frame, the header starts at 0.3 s, the chest at 0.6 s and the label fade-in at
		// 0.9 s.
		yield return new WaitForSeconds(0.3f);
		this.HeaderTranslateScript.MoveForward(null, Ease.OutBack);
		yield return new WaitForSeconds(0.3f);
		this.ChestTranslateScript.MoveForward(null, Ease.OutBack);
		yield return new WaitForSeconds(0.3f);
		DOTween.To(() => this.PressOnChestLabel.alpha, (float x) => {
			this.PressOnChestLabel.alpha = x;
		}, 1f, 0.3f);
		this.BackgroundCircle.alpha = 1f;
		this.BackgroundCircle.transform.DOScale(2.9f, 0.4f);
		// After growing to 2.9 in 0.4 s, the circle swings between 2.9 and 2.7 every 0.6 s
		// indefinitely, while its alpha swings between 1 and 0.75.
		this.BackgroundCircle.transform.DOScale(2.7f, 0.6f).SetLoops(-1, LoopType.Yoyo).SetDelay(0.4f).SetId("BackgroundScale");
		DOTween.To(() => this.BackgroundCircle.alpha, (float x) => {
			this.BackgroundCircle.alpha = x;
		}, 0.75f, 0.6f).SetLoops(-1, LoopType.Yoyo).SetDelay(0.4f).SetId("BackgroundAlpha");
	}

	private IEnumerator AnimateOpen(UISprite blackoutSprite)
	{
		yield return null;
		// Spreads the circle to 10 times scale and fades the blackout almost fully out, both over
		// 0.2 s.
		this.BackgroundCircle.transform.DOScale(10f, 0.2f);
		DOTween.To(() => this.BackgroundCircle.alpha, (float x) => {
			this.BackgroundCircle.alpha = x;
		}, 0.75f, 0.2f);
		DOTween.To(() => blackoutSprite.alpha, (float x) => {
			blackoutSprite.alpha = x;
		}, 0.01f, 0.2f);
	}

	public void ResetSetting(UISprite blackoutSprite)
	{
		// Killing the looping pulse tweens before resetting the values stops them from overwriting
		// the reset scale and alpha.
		DOTween.Kill("BackgroundScale", false);
		DOTween.Kill("BackgroundAlpha", false);
		this.PressOnChestLabel.alpha = 0f;
		this.BackgroundCircle.alpha = 0f;
		this.BackgroundCircle.transform.localScale = Vector3.one;
		if (blackoutSprite != null)
		{
			blackoutSprite.alpha = 1f;
		}
	}

	[ContextMenu("Animate")]
	public void ShowComingAnimation()
	{
		base.StartCoroutine(this.AnimateComing());
	}

	public void ShowOpenAnimation(UISprite blackoutSprite)
	{
		base.StartCoroutine(this.AnimateOpen(blackoutSprite));
	}

	private void Start()
	{
	}

	public void StopComingAnimation()
	{
		// Pausing instead of killing keeps the pulse tweens alive until ResetSetting kills them.
		DOTween.Pause("BackgroundScale");
		DOTween.Pause("BackgroundAlpha");
	}
}

/*
 * Holds the NGUI references for the light temple puzzle dialog and handles two behaviours itself.
 * While OnClickDelegate is set, each new first touch is raycast through the UI camera on the NGUI
 * layer. The delegate receives true with the first hit piece whose item is pasted, or false with
 * null otherwise. SetStackedPiecesWidgetState expands or collapses the right drop panel by moving
 * its bottom anchor offset, either at once or with a DOTween tween, and hides the collect rewards
 * button while the panel is expanded.
 */
using System;
using Assets.Entities;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LightTempleDialogView : MonoBehaviour
{
	public Action<bool, LightTemplePuzzlePieceDetailView> OnClickDelegate;

	[Header("Common")]
	public UIButton CloseButton;

	public UIWidget PuzzlePiecesHolder;
	public Transform ParentForPastedPieces;

	[Header("Grids")]
	public UIGrid MainPuzzleGrid;
	public UIGrid CompletedPuzzleGrid;
	public UIDragDropContainer RightDropPanel;
	public UIDragDropContainer CentralDropPanel;
	public GameObject RightTitle;
	public GameObject RightDescription;

	[Header("Reward Window")]
	public UIGrid ViewRewardsGrid;
	public UIPanel ViewCollectRewardsWindow;
	public UIPanel RewardsScrollPanel;
	public UIButton ViewCollectRewardsButton;
	public UIButton ViewCollectRewardsCloseButton;

	[Header("Info Window")]
	public UIButton InfoButton;
	public UIButton InfoCloseWindowButton;
	public UIPanel InfoWindow;

	[Header("Go Ahead")]
	public UIButton GoAheadButton;

	[Header("Buttons")]
	public UIButton MainPuzzlesButton;
	public UIButton CompletedPuzzlesButton;

	[Header("Localize")]
	public UILocalize DialogTitle;
	public UILocalize CurrentPuzzleTitle;
	public UILocalize RightPanelTitleLocalize;
	public UILocalize RightPanelDescriptionLocalize;
	public UILocalize RewardsWindowTitle;
	public UILocalize RewardsWindowDescription;
	public UILocalize InfoWindowTitle;
	public UILocalize InfoWindowDescription1;
	public UILocalize InfoWindowDescription2;
	public UILocalize InfoWindowDescription3;
	public UILocalize ViewCollectRewardButtonLocalize;
	public UILocalize GoAheadButtonLocalize;
	public UILocalize GoAheadLabelLocalize;

	private int _nguiLayerMask;
	/// <summary>
	/// These are the bottom offsets for the collapsed (105) and expanded (11) right drop panel. The
	/// threshold of 50 used below lies between them.
	/// </summary>
	private int _stackedWidgetBottomOffsetMax = 105;
	private int _stackedWidgetBottomOffsetMin = 11;

	private void Awake()
	{
		_nguiLayerMask = LayerMask.GetMask("NGUI");
	}

	private void Update()
	{
		if (OnClickDelegate == null)
			return;

		Vector3 pos;
		// GetClick reads only touch input, so mouse clicks never reach the delegate.
		if (GetClick(out pos))
		{
			Ray uiRay = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenPointToRay(pos);
			// RaycastAll returns every collider hit within 100 units along the ray, so a pasted
			// piece is found even when other NGUI colliders are hit too.
			RaycastHit2D[] hitInfos = Physics2D.RaycastAll(uiRay.origin, uiRay.direction, 100, _nguiLayerMask);
			if (hitInfos != null)
			{
				foreach (RaycastHit2D hitInfo in hitInfos)
				{
					if (hitInfo.collider == null)
						continue;

					LightTemplePuzzlePieceDetailView view =
						hitInfo.collider.GetComponent<LightTemplePuzzlePieceDetailView>();
					if (view != null && view.Item.Pasted)
					{
						OnClickDelegate(true, view);
						return;
					}
				}
			}

			// Reached when no pasted piece was hit, including touches that land on pieces not yet
			// pasted.
			OnClickDelegate(false, null);
		}
	}

	private bool GetClick(out Vector3 pos)
	{
		bool press = UnityEngine.Input.touchCount > 0 && UnityEngine.Input.touches[0].phase == TouchPhase.Began;
		if (press)
		{
			pos = UnityEngine.Input.touches[0].position;
			return true;
		}

		pos = -Vector3.one;
		return false;
	}

	public void SetStackedPiecesWidgetState(bool expanded, bool tween = false, float duration = 0.2f)
	{
		UIWidget widget = RightDropPanel.GetComponent<UIWidget>();
		if (widget == null)
		{
			Debug.LogError("LIGHT TEMPLE DIALOG: No UIWidget component on right drop panel");
			return;
		}

		int currentOffset = widget.bottomAnchor.absolute;
		// An offset below 50 counts as expanded, so a request matching the current state returns
		// without touching the button or the anchor.
		bool currIsExpanded = currentOffset < 50;
		if (expanded == currIsExpanded)
			return;

		ViewCollectRewardsButton.gameObject.SetActive(!expanded);

		float newOffset = expanded ? _stackedWidgetBottomOffsetMin : _stackedWidgetBottomOffsetMax;
		if (tween)
		{
			// ResetAnchors runs only when the tween completes, so the anchors are recomputed from
			// the final offset.
			DOTween.To(() => widget.bottomAnchor.absolute,
					x => widget.bottomAnchor.absolute = x,
					(int) newOffset,
					duration
				)
				.OnComplete(() => widget.ResetAnchors());
		}
		else
		{
			widget.bottomAnchor.absolute = (int) newOffset;
			widget.ResetAnchors();
		}
	}
}

/*
 * Plays the level-up reveal as one DOTween sequence: the frame and gong drop in, the ribbon and
 * level star slide into place, the flappers fan out and the buttons grow from near zero. Awake
 * captures the starting positions and then rewinds. Rewinding shrinks the buttons and restores the
 * frame, gong, ribbon, star, spark and flapper transforms; StartAnimation does this again before
 * building each new sequence. Grid items move in a separate sequence built by MakeGongsMoving,
 * each shifted by GongLocalOffset with a delay that grows with its index. The context-menu entries
 * run the same paths and first capture start values if Awake has not.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class LevelUpAnimation : MonoBehaviour
{
	public const int MaxRowsCount = 2;
	/// <summary>
	/// Local Y distance each grid item travels: subtracted when moving down, added when moving up.
	/// </summary>
	public const float GongLocalOffset = 1067f;
	
	[Header("1")]
	public Transform Frame;
	public Transform Gong;

	[Header("2")]
	public Transform TitleRibbon;
	public ParticleSystem Particle;

	[Header("3")]
	public Transform LevelStar;
	public UIGrid NowAvailableGrid;

	[Header("4")]
	public Transform SparkGong;

	public Transform FlapperLeft1;
	public Transform FlapperLeft2;
	public Transform FlapperLeft3;
	public Transform FlapperRight1;
	public Transform FlapperRight2;
	public Transform FlapperRight3;
	public ParticleSystem[] FlappersParticle;

	[Header("6")]
	public Transform CloseButton;
	public Transform ShareButton;
	public Transform NextButton;

	/// <summary>
	/// Scale the three buttons are set to before they grow to 1.
	/// </summary>
	private const float minimumScale = 0.01f;
	private Vector3 _frameStartPosition;
	private Vector3 _gongStartPosition;

	private Vector3 _titleRibbonStartPosition;

	private Vector3 _sparkGongStartPosition;
	private Vector3 _sparkGongStartScale;

	private Vector3 _levelStarStartPosition;

	private Sequence _sequence;

	/// <summary>
	/// Lets the context-menu entries capture start values on demand when Awake has not run, for
	/// example in the editor.
	/// </summary>
	private bool _isInitalValuesSet;

	/// <summary>
	/// Replaced on each MakeGongsMoving call; it is separate from _sequence, so completing
	/// _sequence does not affect it.
	/// </summary>
	private Sequence _gongsSequense;
	public Sequence GongsSequense
	{
		get { return _gongsSequense; }
	}

	/// <summary>
	/// Direction passed to the most recent MakeGongsMoving call.
	/// </summary>
	private bool _gongsMovingDown;
	public bool GongsMovingDown
	{
		get { return _gongsMovingDown; }
	}

	[ContextMenu("Execute")]
	public void ExecuteMenu()
	{
		if (!_isInitalValuesSet)
		{
			SetInitalValues();
		}
		StartAnimation();
	}

	[ContextMenu("Rewind")]
	public void RewindMenu()
	{
		if (!_isInitalValuesSet)
		{
			SetInitalValues();
		}

		RewindAnimation();
	}

	void Awake()
	{
		SetInitalValues();
		// Captures the authored pose first, then moves everything into the pre-animation state.
		RewindAnimation();
	}

	void SetInitalValues()
	{
		_frameStartPosition = Frame.localPosition;
		_gongStartPosition = Gong.localPosition;

		_titleRibbonStartPosition = TitleRibbon.localPosition;

		_sparkGongStartPosition = SparkGong.localPosition;
		_sparkGongStartScale = SparkGong.localScale;

		_levelStarStartPosition = LevelStar.localPosition;

		_isInitalValuesSet = true;
	}

	public void RewindAnimation()
	{
		PrepareAnimation();
		Clear();
	}

	private void PrepareAnimation()
	{
		var minVector = Vector3.one*minimumScale;

		CloseButton.localScale = minVector;
		ShareButton.localScale = minVector;
		NextButton.localScale = minVector;

		// Restores the captured spark scale, undoing the DOScale to 1 from a previous run.
		SparkGong.localScale = _sparkGongStartScale;
	}

	public void Clear()
	{
		// Zeroes the flappers, putting them in the folded pose the sequence opens them from.
		RewindFlappers();

		SparkGong.localPosition = _sparkGongStartPosition;
		LevelStar.localPosition = _levelStarStartPosition;

		Frame.localPosition = _frameStartPosition;
		Gong.localPosition = _gongStartPosition;

		TitleRibbon.localPosition = _titleRibbonStartPosition;

		Particle.Stop();
	}

	public void StartAnimation(TweenCallback callback = null)
	{
		RewindAnimation();

		// A previous sequence is forced to its end state, which also runs its completion callback,
		// before the field is replaced.
		if (_sequence != null)
		{
			_sequence.Complete();
		}

		_sequence = DOTween.Sequence();

		// The frame moves in world Y to 0 while the gong drops in local Y alongside it; the
		// particle starts when this tween first plays.
		_sequence.Append(Frame.DOMoveY(0f, 1f).SetEase(Ease.InExpo).OnPlay(() =>
		{
			StartParticleSystem(Particle);
		}));
		_sequence.Join(Gong.DOLocalMoveY(72f, 1f).SetEase(Ease.InExpo));
		_sequence.Append(Gong.DOShakeScale(1.2f, 0.05f, 5, 90));

		_sequence.Join(TitleRibbon.DOLocalMove(new Vector3(-24f, 116f, 0f), 0.5f).SetEase(Ease.InOutExpo).SetDelay(0.2f));

		// Inserted at an absolute 1.2 seconds, so its timing does not depend on the appended steps
		// around it.
		_sequence.Insert(1.2f, LevelStar.DOLocalMoveY(125f, 0.9f).SetEase(Ease.InCubic));

		// Lays out the grid first, because MakeGongMoving computes each end Y from the item's
		// current local position.
		NowAvailableGrid.Reposition();
		MakeGongsMoving(NowAvailableGrid);

		// The grid sequence runs on its own timeline, so this delay makes it start 2.2 seconds
		// after StartAnimation is called.
		_gongsSequense.SetDelay(2.2f);
		
		// Left and right flappers share the same target positions and take rotations of opposite
		// sign.
		_sequence.Append(FlapperLeft1.DOLocalMove(new Vector3(105f, 37f, 0f), 0.4f));
		_sequence.Join(FlapperRight1.DOLocalMove(new Vector3(105f, 37f, 0f), 0.4f));
		_sequence.Join(FlapperLeft1.DORotate(new Vector3(0f, 0f, -10f), 0.4f));
		_sequence.Join(FlapperRight1.DORotate(new Vector3(0f, 0f, 10f), 0.4f));

		_sequence.Join(FlapperLeft2.DOLocalMove(new Vector3(149f, 29f, 0f), 0.4f));
		_sequence.Join(FlapperRight2.DOLocalMove(new Vector3(149f, 29f, 0f), 0.4f));
		_sequence.Join(FlapperLeft2.DORotate(new Vector3(0f, 0f, -22f), 0.4f));
		_sequence.Join(FlapperRight2.DORotate(new Vector3(0f, 0f, 22f), 0.4f));

		_sequence.Join(FlapperLeft3.DOLocalMove(new Vector3(194f, 22f, 0f), 0.4f));
		_sequence.Join(FlapperRight3.DOLocalMove(new Vector3(194f, 22f, 0f), 0.4f));
		_sequence.Join(FlapperLeft3.DORotate(new Vector3(0f, 0f, -35f), 0.4f));
		_sequence.Join(FlapperRight3.DORotate(new Vector3(0f, 0f, 35f), 0.4f));

		_sequence.Join(SparkGong.DOScale(1f, 0.1f));
		_sequence.Join(SparkGong.DOLocalMoveY(64.4f, 0.5f));

		// The buttons grow in a final step after the flappers and spark.
		_sequence.Append(CloseButton.DOScale(1f, 1f).SetEase(Ease.OutBack));
		_sequence.Join(ShareButton.DOScale(1f, 1f).SetEase(Ease.OutBack));
		_sequence.Join(NextButton.DOScale(1f, 1f).SetEase(Ease.OutBack));

		if (callback != null)
		{
			_sequence.OnComplete(callback);
		}

		// Tags the sequence so DOTween's id-based calls can reach it.
		_sequence.SetId("LevelUp");
	}
	
	/// <summary>
	/// Перемещение элементов
	/// </summary>
	/// <param name="gridElement">Элемент</param>
	/// <param name="index">Индекс, для более реалистичного анимирования</param>
	/// <param name="isMovingDown">Анимировать спуск или подъём</param>
	public Tweener MakeGongMoving(Transform gridElement, int index, bool isMovingDown = true)
	{
		// Only the matching side of each conditional below is used in its branch. Down: end Y =
		// start - 1067 over 0.5 s, OutBack, delay 0.15 + index/(15 + 2*index); index 0 waits 0.15
		// s, index 3 waits 0.15 + 3/21 ≈ 0.29 s. Up: end Y = start + 1067 over 0.15 s, InBack,
		// delay 0.1 + index/(20 + 2*index), then the item is deactivated.
		if (isMovingDown)
		{
			return gridElement.DOLocalMoveY(gridElement.localPosition.y -
			                                GongLocalOffset*(isMovingDown ? 1 : -1),
				0.5f)
				.SetEase(isMovingDown ? Ease.OutBack : Ease.InBack)
				.SetDelay(0.15f + index/(15f + index*2));
		}

		/// <summary>
		/// Исключает медленное скрывание
		/// </summary>		
		return gridElement.DOLocalMoveY(gridElement.localPosition.y -
		                                GongLocalOffset*(isMovingDown ? 1 : -1),
			0.15f)
			.SetEase(isMovingDown ? Ease.OutBack : Ease.InBack)
			.SetDelay(0.1f + index/(20f + index*2))
			.OnComplete(() =>
			{
				gridElement.gameObject.SetActive(false);
			});
	}

	private void StartParticleSystem(ParticleSystem particle)
	{
		// Requires an InsertInNGUI component on the particle's own GameObject.
		particle.Play();
		particle.GetComponent<InsertInNGUI>().ShowParticle();
	}

	[ContextMenu("PlayParticle")]
	public void ShotFlappers()
	{
		// Plays all flapper particles, dips the flappers down for 0.2 s, then returns them to the
		// spread pose StartAnimation ends with.
		var s = DOTween.Sequence();

		for (int i = 0; i < FlappersParticle.Length; i++)
		{
			StartParticleSystem(FlappersParticle[i]);
		}

		s.Append(FlapperLeft1.DOLocalMove(new Vector3(88f, -82f, 0f), 0.2f));
		s.Join(FlapperRight1.DOLocalMove(new Vector3(88f, -82f, 0f), 0.2f));

		s.Join(FlapperLeft2.DOLocalMove(new Vector3(103f, -83f, 0f), 0.2f));
		s.Join(FlapperRight2.DOLocalMove(new Vector3(103f, -83f, 0f), 0.2f));

		s.Join(FlapperLeft3.DOLocalMove(new Vector3(126f, -73f, 0f), 0.2f));
		s.Join(FlapperRight3.DOLocalMove(new Vector3(126f, -73f, 0f), 0.2f));



		s.Append(FlapperLeft1.DOLocalMove(new Vector3(105f, 37f, 0f), 0.4f));
		s.Join(FlapperRight1.DOLocalMove(new Vector3(105f, 37f, 0f), 0.4f));

		s.Join(FlapperLeft2.DOLocalMove(new Vector3(149f, 29f, 0f), 0.4f));
		s.Join(FlapperRight2.DOLocalMove(new Vector3(149f, 29f, 0f), 0.4f));

		s.Join(FlapperLeft3.DOLocalMove(new Vector3(194f, 22f, 0f), 0.4f));
		s.Join(FlapperRight3.DOLocalMove(new Vector3(194f, 22f, 0f), 0.4f));
	}

	private void RewindFlappers()
	{
		FlapperLeft1.localPosition = Vector3.zero;
		FlapperLeft1.localRotation = Quaternion.Euler(Vector3.zero);
		FlapperLeft2.localPosition = Vector3.zero;
		FlapperLeft2.localRotation = Quaternion.Euler(Vector3.zero);
		FlapperLeft3.localPosition = Vector3.zero;
		FlapperLeft3.localRotation = Quaternion.Euler(Vector3.zero);

		FlapperRight1.localPosition = Vector3.zero;
		FlapperRight1.localRotation = Quaternion.Euler(Vector3.zero);
		FlapperRight2.localPosition = Vector3.zero;
		FlapperRight2.localRotation = Quaternion.Euler(Vector3.zero);
		FlapperRight3.localPosition = Vector3.zero;
		FlapperRight3.localRotation = Quaternion.Euler(Vector3.zero);
	}

	/// <summary>
	/// Every child's tween is joined at the start of the sequence, so they run in parallel and are
	/// staggered only by their own delays. An empty grid gives an empty sequence.
	/// </summary>
	public void MakeGongsMoving(UIGrid grid, bool isMovingDown = true, Action callback = null)
	{
		_gongsMovingDown = isMovingDown;

		_gongsSequense = DOTween.Sequence();
		for (int i = 0; i < grid.GetChildList().Count; i++)
		{
			var child = grid.GetChild(i);
			_gongsSequense.Join(MakeGongMoving(child, i, isMovingDown));
		}

		if (callback != null)
		{
			_gongsSequense.OnComplete(() =>
			{
				callback();
			});
		}
	}
}

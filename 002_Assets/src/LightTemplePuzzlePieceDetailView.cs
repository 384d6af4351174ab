/*
 * Drag-and-drop view for a single light temple puzzle piece. It raises an event when a drag starts
 * and another when the piece is released over a surface, and while dragging it follows the UI
 * camera's world position of the input push point. Highlighting swaps the NGUI sprite for the
 * Unity sprite renderer object and fits the child particle system's shape to the piece's polygon
 * collider. Equality and hashing use the item id, so two views with the same piece id compare
 * equal.
 */
using System;
using Assets.Entities;
using UnityEngine;

public class LightTemplePuzzlePieceDetailView : CommonUIDragDrop
{
	public event Action<LightTemplePuzzlePieceDetailView> OnStartDragEvent;
	public event Action<LightTemplePuzzlePieceDetailView, GameObject> OnReleaseDragEvent;

	[NonSerialized]
	public LightTemplePuzzlePieceItem Item;

	private ParticleSystem _particleSystem;
	private ParticleSystem _ParticleSystem
	{
		get
		{
			// The child particle system is looked up again on every access, including inactive
			// children, so it is found even while switched off.
			_particleSystem = GetComponentInChildren<ParticleSystem>(true);
			return _particleSystem;
		}
	}

	[NonSerialized]
	public GameObject UnitySpriteRenderer;

	public static Material HighlightMaterial
	{
		get
		{
			if (_highlightMaterial == null)
				_highlightMaterial = Resources.Load<Material>("LightTemplePuzzlePieceGlowing");
			return _highlightMaterial;
		}
	}

	private static Material _highlightMaterial;

	private bool _highlighted;

	private Color32 _highlightTint = new Color32(255, 255, 255, 255);
	private Color32 _normalColor = new Color32(250, 250, 250, 255);

	public bool Highlighted
	{
		get { return _highlighted; }
		set
		{
			if (_highlighted != value)
			{
				_highlighted = value;

				UISprite sprite = GetComponent<UISprite>();
				if (sprite != null)
				{
					// The NGUI sprite and the Unity sprite renderer object are shown one at a
					// time. The particles are toggled only when a PolygonCollider2D is present.
					sprite.enabled = !_highlighted;

					if (UnitySpriteRenderer != null)
					{
						UnitySpriteRenderer.SetActive(_highlighted);
						
						var shape = _ParticleSystem.shape;
						PolygonCollider2D coll = GetComponent<PolygonCollider2D>();
						if (coll != null)
						{
							shape.mesh = coll.CalculatePolygonMesh();

							_ParticleSystem.gameObject.SetActive(_highlighted);
						}
						else
						{
							Debug.LogError("NO UNITY SPRITE");
						}
					}
				}
			}
		}
	}

	public override bool Equals(object other)
	{
		if (Item == null || other == null)
			return base.Equals(other);

		LightTemplePuzzlePieceDetailView pieceView = other as LightTemplePuzzlePieceDetailView;
		if (pieceView != null)
			return Item.Id.Equals(pieceView.Item.Id);
		return false;
	}

	public override int GetHashCode()
	{
		if (Item == null)
			return base.GetHashCode();
		return Item.Id;
	}

	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();

		if (OnStartDragEvent != null)
			OnStartDragEvent(this);
	}

	protected override void OnDragDropMove(Vector2 delta)
	{
		// This replaces the delta-based move: the piece is placed directly at the push position
		// converted to world space.
		mTrans.position =
			Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(
				_inputController.GetPushPosition());
	}

	protected override void OnDragDropRelease(GameObject surface)
	{
		base.OnDragDropRelease(surface);

		if (OnReleaseDragEvent != null)
			OnReleaseDragEvent(this, surface);
	}
}

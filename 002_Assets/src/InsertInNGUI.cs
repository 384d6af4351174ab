/*
 * Displays non-NGUI renderers (FBX animation meshes, particle systems or sprite renderers) inside
 * an NGUI panel. On Start, ReRender picks a path by Type. The FBX path fades colours from
 * transparent to white and gives each renderer a material copy on the parent panel's starting
 * render queue. The particle path waits one frame and then applies the same render queue step. The
 * sprite path fades in and replaces each sprite renderer with a UI2DSprite sized from its texture.
 * The material copies are tracked and destroyed in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Entities;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Класс художника, отвечает за отображение анимации как обычного префаба
/// </summary>
public class InsertInNGUI : MonoBehaviour
{
    /// <summary>
    /// The values are numbered explicitly because Type is a serialized field; renumbering would
    /// change the meaning of saved objects.
    /// </summary>
    public enum InsertPrefabType
    {
        FBX_Animation = 0,
        Particle_system = 1,
        Sprite_Renderer = 2
    }

    public InsertPrefabType Type;

    private UIPanel _parentPanel;
    private Material _mMat;
    private readonly List<Material> _createdMaterials = new List<Material>();
    private Renderer[] _renderers;

    /// <summary>
    /// This is only a starting value; SetRenderQueueWithOffset replaces it with the panel's
    /// starting render queue.
    /// </summary>
    private int _renderQueue = 3000;

    private void Start()
    {
        ReRender();
    }

    /// <summary>
    /// публичный метод перерисовки
    /// </summary>
    public void ReRender()
    {
        switch (Type)
        {
            case InsertPrefabType.FBX_Animation:
                ShowFBXAnimation();
                break;
            case InsertPrefabType.Particle_system:
                ShowParticle();
                break;
            case InsertPrefabType.Sprite_Renderer:
                ShowSpriteRenderer();
                break;
        }
    }

    private void SetRenderQueue()
    {
        SetRenderQueueWithOffset(0);
    }

    /// <summary>
    /// устанавливает определенный рендер-коэффициент для рендер-объекта
    /// </summary>
    public void SetRenderQueueWithOffset(int offset)
    {
        // Requires a UIPanel among the parents. The lookup is repeated on every call, so the
        // object follows whichever panel it currently sits under.
        _parentPanel = NGUITools.FindInParents<UIPanel>(transform);
        _renderQueue = _parentPanel.startingRenderQueue;

        if (_renderers != null)
        {
            for (int i = 0; i < _renderers.Length; i++)
            {
                Renderer localRenderer = _renderers[i];
                // Renderers are moved to the NGUI layer, the same layer the NGUI widgets use.
                localRenderer.gameObject.layer = LayerMask.NameToLayer("NGUI");
                // Each renderer gets a copy of its first material, recorded for OnDestroy, so the
                // queue change does not touch the shared asset. For example, a panel queue of 3000
                // with offset 2 gives 3002.
                _mMat = new Material(localRenderer.materials[0]);
                _createdMaterials.Add(_mMat);

                if (localRenderer != null && _mMat.renderQueue != _renderQueue + offset)
                {
                    _mMat.renderQueue = _renderQueue + offset;
                    localRenderer.material = _mMat;
                }
            }
        }
    }

    #region Render Queue

    /// <summary>
    /// получает все рендереры
    /// </summary>
    private void GetRenderers()
    {
        _renderers = GetComponentsInChildren<Renderer>(true);
    }

    /// <summary>
    /// меняет альфу на renderer-объекте
    /// </summary>
    private void SetAlpha(float alphaValue)
    {
        if (_renderers != null)
        {
            foreach (Renderer localRenderer in _renderers)
            { 
                // Only materials that have a _Color property are changed; the others keep their
                // alpha.
                if (localRenderer.material.HasProperty("_Color"))
                {
                    localRenderer.material.color = new Color(localRenderer.material.color.r,
                        localRenderer.material.color.g, localRenderer.material.color.b, alphaValue);
                }
            }
        }
    }

    #endregion
    

    /// <summary>
    /// анимирует появление анимации FBX'ки (просто клипа). Тут ничего особого
    /// </summary>
    [ContextMenu("FBX")]
    public void ShowFBXAnimation()
    {
        GetRenderers();

        Sequence animSequence = DOTween.Sequence();
        // Both callbacks sit at the start of the sequence, and the joined tweens start there too,
        // fading each colour to opaque white over 0.5 s.
        animSequence.AppendCallback(() => SetAlpha(0.0f));
        animSequence.AppendCallback(SetRenderQueue);
        
        if (_renderers != null)
        {
            for (int i = 0; i < _renderers.Length; i++)
            {
                Renderer localRenderer = _renderers[i];

                if (localRenderer.material.HasProperty("_Color"))
                {
                    // The target is opaque white, so any tint the material had is replaced as it
                    // fades in.
                    animSequence.Join(DOTween.To(() => localRenderer.material.color, x => localRenderer.material.color = x, 
                        new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.5f));
                }
            }
        }
    }

    /// <summary>
    /// анимирует появление партикла. Принудительно делает renderer как раз для партикл-системы
    /// </summary>
    [ContextMenu("Particle")]
    public void ShowParticle()
    {
        if (gameObject.activeSelf && gameObject.activeInHierarchy)
        {
            // Coroutines cannot run on an inactive object, so an inactive object is simply not
            // processed.
            StartCoroutine(InsertParticleNextFrame());
        }
    }

    private IEnumerator InsertParticleNextFrame()
    {
        // The yield delays collection by one frame, so renderers added during that frame are
        // included.
        yield return null;

        GetRenderers();
        SetRenderQueue();
    }

    /// <summary>
    /// отображает как обычный sprite
    /// </summary>
    [ContextMenu("Sprite")]
    public void ShowSpriteRenderer()
    {
        GetRenderers();

        Sequence animSequence = DOTween.Sequence();
        animSequence.AppendCallback(() => SetAlpha(0.0f));
        // SpriteRendererCallback destroys the renderers at the start of the sequence, which is why
        // the joined tweens check for null and fall back to white.
        animSequence.AppendCallback(SpriteRendererCallback);

        if (_renderers != null)
        {
            for (int i = 0; i < _renderers.Length; i++)
            {
                Renderer localRenderer = _renderers[i];

                animSequence.Join(DOTween.To(() => localRenderer != null ? localRenderer.material.color : Color.white,
                    x => { if (localRenderer != null) localRenderer.material.color = x; },
                    new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.5f));
            }
        }
    }

    /// <summary>
    /// текстура иногда не влезает под заданный размер (размер анимки), поэтому нужно вытаскивать реальную текстуру.
    /// </summary>
    public void SpriteRendererCallback()
    {
        // Texture pixel sizes are divided by this factor to get the widget size; for example, a
        // texture rect 272 pixels wide gives a width of 100.
        float currentPixelCoeff = 2.72f;
        float scaleToAchive = Toolbox.Instance.UIRoot.transform.localScale.x;

        if (_renderers != null)
        {
            for (int i = 0; i < _renderers.Length; i++)
            {
                Transform rendererTransform = _renderers[i].gameObject.transform;
                // Each renderer is replaced by a UI2DSprite on the same object, keeping its sprite
                // and using its sortingOrder as the NGUI depth. The cast requires every renderer
                // found to be a SpriteRenderer.
                UI2DSprite sprite = rendererTransform.gameObject.AddComponent<UI2DSprite>();

                sprite.sprite2D = ((SpriteRenderer) _renderers[i]).sprite;
                sprite.depth = _renderers[i].sortingOrder;
                sprite.width = (int)(sprite.sprite2D.textureRect.width / currentPixelCoeff);
                sprite.height = (int)(sprite.sprite2D.textureRect.height / currentPixelCoeff);

                // If the parent's scale differs from the UI root's scale, the object is scaled to
                // the root scale; otherwise its local position is divided by it. For example, with
                // a root scale of 0.5, a position of (10, 4) becomes (20, 8).
                if(rendererTransform.parent.localScale.x != scaleToAchive)
                {
                    rendererTransform.localScale = scaleToAchive * Vector3.one;
                }
                else
                {
                    float x = rendererTransform.localPosition.x * (1f / scaleToAchive);
                    float y = rendererTransform.localPosition.y * (1f / scaleToAchive);

                    rendererTransform.localPosition = new Vector3(x, y, rendererTransform.localPosition.z);
                }

                // The original renderer is destroyed so that only the NGUI widget draws the
                // sprite.
                Destroy(_renderers[i]);
            }
        }
    }

    [ContextMenu("Debug")]
    public void DebugRenderQueue()
    {
        Debug.Log(_renderQueue);
    }

    private void OnDestroy()
    {
        // Destroys the material copies made in SetRenderQueueWithOffset.
        foreach (Material createdMaterial in _createdMaterials)
        {
            if (createdMaterial != null)
            {
                Destroy(createdMaterial);
            }
        }
        _createdMaterials.Clear();
    }
}

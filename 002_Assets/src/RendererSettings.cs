/*
 * Mirrors a Renderer's sorting layer and order into editable fields and writes them back when they
 * are edited in the inspector.
 */
using UnityEngine;

public class RendererSettings : MonoBehaviour
{
    private Renderer _renderer;

    public string SortingLayerName;
    public int SortingOrder;

    private void Awake()
    {
        // Copying the renderer's values at start keeps the fields in step with what is actually
        // drawn.
        _renderer = GetComponent<Renderer>();
        SortingLayerName = _renderer.sortingLayerName;
        SortingOrder = _renderer.sortingOrder;
    }

    //-- When values change in Edit Mode, SortingLayerName and SortingOrder do not affect the renderer unless they are applied in code.
    public void OnValidate()
    {
        // Fetched again because Awake may not have run in Edit Mode.
        _renderer = GetComponent<Renderer>();
        _renderer.sortingLayerName = SortingLayerName;
        _renderer.sortingOrder = SortingOrder;
    }
}

// Stand-in for NGUI's UIRoot (the NGUI plug-in is a host these machines lack): the top of the
// NGUI object tree. It scales itself by 2 / screen height, so that under an orthographic camera
// of size 1 one unit of its children's local space is one screen pixel.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    private void Awake()
    {
        UpdateScale();
    }

    private void Update()
    {
        UpdateScale();
    }

    private void UpdateScale()
    {
        float size = 2f / Mathf.Max(Screen.height, 1);
        Vector3 scale = transform.localScale;
        if (scale.x != size || scale.y != size || scale.z != size)
        {
            transform.localScale = new Vector3(size, size, size);
        }
    }
}

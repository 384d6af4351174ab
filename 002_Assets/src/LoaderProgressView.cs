/*
 * Holds inspector references to a loader's progress label and the pivot for its animated
 * indicator.
 */
using UnityEngine;

public class LoaderProgressView : MonoBehaviour
{
    public UILabel ProgressText;
    public UIWidget AnimatedLoaderPivot;
}

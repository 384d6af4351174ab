/*
 * Keeps a single UI root alive across scene loads and immediately destroys any duplicate that
 * awakes.
 */
using UnityEngine;

public class UIRootDontDestroyOnLoad : MonoBehaviour
{
    public void Awake()
    {
        DontDestroyOnLoad(this);

        if (FindObjectsOfType(GetType()).Length > 1)
        {
            DestroyImmediate(gameObject);
        }
    }
}

/*
 * Exposes the animated loader's background and farm screenshot textures as inspector-assigned
 * fields.
 */
using UnityEngine;

public class LoaderAnimatedView : MonoBehaviour
{
	public UITexture BackgroundTexture;
	public UITexture FarmScreenshotTexture;
}

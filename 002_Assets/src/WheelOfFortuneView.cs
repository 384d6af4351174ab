using UnityEngine;
using Assets.Arch.Events;

/// <summary>
/// Container of wheel of fortune's references
/// </summary>
public class WheelOfFortuneView : MonoBehaviour
{
    [Header("Baloon")]
	/// <summary>
	/// Animator that contains all animations: flying away/towards
	/// </summary>
	public Animator BaloonAnimator;
	/// <summary>
	/// Input listener of the baloon
	/// </summary>
	public InputListener BaloonListener;
	/// <summary>
	/// Offset that wheel has when it lands
	/// </summary>
	public Vector3 LocalOffsetBeforeLanding;
    /// <summary>
    /// Offset that target wheel has when lands
    /// </summary>
    public Vector3 LocalOffsetToFlyTo;

    [Header("Main")]
    /// <summary>
    /// Animator for tent scaling animation
    /// </summary>
    public Animator PedestalAnimator;
    /// <summary>
    /// Object that contains wheel
    /// </summary>
    public GameObject PedestalWheel;
    /// <summary>
    /// Collider of tent without wheel
    /// </summary>
    public Collider2D PedestalCollider;
    /// <summary>
    /// Collider of tent with wheel
    /// </summary>
    public Collider2D PedestalWithWheelCollider;
}

/*
 * Switches the mailbox object's Animator between idle and bump states, each in a normal and a full
 * variant. The chosen state hash is remembered and played at once. Calls before Awake, or on an
 * object without an Animator, only update the remembered hash.
 */
using UnityEngine;

public class MailboxView : MonoBehaviour {
    /// <summary>
    /// Last requested state. StopActiveAnimation resets it to plain idle.
    /// </summary>
    private int _currentAnimationHash;
    
    /// <summary>
    /// State names are hashed once per instance so Play does not rehash strings on every switch.
    /// </summary>
    private readonly int _idleAnimationHash = Animator.StringToHash("idle");
    private readonly int _idleFullAnimationHash = Animator.StringToHash("full");
    private readonly int _bumpAnimationHash = Animator.StringToHash("bump");
    private readonly int _bumpFullAnimationhash = Animator.StringToHash("bump_full");

    private Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    /// <summary>
    /// isFull picks the full variant of the idle state.
    /// </summary>
    public void SwitchToIdleAnimation(bool isFull)
    {
        if (isFull)
        {
            SwitchAnimation(_idleFullAnimationHash);
        }
        else
        {
            SwitchAnimation(_idleAnimationHash);
        }
    }

    public void SwitchToBumpAnimation(bool isFull)
    {
        if (isFull)
        {
            SwitchAnimation(_bumpFullAnimationhash);
        }
        else
        {
            SwitchAnimation(_bumpAnimationHash);
        }
    }

    private void SwitchAnimation(int animationHash)
    {
        _currentAnimationHash = animationHash;
        PlayActiveAnimation();
    }

    private void PlayActiveAnimation()
    {
        if (_animator != null)
        {
            _animator.Play(_currentAnimationHash);
        }
    }

    /// <summary>
    /// Halts Animator playback and makes plain idle the remembered state.
    /// </summary>
    private void StopActiveAnimation()
    {
        if (_animator != null)
        {
            _animator.StopPlayback();
        }
        _currentAnimationHash = _idleAnimationHash;
    }
}

/*
 * Base for popup panels. Instantiate builds a panel only when the base check passes and the UI
 * manager accepts this panel type: it creates the panel, fills it, links abilities and registers
 * it, and otherwise disposes. InstantiateController places the prefab copy under the UI manager's
 * object at the origin. It then caches an optional slide script, updates every widget and applies
 * an optional position script. Show and HideAndDestroy slide the panel in and out, and Destroy
 * runs a one-time close callback before destroying the blocking background and the panel object.
 */
using System;
using Assets.Arch.Mvc;
using DG.Tweening;
using UnityEngine;

public abstract class PopupPanelController : UserInterfaceController
{
    protected Assets.GUIUtils.DoTweenTranslate _translateScript;
    protected Action _closeCallback;

    public PopupPanelController(Item item, Controller parent) : base(item, parent)
    {
        // Set after the base constructor runs, so they replace any sound names it assigned.
        _openInterfaceSoundName = string.Empty;
        _closeInterfaceSoundName = string.Empty;
    }

    public override void InstantiateController()
    {
        base.InstantiateController();

        GameObject = NGUITools.AddChild(Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.UserInterfacesManagerController.GameObject, Prefab);

        GameObject.transform.localPosition = Vector3.zero;

        _translateScript = GameObject.GetComponentInChildren<Assets.GUIUtils.DoTweenTranslate>();

        if (_translateScript == null)
        {
            Assets.Entities.SystemInformationController.Debug("Tween script not found!", false);
        }

        var widgets = GameObject.GetComponentsInChildren<UIWidget>();

        foreach (var widget in widgets)
        {
            // Widgets are updated before the position script runs, so it works from their current
            // layout.
            widget.Update();
        }

        var positionObject = GameObject.GetComponentInChildren<Assets.GUIUtils.SetPositionObject>();

        if (positionObject == null)
        {
            Assets.Entities.SystemInformationController.Debug("Set position script not found!", false);
        }
        else
        {
            positionObject.SetPosition();
        }
    }

    public override bool Instantiate()
    {
        var canBeInstantiated = base.Instantiate();

        // Checked with the runtime type, so each derived panel type is accepted or refused on its
        // own.
        var canBeRegistered = Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.UserInterfacesManager.PopupPanelCanBeRegistrated(GetType());

        if (canBeInstantiated && canBeRegistered)
        {
            InstantiateController();

            // FillPanel needs the view cached by InstantiateController, and the panel is
            // registered only once it is fully built.
            FillPanel();

            LinkSpecialAbilities();
            
            Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.UserInterfacesManager.RegistratePopupPanel(this);
        }
        else
        {
            // Runs when either check fails, so a refused panel is never built or registered.
            Dispose();
        }

        return canBeInstantiated && canBeRegistered;
    }

    public void Show()
    {
        if (_translateScript != null)
        {
            _translateScript.MoveForward(null, Ease.OutBack);
        }
    }

    /// <summary>
    /// With a slide script, the callback and Destroy wait until the slide-out ends; without one,
    /// both run at once. The callback always runs before Destroy.
    /// </summary>
    public virtual void HideAndDestroy(Action callback = null)
    {
        if (_translateScript != null)
        {
            _translateScript.MoveBackward(() =>
            {
                if (callback != null)
                {
                    callback();
                }

                Destroy();
            }, Ease.InBack);
        }
        else
        {
            if (callback != null)
            {
                callback();
            }

            Destroy();
        }
    }

    public void SetCloseCallback(Action callback)
    {
        // Only one close callback is kept; a later call replaces the earlier one.
        _closeCallback = callback;
    }

    public override void Destroy(Assets.Arch.Mvc.Item item = null)
    {
        if (_closeCallback != null)
        {
            _closeCallback();
            // Cleared after running, so a second Destroy does not call it again.
            _closeCallback = null;
        }

        if (_blockingBackground != null)
        {
            NGUITools.Destroy(_blockingBackground);
        }

        NGUITools.Destroy(GameObject);
    }
    
    protected virtual void FillPanel()
    {
        //Заполнение панели
    }
}

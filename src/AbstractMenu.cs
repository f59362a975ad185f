/*
 * Base for menus. Setting IsVisible registers or unregisters the menu with UIController, calls the
 * OnShow or OnHide hook, and starts the transition animations. Each LateUpdate, the first child is
 * treated as the content object and is kept active while the menu is visible or any of its
 * animations still plays, so a hide transition stays on screen until it ends. Menus flagged
 * openedAtStart open one frame after Awake.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class AbstractMenu : MonoBehaviour
{
    public UIAnimationAbstract[] TransitionAnimations;

    public bool openedAtStart = false;

    private bool _isVisible;

    private GameObject _cachedContent;
    private bool _cachedContentSet = false;

    public GameObject Content
    {
        get
        {
            if( _cachedContentSet == false )
            {
                _cachedContentSet = true;
                // Cached on first access; the menu needs at least one child for GetChild(0) to
                // succeed.
                _cachedContent = transform.GetChild(0).gameObject;
            }

            return _cachedContent;
        }
    }

    #region Mono Methods

    void Awake()
    {
        // _isVisible is already false here, so the setter returns early and no hide hook,
        // unregister or animation runs.
        IsVisible = false;

        if( openedAtStart )
        {
            StartCoroutine(OpenAtStartRoutine());
        }
    }

    private IEnumerator OpenAtStartRoutine()
    {
        // The one-frame wait moves the show, including its UIController.Instance access, until
        // after the Awake calls have finished.
        yield return null;

        IsVisible = true;
    }


    void LateUpdate()
    {
        Content.SetActive(IsVisibleOrAnimating);
    }

    #endregion

    public bool IsVisibleOrAnimating
    {
        get
        {
            // With an empty TransitionAnimations array, FirstOrDefault yields null, so only
            // _isVisible counts.
            return _isVisible ||
                   TransitionAnimations.FirstOrDefault(anim => anim.IsPlaying) != null;
        }
    }

    public bool IsVisible
    {
        get
        {
            return _isVisible;
        }
        set
        {
            // Setting the current value does nothing, so repeated Show or Hide calls don't
            // register twice or restart animations.
            if (value == IsVisible)
            {
                return;
            }

            _isVisible = value;

            if (_isVisible)
            {
                UIController.Instance.AddActiveUI(this);

                OnShow();

                foreach (var anim in TransitionAnimations)
                {
                    if (anim is UIAnimationTransition)
                    {
                        (anim as UIAnimationTransition).PlayIn();
                    }
                    else
                    {
                        anim.Play();
                    }
                }

            }
            else
            {
                UIController.Instance.RemoveActiveUI(this);

                OnHide();

                foreach (var anim in TransitionAnimations)
                {
                    // Only transition animations get a hide step; other animations are left
                    // running or stopped as they are.
                    if (anim is UIAnimationTransition)
                    {
                        (anim as UIAnimationTransition).PlayOut();
                    }
                }
            }
        }
    }

    #region Virtual Methods

    public virtual bool Back() { return false; }

    public virtual void Show()
    {
        IsVisible = true;
    }

    public virtual void Hide()
    {
        IsVisible = false;
    }

    public virtual void Toggle()
    {
        IsVisible = !IsVisible;
    }

    //Runs when IsVisible is set to true
    protected virtual void OnShow(){}

    //Runs when IsVisible is set to false
    protected virtual void OnHide() {}

    #endregion
}

using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Canvas = UnityEngine.Canvas;

/// <summary>
/// Overlay/panel base class.
/// 
/// Included by default:
/// 
/// * Memory management, destroying on remove
/// * Open/close animations, customizable
/// * Background overlay capability
/// 
/// Expected from subclass:
/// 
/// * Supply contents (e.g. via scene as children here or instantiation).
/// * Animation in/out functions (optional, has default fades)
/// * Add button callbacks to Overlay base class for open/close, handle X button etc
/// * Destroy references when destroyed
/// </summary>
public abstract class Overlay : UIComponent
{
    //--PUBLIC VARS--//
    //true if we want to cover top menu
    public bool topMenuOverlay;
    public float showTime=0.7f;
    public float hideTime=0.6f;

    // Return events specific to Overlay
    public event OverlayEvent onDismiss;
    public delegate void OverlayEvent();

    // Reference to the mask (to control the position)
    protected ScreenTransition _transitionLayerRef;

    // Used in ButtonEvent to get ref to overlay that sent the event
    public string id;

    // Background dim/dismiss button
    private FullscreenDismissOverlay _dismissButton;

    // Canvas component (shared to children)
    protected Canvas _canvasRef;

    private bool _isOpen;

    public virtual void Awake() {
        // Builds the event name by stripping "Overlay" and "Clone", so "PowerUpOverlay(Clone)" is
        // logged as "overlay:open:PowerUp()".
        AnalyticsManager.script.trackEvent("overlay:open:" + gameObject.name.Replace("Overlay", string.Empty).Replace("Clone", string.Empty));
        _transitionLayerRef = GetComponentInChildren<ScreenTransition>();

        // Get access to master canvas component
        _canvasRef = GetComponentInChildren<Canvas>();
        // The first Canvas found in children is taken as the master canvas, so every overlay
        // prefab must contain one or this line throws.
        _canvasRef.worldCamera = CameraUtils.findCameraByName("camera-ui");

        // Ref background dim button
        _dismissButton = GetComponentInChildren<FullscreenDismissOverlay>();
    }

    /// <summary>
    /// Called from OverlayManager after first add
    /// to set layering order.
    /// </summary>
    public void SetSorting(int startOrder) {
        // Force over before-to-be-added-follower
        _canvasRef.sortingOrder = startOrder + 1;

        // Other elements with custom sorting
        LayerSortingOrder[] sortingLayers = GetComponentsInChildren<LayerSortingOrder>();
        // Each child keeps its own offset from startOrder, so relative layering inside the overlay
        // survives any start index.
        foreach (LayerSortingOrder layer in sortingLayers) {
            layer.setSortingOrder(startOrder + layer.startupSortingOrder);
        }
        if (_transitionLayerRef != null) {
            // The transition layer sits at startOrder, one below the main canvas at startOrder +
            // 1.
            _transitionLayerRef.SetSortingOrder(startOrder);
        }
        // If this guy is top menu overlay
        // then move the top menu to front!
        if (topMenuOverlay) {
            // BOOM! Push on top
            UIBasicStats.script.topCanvas.SetSorting(startOrder + 100);
        } else {
            // The top menu goes just behind this overlay unless topMenuOverlay is set. With
            // startOrder 10: canvas 11, transition 10, top menu 9 (or 110).
            UIBasicStats.script.topCanvas.SetSorting(startOrder - 1);
        }

        // Other elements that want to be in front of their canvas
        PutInFrontOfCanvas[] placeInFronts = GetComponentsInChildren<PutInFrontOfCanvas>();
        // This runs last, after every sorting order above has been assigned.
        foreach (PutInFrontOfCanvas placeInFront in placeInFronts) {
            placeInFront.PlaceInFrontOfCanvas();
        }
    }

    /// <summary>
    /// Standard open function, animates the overlay in
    /// </summary>
    public override void open() {
        // Already open
        if (_isOpen) {
            return;
        }
        // Active
        enabled = true;

        // Animate opening
        animateOpen();

        if (_transitionLayerRef != null) {
            _transitionLayerRef.goIn(showTime);
        }

        // Stays true while the open fade is still running.
        _isOpen = true;

    }

    /// <summary>
    /// onClosed is not dispatched here but from AnimationOutDone, once hideTime has passed.
    /// </summary>
    public override void close() {
        // Already closing
        if (!_isOpen) {
            return;
        }
        // Animate closing (and react when async done)
        animateClose();

        // Used for shine mask swap
        if (_transitionLayerRef != null) {
            _transitionLayerRef.goOut(hideTime);
        }

        // Prepare removal
        Invoke("AnimationOutDone",hideTime);

        // Cleared at once, although the object stays alive until the delayed destroy runs.
        _isOpen = false;
    }

    /// <summary>
    /// Is open test
    /// True from open until close is called - even if it's still animating
    /// </summary>
    public bool isOpen() {
        return _isOpen;
    }

    /// <summary>
    /// Called after the close animation time has passed, to activate removal of object
    /// </summary>
    private void AnimationOutDone() {
        // Close event
        dispatchOnClosed();

        // Remove overlay
        Destroy(gameObject);
    }

    /// <summary>
    /// Kill off any pending animations
    /// </summary>
    protected virtual void KillTweens() {
        // The dismiss button is skipped, so its own tweens keep running through a close.
        Graphic[] allImages = GetComponentsInChildren<Graphic>();
        foreach (Graphic target in allImages) {
            // Hack as it was disappearing when closing the game over mode stats overlay
            if (_dismissButton != null && target.transform == _dismissButton.transform) {
                continue;
            }
            // DOFade shortcuts use the graphic as the tween target, so this kills the fades
            // started by this class.
            DOTween.Kill(target);
        }

        // Kill all ping pongs
        DrawLineAnimated[] allLines = GetComponentsInChildren<DrawLineAnimated>();
        foreach (DrawLineAnimated drawer in allLines) {
            drawer.StopAnimation();
        }
    }

    /// <summary>
    /// Default open animation, does alpha tweening of all images and graphic (e.g. label texts)
    /// </summary>
    public virtual void animateOpen() {
        Graphic[] allImages = GetComponentsInChildren<Graphic>();

        // Open standard visibility tweening
        foreach (Graphic target in allImages) {
			if (_dismissButton != null && target.transform == _dismissButton.transform) {
				continue;
			}

            // Force alpha to zero, then tween to 1
            Color temp = target.color;
            temp.a = 0;
            target.color = temp;

            // Set visibility
            target.DOFade(1, showTime);
        }

        // Open line images
        animateLinesIn();
    }

    /// <summary>
    /// Default close animation
    /// </summary>
    public virtual void animateClose() {
        // Kill off everything in the graphics tweener
        KillTweens();

        // Tweens were killed first so an unfinished open fade cannot fight this close fade.
        Graphic[] allImages = GetComponentsInChildren<Graphic>();

        // Close is a manual visibility tween, so inactive panel removed when tween done
        foreach (Graphic target in allImages) {
			if (_dismissButton != null && target.transform == _dismissButton.transform) {
				continue;
			}
            // The fade lasts hideTime, the same delay as the destroy, so graphics reach zero just
            // as the object goes.
            target.DOFade(0, hideTime);
        }
        
        // Stop all particle emitters cleanly
        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem par in particles) {
            par.Stop();
            // Particles already alive play ten times faster, so they finish before the object is
            // destroyed.
            par.playbackSpeed *= 10;
        }

        // Close line images
        animateLinesOut();
    }

    /// <summary>
    /// Provide default line image open animation for child elements
    /// </summary>
    protected virtual void animateLinesIn() {
        DrawLineAnimated[] allLines = GetComponentsInChildren<DrawLineAnimated>();
        foreach (DrawLineAnimated drawer in allLines) {
            drawer.Show();
        }
    }

    /// <summary>
    /// Provide default line image close animation for child elements
    /// </summary>
    protected virtual void animateLinesOut() {
        DrawLineAnimated[] allLines = GetComponentsInChildren<DrawLineAnimated>();
        foreach (DrawLineAnimated drawer in allLines) {
            // Lines hide in 80% of hideTime (0.6 s gives 0.48 s), ending before removal.
            drawer.hideSpeed = hideTime * 0.8f;
            drawer.Hide();
        }
    }

    public virtual void DismissClicked() {
        // Send event
        if (onDismiss != null) {
            // onDismiss fires before the close animation starts.
            onDismiss();
        }
        // Close animation
        close();
    }
}

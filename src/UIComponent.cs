using UnityEngine;

/// <summary>
/// Mini base class for control behaviors for
/// both interaction and animation that takes
/// multiple frames (e.g. powerup animation).
/// 
/// Send events, equip with open/close 
/// animations etc.
/// </summary>
public abstract class UIComponent : MonoBehaviour {

    // Generic event handler for close
    public event UIEvent onClosed;
    public delegate void UIEvent(UIComponent target);

    // Generic event handler for destroy
    public event UIEvent onDestroy;

    /// <summary>
    /// Parameterless event dispatch.
    /// </summary>
    public virtual void close() {
        // Dispatch generic event
        dispatchOnClosed();
    }

    /// <summary>
    /// Opens
    /// </summary>
    public virtual void open() {
    }

    /// <summary>
    /// Dispatch event about the close animations being complete
    /// </summary>
    protected void dispatchOnClosed() {
        // Handlers receive the component itself, so one handler can serve several components.
        if (onClosed != null) {
            onClosed(this);
        }
    }

    /// <summary>
    /// Dispatch event about destroyed instance
    /// </summary>
    public virtual void OnDestroy() {
        // Subclasses overriding OnDestroy must call base, or onDestroy never fires.
        if (onDestroy != null) {
            onDestroy(this);
        }
    }
}

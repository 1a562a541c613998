// Stand-in for NGUI (the asset-store GUI add-on): widgets with anchors, labels, textures, buttons
// whose click runs their onClick delegates, the touch the camera is handling, stretch and tweens.
// Only the members the scripts and the host call; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint(), rightAnchor = new AnchorPoint(), bottomAnchor = new AnchorPoint(), topAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 20;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIStretch : MonoBehaviour
{
    public Vector2 relativeSize = new Vector2(1, 1);
}

/// <summary>A tween; Play and Toggle only record the direction it runs in.</summary>
public class UITweener : MonoBehaviour
{
    public bool forward = true;
    public void Play() { forward = true; }
    public void Toggle() { forward = !forward; }
}

public class EventDelegate
{
    readonly MonoBehaviour target;
    readonly string method;

    public EventDelegate(MonoBehaviour target, string method)
    {
        this.target = target;
        this.method = method;
    }

    public void Execute()
    {
        if (target) Player.Invoke(target, method, null);
    }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public State state;
}

public class UIButton : UIButtonColor
{
    bool enabledForInput = true;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get => enabled && enabledForInput;
        set
        {
            enabledForInput = value;
            state = value ? State.Normal : State.Disabled;
        }
    }

    /// <summary>A press and release over the button: runs onClick while the button takes input.</summary>
    public void OnClick()
    {
        if (!isEnabled || !gameObject.activeInHierarchy) return;
        state = State.Pressed;
        UICamera.currentTouch.current = gameObject;
        foreach (var d in onClick) d.Execute();
    }
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public GameObject current;
    }

    public static MouseOrTouch currentTouch = new MouseOrTouch();
}

// Stand-in for NGUI (the UI package): the widgets' values the scripts set and read, and a
// TweenAlpha that really fades; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public State state;

    public void SetState(State state, bool instant)
    {
        this.state = state;
    }
}

public class UIButton : UIButtonColor
{
}

/// <summary>
/// Calls a method of the target by name.
/// </summary>
public class EventDelegate
{
    MonoBehaviour target;
    string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        Engine.Send(target, methodName);
    }
}

/// <summary>
/// From its Start it moves alpha from `from` to `to` over `duration` seconds, then calls the
/// finished delegate and stops.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
    public float from = 1, to = 1, duration = 1, alpha;
    EventDelegate onFinished;
    float startTime;

    public void SetOnFinished(EventDelegate del)
    {
        onFinished = del;
    }

    void Start()
    {
        startTime = Time.time;
    }

    void Update()
    {
        float f = Mathf.Clamp((Time.time - startTime) / duration, 0, 1);
        alpha = from + (to - from) * f;
        if (f < 1)
            return;
        enabled = false;
        if (onFinished != null)
            onFinished.Execute();
    }
}

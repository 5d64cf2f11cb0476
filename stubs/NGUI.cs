// Stand-in for NGUI, the UI plug-in: the widgets, button, tweens and event delegates that the game's scripts
// call. Nothing is drawn; a tween ends at once when played.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UITweener : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float tweenFactor;

    public void ResetToBeginning() { tweenFactor = 0f; }

    public void PlayForward()
    {
        tweenFactor = 1f;
        EventDelegate.Execute(onFinished);
    }
}

public class TweenScale : UITweener { }

public class TweenPosition : UITweener { }

public class TweenColor : UITweener
{
    public Color from, to;
}

public class EventDelegate
{
    public class Parameter
    {
        public object value;
    }

    readonly MonoBehaviour target;
    readonly string methodName;
    public Parameter[] parameters;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
        parameters = Engine.Find(target.GetType(), methodName).GetParameters().Select(p => new Parameter()).ToArray();
    }

    /// <summary>
    /// Add here appends every delegate, even one equal to one the list already holds, while NGUI's
    /// Add skips a delegate equal to one already in the list.
    /// </summary>
    public static void Add(List<EventDelegate> list, EventDelegate del) { list.Add(del); }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var del in list.ToList()) Engine.Call(del.target, del.methodName, del.parameters.Select(p => p.value).ToArray());
    }
}

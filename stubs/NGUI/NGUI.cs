// Small working replacement of the NGUI widgets the game calls, in NGUI's global namespace. There
// is no renderer: widgets keep their values, and a toggle runs its EventDelegates when its value changes.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public int depth;
    public int width = 100;
    public int height = 100;

    public Transform cachedTransform => transform;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public int fontSize = 20;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UISlider : MonoBehaviour
{
    private float m_value = 1f;

    public Transform cachedTransform => transform;

    public float value
    {
        get { return m_value; }
        set { m_value = Mathf.Clamp01(value); }
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    private bool m_isEnabled = true;

    /// <summary>A disabled button shows its disabled sprite.</summary>
    public bool isEnabled
    {
        get { return m_isEnabled; }
        set
        {
            m_isEnabled = value;
            UISprite sprite = GetComponent<UISprite>();
            string shown = value ? normalSprite : disabledSprite;
            if (sprite != null && !string.IsNullOrEmpty(shown))
            {
                sprite.spriteName = shown;
            }
        }
    }
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private bool m_value;

    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    public bool value
    {
        get { return m_value; }
        set
        {
            if (m_value == value)
            {
                return;
            }
            m_value = value;
            UIToggle previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public string value = string.Empty;
    public OnValidate onValidate;
}

public class UIPanel : UIWidget
{
    public void Refresh() { }
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public UIPanel panel => GetComponent<UIPanel>();

    // With no renderer there are no content bounds to measure or scroll.
    public void InvalidateBounds() { }

    public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

/// <summary>A method of a behaviour, named as a view names it, with parameters set by the code.</summary>
public class EventDelegate
{
    public class Parameter
    {
        public object value;

        public Parameter() { }

        public Parameter(object value) { this.value = value; }
    }

    public MonoBehaviour target;
    public string methodName;
    public Parameter[] parameters;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
        parameters = new Parameter[Method.GetParameters().Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            parameters[i] = new Parameter();
        }
    }

    private MethodInfo Method => target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    public bool Execute()
    {
        if (target == null)
        {
            return false;
        }
        object[] args = new object[parameters.Length];
        for (int i = 0; i < args.Length; i++)
        {
            args[i] = parameters[i].value;
        }
        Method.Invoke(target, args);
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            del.Execute();
        }
    }
}

// Small working replacement of the NGUI widgets the game calls, in NGUI's global namespace. There
// is no renderer: widgets keep their values, and toggles, sliders and inputs run their EventDelegates when
// their values change.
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
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private float m_value = 1f;

    /// <summary>The slider whose onChange is running.</summary>
    public static UISlider current;

    public Transform cachedTransform => transform;

    /// <summary>A change, as a drag makes it, runs onChange unless a slider's onChange is running.</summary>
    public float value
    {
        get { return m_value; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (m_value == clamped)
            {
                return;
            }
            m_value = clamped;
            if (current == null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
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
    private static readonly List<UIToggle> s_list = new List<UIToggle>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>Toggles of one nonzero group are exclusive: turning one on turns the others off.</summary>
    public int group;
    private bool m_value;
    private bool m_started;

    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    /// <summary>
    /// Until the toggle's first frame the value is only recorded; Start then applies it, running
    /// onChange once. Later a change runs onChange unless a toggle's onChange is running.
    /// </summary>
    public bool value
    {
        get { return m_value; }
        set
        {
            if (!m_started)
            {
                m_value = value;
            }
            else if (m_value != value)
            {
                Set(value);
            }
        }
    }

    void Awake()
    {
        s_list.Add(this);
    }

    void OnDestroy()
    {
        s_list.Remove(this);
    }

    void Start()
    {
        m_started = true;
        Set(m_value);
    }

    private void Set(bool state)
    {
        if (group != 0 && state)
        {
            foreach (UIToggle other in s_list.ToArray())
            {
                if (other != this && other.group == group && other.gameObject.activeInHierarchy)
                {
                    other.value = false;
                }
            }
        }
        m_value = state;
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public OnValidate onValidate;
    private string m_value = string.Empty;

    /// <summary>The text; a change runs onChange.</summary>
    public string value
    {
        get { return m_value; }
        set
        {
            if (m_value != value)
            {
                m_value = value;
                EventDelegate.Execute(onChange);
            }
        }
    }

    /// <summary>Typing: each character passes onValidate, which drops it by returning 0, and is added to the text.</summary>
    public void Insert(string text)
    {
        System.Text.StringBuilder typed = new System.Text.StringBuilder(m_value);
        foreach (char c in text)
        {
            char added = onValidate == null ? c : onValidate(typed.ToString(), typed.Length, c);
            if (added != '\0')
            {
                typed.Append(added);
            }
        }
        value = typed.ToString();
    }
}

public class UIPanel : UIWidget
{
    public void Refresh() { }
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    /// <summary>How far the content is dragged, 0 (top, left) to 1 (bottom, right), as SetDragAmount gave it.</summary>
    public float dragAmountX;
    public float dragAmountY;

    public UIPanel panel => GetComponent<UIPanel>();

    // With no renderer there are no content bounds to measure.
    public void InvalidateBounds() { }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        dragAmountX = Mathf.Clamp01(x);
        dragAmountY = Mathf.Clamp01(y);
    }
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

// Stand-in for NGUI: EventDelegate, UIButton, UIToggle, UIEventListener (driven by the OnPress/OnClick messages of a touch).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

// A plain callback, or a method of a target component called by name with mParameters.
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [Serializable]
    public class Parameter
    {
        // Engine objects are kept in obj (so a copied view points at its own objects), other values in mValue.
        public UnityEngine.Object obj;
        object mValue;

        public Parameter(object value)
        {
            if (value is UnityEngine.Object o) obj = o;
            else mValue = value;
        }

        public object value => obj != null ? obj : mValue;
    }

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    public Parameter[] mParameters;
    [NonSerialized] Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;

        MethodInfo method = FindMethod(mTarget.GetType(), mMethodName, mParameters == null ? 0 : mParameters.Length);
        if (method == null)
        {
            Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
            return false;
        }
        ParameterInfo[] infos = method.GetParameters();
        object[] args = new object[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            object v = mParameters != null && i < mParameters.Length && mParameters[i] != null ? mParameters[i].value : null;
            Type type = infos[i].ParameterType;
            // A GameObject given for a component parameter stands for that component on it.
            if (v is GameObject go && typeof(Component).IsAssignableFrom(type)) v = go.GetComponent(type);
            args[i] = v;
        }
        try
        {
            method.Invoke(mTarget, args);
        }
        catch (TargetInvocationException e) when (e.InnerException != null)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    static MethodInfo FindMethod(Type type, string name, int argCount)
    {
        MethodInfo first = null;
        for (Type t = type; t != null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name) continue;
                if (m.GetParameters().Length == argCount) return m;
                if (first == null) first = m;
            }
        }
        return first;
    }

    // Runs every delegate of the list (a copy, so delegates may change the list).
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
            del?.Execute();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] bool mIsEnabled = true;

    public virtual bool isEnabled { get => enabled && mIsEnabled; set => mIsEnabled = value; }

    protected virtual void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

// A checkbox/tab. Toggles with the same non-zero group are exclusive; Start runs onChange once with the
// starting state; while an onChange runs, toggles changed by it do not notify (as NGUI).
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    static UIToggle current;

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [NonSerialized] bool mIsActive = true;
    [NonSerialized] bool mStarted;

    public bool value
    {
        get => mStarted ? mIsActive : startsActive;
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value) Set(value);
        }
    }

    void OnEnable() => list.Add(this);
    void OnDisable() => list.Remove(this);

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;
        if (group != 0 && state)
        {
            foreach (UIToggle other in list.ToArray())
                if (other != null && other != this && other.group == group) other.Set(false);
        }
        mIsActive = state;
        if (current == null)
        {
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }
}

// Callbacks for the touch messages of one object.
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick() => onClick?.Invoke(gameObject);
    void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

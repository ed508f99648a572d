// Stand-in for NGUI's EventDelegate and UIButton: a method on a target, with the parameters set in the inspector (NGUI not available here).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        // the object itself, or its field or property of that name (a label's text); a prefab's GameObject
        // stands for its component that has it, as NGUI's inspector picks that component
        public object value
        {
            get
            {
                string strField = this.field;
                if (string.IsNullOrEmpty(strField)) return obj;
                UnityEngine.Object o = obj is GameObject ? Array.Find(((GameObject)obj).GetComponents<Component>(), c => c.GetType().GetProperty(strField) != null || c.GetType().GetField(strField) != null) : obj;
                FieldInfo f = o.GetType().GetField(strField);
                return f != null ? f.GetValue(o) : o.GetType().GetProperty(strField).GetValue(o, null);
            }
        }
    }

    public MonoBehaviour target;
    public string methodName;
    public Parameter[] arrParameter;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    MethodInfo method { get { return target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); } }

    // one for each of the method's parameters, as NGUI's inspector shows them
    public Parameter[] parameters
    {
        get
        {
            if (arrParameter == null) arrParameter = Array.ConvertAll(method.GetParameters(), p => new Parameter());
            return arrParameter;
        }
    }

    public bool Execute()
    {
        if (!target || !target.enabled) return false;
        method.Invoke(target, Array.ConvertAll(parameters, p => p.value));
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

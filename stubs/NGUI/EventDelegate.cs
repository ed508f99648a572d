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

        // the object itself, or its field or property of that name (a label's text)
        public object value
        {
            get
            {
                string strField = this.field;
                if (string.IsNullOrEmpty(strField)) return obj;
                FieldInfo f = obj.GetType().GetField(strField);
                return f != null ? f.GetValue(obj) : obj.GetType().GetProperty(strField).GetValue(obj, null);
            }
        }
    }

    public MonoBehaviour target;
    public string methodName;
    Parameter[] arrParameter;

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

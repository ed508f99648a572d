// Stand-in for the iTween animation library: linear move/scale tweens run in Update, then "oncomplete" is sent.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string strType;
    Hashtable args;
    Vector3 v3From, v3To;
    float fTime, fDelay, fElapsed;
    bool isLocal;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable ht = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) ht[args[i]] = args[i + 1];
        return ht;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, "scale", args); }

    static void Launch(GameObject target, string type, Hashtable args)
    {
        // a new tween replaces a running one of the same kind, as in iTween
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.strType == type) Destroy(old);
        iTween tween = target.AddComponent<iTween>();
        tween.strType = type;
        tween.args = args;
        tween.fTime = args.Contains("time") ? Get(args, "time") : 1f;
        tween.fDelay = args.Contains("delay") ? Get(args, "delay") : 0f;
        tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
        tween.fElapsed = -1f;
    }

    static float Get(Hashtable args, string key)
    {
        return System.Convert.ToSingle(args[key]);
    }

    // Start and end values are taken when the delay is over
    void Begin()
    {
        Transform t = transform;
        if (strType == "move")
        {
            v3From = isLocal ? t.localPosition : t.position;
            v3To = v3From;
            object pos = args["position"];
            if (pos is Transform) v3To = ((Transform)pos).position;
            else if (pos is Vector3) v3To = (Vector3)pos;
            if (args.Contains("x")) v3To.x = Get(args, "x");
            if (args.Contains("y")) v3To.y = Get(args, "y");
            if (args.Contains("z")) v3To.z = Get(args, "z");
            if (args.Contains("speed")) fTime = Vector3.Distance(v3From, v3To) / Get(args, "speed");
        }
        else
        {
            v3From = t.localScale;
            Vector3 v3 = args.Contains("amount") ? (Vector3)args["amount"] : Vector3.one;
            if (args.Contains("x")) v3.x = Get(args, "x");
            if (args.Contains("y")) v3.y = Get(args, "y");
            if (args.Contains("z")) v3.z = Get(args, "z");
            v3To = Vector3.Scale(v3From, v3);
        }
        fElapsed = 0f;
    }

    void Update()
    {
        if (fElapsed < 0f)
        {
            fDelay -= Time.deltaTime;
            if (fDelay > 0f) return;
            Begin();
        }
        fElapsed += Time.deltaTime;
        float f = fTime > 0f ? Mathf.Clamp01(fElapsed / fTime) : 1f;
        // Progress here is linear and any "easetype" argument is ignored, whereas iTween eases
        // with easeOutExpo unless told otherwise.
        Vector3 v3 = Vector3.Lerp(v3From, v3To, f);
        if (strType != "move") transform.localScale = v3;
        else if (isLocal) transform.localPosition = v3;
        else transform.position = v3;
        if (f < 1f) return;

        Destroy(this);
        // Only oncomplete is honoured: iTween's onstart and onupdate callbacks and its looptype
        // are ignored here.
        string strMethod = args["oncomplete"] as string;
        if (!string.IsNullOrEmpty(strMethod))
        {
            GameObject objTarget = args["oncompletetarget"] as GameObject ?? gameObject;
            if (args.Contains("oncompleteparams")) objTarget.SendMessage(strMethod, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
            else objTarget.SendMessage(strMethod, SendMessageOptions.DontRequireReceiver);
        }
    }
}

// The host's part: builds the main scene's entry object (GodBLL and the objects that its inspector
// fields need for Awake and Start), runs the engine stand-in's frame loop, and plays the user's steps.
// Usage: dotnet run --project start -- [frames] [step ...]
// Steps, with frames between them: click:NAME (OnClick on the active object of that name or path),
// key:KEY (a KeyCode, pressed for one frame), swipe:left|right|up|down, screen (prints the active
// labels), a number (runs that many more frames).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    const int iStepFrames = 30;

    public static int Main(string[] args)
    {
        int iFrames = args.Length > 0 ? int.Parse(args[0]) : 300;
        BuildScene();
        Run(iFrames);
        for (int i = 1; i < args.Length && !Application.isQuitting; i++)
        {
            Step(args[i]);
            Run(iStepFrames);
        }
        Console.WriteLine("frames: " + Time.frameCount + ", time: " + Time.time + ", game state: " + GodBLL.gameState);
        Application.Quit();
        return 0;
    }

    static void Run(int iFrames)
    {
        for (int i = 0; i < iFrames && !Application.isQuitting; i++) EngineLoop.RunFrame();
    }

    // one user step
    public static void Step(string strStep)
    {
        string[] arr = strStep.Split(new char[] { ':' }, 2);
        string strArg = arr.Length > 1 ? arr[1] : "";
        int iWait;
        switch (arr[0])
        {
            case "click":
                GameObject obj = GameObject.Find(strArg);
                if (obj == null) Console.WriteLine("click: no active object " + strArg);
                else obj.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), strArg);
                Input.SetKey(key, true);
                EngineLoop.RunFrame();
                Input.SetKey(key, false);
                break;
            case "swipe":
                Swipe(strArg);
                break;
            case "screen":
                foreach (string strLine in Screen()) Console.WriteLine(strLine);
                break;
            default:
                if (int.TryParse(strStep, out iWait)) Run(iWait);
                else Console.WriteLine("unknown step " + strStep);
                break;
        }
    }

    // a finger moves 300 pixels over 5 frames from the screen's middle
    static void Swipe(string strDir)
    {
        Vector2 vDir = strDir == "left" ? new Vector2(-1, 0) : strDir == "right" ? new Vector2(1, 0) : strDir == "up" ? new Vector2(0, 1) : new Vector2(0, -1);
        Vector2 vStart = new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
        for (int i = 0; i <= 5; i++)
        {
            TouchPhase phase = i == 0 ? TouchPhase.Began : i == 5 ? TouchPhase.Ended : TouchPhase.Moved;
            Input.SetTouches(new Touch { position = vStart + vDir * (60 * i), phase = phase });
            EngineLoop.RunFrame();
        }
    }

    // each active label's path and text
    public static List<string> Screen()
    {
        List<string> list = new List<string>();
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
        {
            if (!label.enabled) continue;
            string strPath = label.name;
            for (Transform t = label.transform.parent; t != null; t = t.parent) strPath = t.name + "/" + strPath;
            list.Add(strPath + ": " + label.text);
        }
        return list;
    }

    // The main scene: the entry object is inactive until its fields are set, as a scene loads them.
    public static GodBLL BuildScene()
    {
        GameObject objUi = new GameObject("UI Root");
        GameObject objLogo = new GameObject("Logo");
        objLogo.transform.parent = objUi.transform;
        GameObject objLiBaoView = new GameObject("LiBaoView");
        objLiBaoView.transform.parent = objUi.transform;

        GameObject objGod = new GameObject("God");
        objGod.SetActive(false);
        GodBLL god = objGod.AddComponent<GodBLL>();
        // the pools by object name: God here, UI (GodBLL.objUi, "God/UI") and Sound beneath it
        objGod.AddComponent<PathologicalGames.SpawnPool>();
        foreach (string strPool in new string[] { "UI", "Sound" })
            new GameObject(strPool).AddComponent<PathologicalGames.SpawnPool>().transform.parent = objGod.transform;
        god.objUi = objGod.transform.Find("UI").gameObject;
        god.libaoView = objLiBaoView.AddComponent<LiBao_View_CS>();
        god.objLogo = objLogo;
        god.obj_LiBao_view = objLiBaoView;
        god.objGameMain = new GameObject("GameMain");
        objGod.SetActive(true);
        return god;
    }
}

// The host's part: builds the main scene's entry object (GodBLL and the objects that its inspector
// fields need for Awake and Start), then runs the engine stand-in's frame loop.
// Usage: dotnet run --project start -- [frames]
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int iFrames = args.Length > 0 ? int.Parse(args[0]) : 300;
        BuildScene();
        EngineLoop.RunFrames(iFrames);
        Console.WriteLine("frames: " + Time.frameCount + ", time: " + Time.time + ", game state: " + GodBLL.gameState);
        return 0;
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
        god.objUi = objUi;
        god.objLogo = objLogo;
        god.obj_LiBao_view = objLiBaoView;
        god.objGameMain = new GameObject("GameMain");
        objGod.SetActive(true);
        return god;
    }
}

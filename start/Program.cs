// The host's part: builds the main scene's entry object (GodBLL and the objects that its inspector
// fields need for Awake and Start), runs the engine stand-in's frame loop, and plays the user's steps.
// Usage: dotnet run --project start -- [frames] [step ...]; `-- editor [frames] [step ...]` builds the level
// editor's scene (MapEditorManager) instead.
// Steps, with frames between them: click:NAME (OnClick on the active object of that name or path),
// key:KEY (a KeyCode, pressed for one frame), swipe:left|right|up|down, screen (prints the active
// labels), type:NAME=TEXT (the text typed into that UIInput), a number (runs that many more frames),
// drag:NAME=left|right|up|down (NGUI's press, drag and release on that object).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
    const int iStepFrames = 30;

    public static int Main(string[] args)
    {
        bool isEditor = args.Length > 0 && args[0] == "editor";
        if (isEditor) args = args[1..];
        int iFrames = args.Length > 0 ? int.Parse(args[0]) : 300;
        if (isEditor) BuildEditorScene(); else BuildScene();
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
            case "drag":
                string[] arrDrag = strArg.Split(new char[] { '=' }, 2);
                GameObject objDrag = GameObject.Find(arrDrag[0]);
                if (objDrag == null) Console.WriteLine("drag: no active object " + arrDrag[0]);
                else Drag(objDrag, arrDrag.Length > 1 ? arrDrag[1] : "");
                break;
            case "type":
                string[] arrType = strArg.Split(new char[] { '=' }, 2);
                GameObject objInput = GameObject.Find(arrType[0]);
                UIInput input = objInput == null ? null : objInput.GetComponent<UIInput>();
                if (input == null) Console.WriteLine("type: no active input " + arrType[0]);
                else input.value = arrType.Length > 1 ? arrType[1] : "";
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
        Vector2 vDir = Dir(strDir);
        Vector2 vStart = new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
        for (int i = 0; i <= 5; i++)
        {
            TouchPhase phase = i == 0 ? TouchPhase.Began : i == 5 ? TouchPhase.Ended : TouchPhase.Moved;
            Input.SetTouches(new Touch { position = vStart + vDir * (60 * i), phase = phase });
            EngineLoop.RunFrame();
        }
    }

    // NGUI to the pressed object: OnPress(true), OnDrag per 60 pixel move over 5 frames, OnPress(false)
    static void Drag(GameObject obj, string strDir)
    {
        Vector2 vDir = Dir(strDir);
        obj.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        for (int i = 0; i < 5; i++)
        {
            obj.SendMessage("OnDrag", vDir * 60, SendMessageOptions.DontRequireReceiver);
            EngineLoop.RunFrame();
        }
        obj.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }

    // left, right, up, else down, on the screen
    static Vector2 Dir(string strDir)
    {
        return strDir == "left" ? new Vector2(-1, 0) : strDir == "right" ? new Vector2(1, 0) : strDir == "up" ? new Vector2(0, 1) : new Vector2(0, -1);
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
        GameObject objLogo = Child(objUi, "Logo");
        GameObject objLiBaoView = Child(objUi, "LiBaoView");

        GameObject objGod = new GameObject("God");
        objGod.SetActive(false);
        GodBLL god = objGod.AddComponent<GodBLL>();
        // the pools by object name: God here, UI (GodBLL.objUi, "God/UI"), Sound, SelectHero and Achieve (the achievement lines) beneath it
        objGod.AddComponent<PathologicalGames.SpawnPool>();
        objGod.AddComponent<TimeCounter>();
        foreach (string strPool in new string[] { "UI", "Sound", "SelectHero", "Achieve" })
            new GameObject(strPool).AddComponent<PathologicalGames.SpawnPool>().transform.parent = objGod.transform;
        god.objUi = objGod.transform.Find("UI").gameObject;
        god.libaoView = objLiBaoView.AddComponent<LiBao_View_CS>();
        god.objLogo = objLogo;
        god.obj_LiBao_view = objLiBaoView;
        god.objGameMain = Resources.Load("Prefabs/UI/GameMainRoot") as GameObject;
        objGod.SetActive(true);
        return god;
    }

    // The level editor's scene: MapEditorManager with its panels, lists, inputs and message box, the
    // ground, and the model list (the stages' item prefabs), whose entries hand their prefab to AddItem.
    public static MapEditorManager BuildEditorScene()
    {
        // the editor's XML folder, relative to the current folder as to Unity's project folder
        Directory.CreateDirectory("Assets/MapEditor/Data/DiWuData");
        GameObject objEditor = new GameObject("MapEditor");
        objEditor.SetActive(false);
        MapEditorManager editor = objEditor.AddComponent<MapEditorManager>();
        editor.scriptEventManager = objEditor.AddComponent<ME_EventManager>();
        editor.scriptInfo = objEditor.AddComponent<ME_Info>();
        editor.scriptBossInfo = objEditor.AddComponent<ME_BossInfo>();
        editor.transGround = new GameObject("Ground").transform;
        editor.objModelList = new GameObject("ModelList");
        editor.objGroundList = new GameObject("GroundList");
        editor.objCameraTool = new GameObject("CameraTool");
        editor.objCameraTool.SetActive(false);
        GameObject objUi = new GameObject("UI Root");
        editor.labelCurrentFile = Child(objUi, "Label_CurrentFile").AddComponent<UILabel>();
        Button(objUi, "Btn_File", editor, "OpenFile");
        Button(objUi, "Btn_Length", editor, "ShowSetLength");
        UIToggle toggleCamera = Child(objUi, "Toggle_Camera").AddComponent<UIToggle>();
        Delegate(toggleCamera.onChange, editor, "ShowCameraTool").obj = toggleCamera.gameObject;

        ME_ItemListManager itemList = Child(objUi, "ItemList").AddComponent<ME_ItemListManager>();
        foreach (string strItem in new string[] { "Coin", "TouZi", "CiTie", "ZhangAi", "Collider" })
            itemList.listPrefab.Add(Resources.Load("Prefabs/Item/" + strItem) as GameObject);
        foreach (GameObject prefab in itemList.listPrefab)
            Delegate(Child(itemList.gameObject, prefab.name).AddComponent<UIButton>().onClick, editor, "AddItem").obj = prefab;

        editor.objFile = Child(objUi, "File");
        editor.inputFileName = Child(editor.objFile, "Input_FileName").AddComponent<UIInput>();
        editor.inputBeiZhu = Child(editor.objFile, "Input_BeiZhu").AddComponent<UIInput>();
        Button(editor.objFile, "Btn_Save", editor, "Save");
        Button(editor.objFile, "Btn_Load", editor, "Load");
        Button(editor.objFile, "Btn_New", editor, "New");
        Button(editor.objFile, "Btn_Close", editor, "CloseFile");

        // lengths of 1 to 3 ground groups; a toggle hands its label's text to SetGroundLength
        editor.objSetLength = Child(objUi, "SetLength");
        editor.objSetLength.SetActive(false);
        editor.labelLength = Child(editor.objSetLength, "Label_Length").AddComponent<UILabel>();
        editor.sliderLength = Child(editor.objSetLength, "Slider_Length").AddComponent<UISlider>();
        for (int i = 1; i <= 3; i++)
        {
            Child(editor.objGroundList, (i - 1).ToString("000"));
            UIToggle toggle = Child(editor.objSetLength, "Length_" + 56 * i).AddComponent<UIToggle>();
            UILabel label = Child(toggle.gameObject, "Label").AddComponent<UILabel>();
            label.text = 56 * i + "米";
            EventDelegate.Parameter param = Delegate(toggle.onChange, editor, "SetGroundLength");
            param.obj = label;
            param.field = "text";
            editor.listMapLength.Add(toggle);
        }
        Button(editor.objSetLength, "Btn_LengthOK", editor, "HideSetLength");

        GameObject objBox = Child(objUi, "MessageBox");
        objBox.SetActive(false);
        editor.messageBox = objBox.AddComponent<ME_MessageBox>();
        editor.messageBox.labelInfo = Child(objBox, "Label_Info").AddComponent<UILabel>();
        editor.messageBox.objButtonYesNo = Child(objBox, "YesNo");
        Button(editor.messageBox.objButtonYesNo, "Btn_Yes", editor.messageBox, "ClickConfirm");
        Button(editor.messageBox.objButtonYesNo, "Btn_No", editor.messageBox, "ClickCancel");
        editor.messageBox.objButtonOK = Child(objBox, "OK");
        Button(editor.messageBox.objButtonOK, "Btn_OK", editor.messageBox, "ClickConfirm");
        objEditor.SetActive(true);
        return editor;
    }

    static GameObject Child(GameObject objParent, string strName)
    {
        GameObject obj = new GameObject(strName);
        obj.transform.parent = objParent.transform;
        return obj;
    }

    // a button with its click target, as NGUI's UIButtonMessage holds it
    static void Button(GameObject objParent, string strName, MonoBehaviour target, string strFunction)
    {
        UIButtonMessage msg = Child(objParent, strName).AddComponent<UIButtonMessage>();
        msg.target = target.gameObject;
        msg.functionName = strFunction;
    }

    // an NGUI event to target.strMethod; returns its one parameter, to be set as the inspector sets it
    static EventDelegate.Parameter Delegate(List<EventDelegate> list, MonoBehaviour target, string strMethod)
    {
        EventDelegate del = new EventDelegate(target, strMethod);
        list.Add(del);
        return del.parameters[0];
    }
}

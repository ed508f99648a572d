/*
 * Downloads config.txt with Unity's WWW and hands the response text to a handler. Start stores the
 * component in ins and builds a default handler. Both loadConfig overloads start
 * loadConfigCoroutine, which uses the default handler when the one passed in is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class wwwMgr: MonoBehaviour
{
    public static wwwMgr ins;

    private static string _IP = "www.gamehost.example";

    Action<string> defaultconfigAct;

    static Action<string> gm;

    void Start()
    {
        // ins stays null until this component's Start has run.
        ins = this;

        defaultconfigAct = new Action<string>((str) =>
        {
            Debug.Log(str);
            //json解析
            Hashtable ht = Json.jsonDecode(str) as Hashtable;

            // Each field must be present in the decoded object. A missing key gives null, so
            // ToString throws, and int.Parse or float.Parse throw on non-numeric text.
            string name = ht["name"].ToString();
            int age = int.Parse(ht["age"].ToString());
            float money = float.Parse(ht["money"].ToString());

            return ;
        });

    }

    void Update()
    {

    }

    private string createConfigPath()
    {
        return "http://" + _IP + "/Unity3d/Config/";
    }


    /// <summary>
    /// 下载config
    /// </summary>
    /// <param name="configAct"></param>
    /// <returns></returns>
    public IEnumerator loadConfigCoroutine(Action<string> configAct)
    {

        string url = createConfigPath() + "config.txt";
        WWW w = new WWW(url);
        yield return w;

        // defaultconfigAct is set only in Start, so a null handler before Start throws here.
        if (null == configAct)
        {
            defaultconfigAct(w.text);
        }
        else
        {
            configAct(w.text);
        }
    }

    public void loadConfig()
    {
        Action<string> key = null;
        StartCoroutine(loadConfigCoroutine(key));
    }

    /// <summary>
    /// 请求配置文件
    /// </summary>
    /// <param name="configAct"></param>
    public void loadConfig(Action<string> configAct)
    {
        StartCoroutine(loadConfigCoroutine(configAct));
    }

}

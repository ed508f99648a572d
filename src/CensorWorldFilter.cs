/*
 * Loads a list of censored words, one per line, from CensorWords.txt in streaming assets.
 * singleton creates the instance and reads the file on first use. hasCensorWorld reports whether a
 * string contains any listed word as a substring.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using dradevan.Data;

public class CensorWorldFilter: MonoBehaviour
{
    public List<string> censorWorldsList = new List<string>();
    string fileFullPath = Application.streamingAssetsPath + "/CensorWords.txt";

    static CensorWorldFilter ins = null;
    private CensorWorldFilter() { }

    public static CensorWorldFilter singleton() {
        if(null == ins)
        {
            ins = new CensorWorldFilter();
            ins.init();
        }
        return ins;
    }

    void Read(string path, List<string> lst)
    {
        // If DataReader returns null, an empty stream is used, so the list simply stays empty.
        StreamReader sr = new StreamReader(new MemoryStream(DataReader.ReadBytes(path) ?? new byte[0]));
        string line;
       
        while ((line = sr.ReadLine()) != null)
        {
            lst.Add(line);
        }
    }
    void ReadBinary(BinaryReader r, List<object> listParam)
    {
        string content;
       
        while ((content = r.ReadString()) != null)
        {
            censorWorldsList.Add(content);
        }
    }

    void init()
    {
       
        Read(fileFullPath, censorWorldsList);
    }

    public bool hasCensorWorld(string str)
    {
        Debug.Log("hasCensorWorldEnter:" + Time.realtimeSinceStartup );
        bool bol = false;
        // Stops at the first listed word found anywhere inside str, with a case-sensitive match.
        // For example, with "bad" in the list, "notbad" returns true.
        foreach (string temp in censorWorldsList)
        {
            if (str.Contains(temp))
            {
                bol = true;
                break;
            }
        }
        Debug.Log("hasCensorWorldLeave:" + Time.realtimeSinceStartup);
        return bol;
    }
}

/*
 * Slides this object between two local positions. On enable it moves from v3Init to v3Final; on
 * ClickClose it runs the same path reversed and hands iTween_Move.Method_EndCall the name of
 * disable, which deactivates obj if one is set. posType picks the pair: 1 goes from one screen
 * height above down to a height of 120, 2 from one screen height below up to zero, and 3 uses the
 * six inspector values.
 */
using UnityEngine;
using System.Collections;
using ArrayList = System.Collections.ArrayList;


/// <summary>
/// 局部坐标位移
/// </summary>
public class TranslatePostion : MonoBehaviour {
    public GameObject obj;
    public int posType = 1;

    private Vector3 v3Init;
    private Vector3 v3Final;

    public float x1;
    public float y1;
    public float z1;

    public float x2;
    public float y2;
    public float z2;

    void Start () 
    {

    }

    private void Init()
    {
        // Any other posType leaves both vectors as they were, which is zero until a valid type has
        // run.
        switch (posType)
        {
            case 1:
                v3Init = new Vector3(0,Screen.height,0);
                v3Final = new Vector3(0, 120, 0);
                break;
            case 2:
                v3Init = new Vector3(0, -Screen.height, 0);
                v3Final = Vector3.zero;
                break;
            case 3:
                v3Init = new Vector3(x1, y1, z1);
                v3Final = new Vector3(x2, y2, z2);
                break;
        }
    }

    //关闭时使用的初始化和打开时使用的相反
    private void Init2()
    {
        switch (posType)
        {
            case 1:
                v3Final = new Vector3(0, Screen.height, 0);
                v3Init = new Vector3(0, 120, 0);
                break;
            case 2:
                v3Final = new Vector3(0, -Screen.height, 0);
                v3Init =  Vector3.zero;
                break;
            case 3:
                v3Final = new Vector3(x1, y1, z1);
                v3Init = new Vector3(x2, y2, z2);
                break;
        }
    }

    void OnEnable()
    {
        Init();
        // The object snaps to the start position before the move is handed to iTween_Move.
        this.transform.localPosition = v3Init;
        iTween_Move.Method_Move(v3Final,this.gameObject);
    }

    public void ClickClose()
    {
        Init2();
        this.transform.localPosition = v3Init;
        iTween_Move.Method_EndCall(v3Final, this.gameObject, this.gameObject, "disable");
    }

    void disable()
    {
        if (obj != null)
        {
            obj.SetActive(false);
        }
    }


}

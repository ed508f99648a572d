/*
 * Hides its target at Start when the condition is MM_TiYanLiBao. The target defaults to its own
 * GameObject when none is assigned, and None leaves visibility unchanged.
 */
using UnityEngine;




/**
 * 有时候有些需要做的条件限制，例如TiChengLiBao, TiYan。。。等等一些物品，条件不满足不显示。
 * 
 */




public class ConditionShow : MonoBehaviour {



    public GameObject objTarget;
    public Enum_Condition enumCon = Enum_Condition.None;

	// Use this for initialization
	void Start () {

        if (objTarget == null)
        {
            objTarget = gameObject;
        }

        switch (enumCon)
        {
            case ConditionShow.Enum_Condition.MM_TiYanLiBao:
                {
                    objTarget.SetActive(false);
                }
                break;
        }
	}


    public enum Enum_Condition
    {
        None = -1,
        MM_TiYanLiBao = 0,

    }
}

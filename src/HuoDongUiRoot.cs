/*
 * Back button handler that spawns the main menu root UI from the God pool, and destroys this
 * screen only if that spawn returned a transform.
 */
using UnityEngine;

using dradevan.Tools;

public class HuoDongUiRoot : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	
	}
	

    public void ClickBack()
    {

        Debug.Log("点击返回主页");

        Transform _trans = ConstTools.NewPrefab(Enum_PrefabName.MainMenuRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.God.ToString());

        if (_trans)
        {
            Destroy(this.gameObject);
        }
    }
}

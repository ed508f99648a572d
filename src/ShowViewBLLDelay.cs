/*
 * Implements a notice that closes itself after a set number of seconds, optionally sending a
 * string message to a stored target just before it destroys itself. ShowView_Close stacks notices
 * vertically by an order index and frees that index in ConstValue.jumpMissionOrder when it closes.
 * ShowView_Close_Delay places the label with a UIAnchor instead.
 */
using UnityEngine;
using System.Collections;
using dradevan.Tools;

public class ShowViewBLLDelay : MonoBehaviour {
	public UILabel label_text;
	public UIAnchor anchor;
	
	private int typePos = 0;
	
	private float offsetY = 0.1f;
	private GameObject targetObj2;
	private string funcName2;
	private string paramDelay2;
	private int indexOrder;

	public GameObject windowD;

	// Use this for initialization
	void Start () {

	}

	public void ClickXX()
	{
		// Frees the slot this notice held. indexOrder stays 0 unless ShowView_Close set it.
		ConstValue.jumpMissionOrder[indexOrder] = false;
		Destroy(gameObject);
	}
	
	public void ShowView_Close(string str_text,float timeDelay,int indexOrder)
	{
		// Each order step moves the window 150 units down from y = 50: index 0 sits at 50, index 1
		// at -100 and index 2 at -250.
		windowD.transform.localPosition = new Vector3(0,50-indexOrder*150,0);
		label_text.text = str_text;
		this.timeDelay = timeDelay;
		this.indexOrder = indexOrder;

		StartCoroutine(DelayShow());
	}	


	
	public void ShowView_Close_Delay(string str_text,float timeDelay,int type,GameObject objTarget,string funcName,string paramDelay)
	{
		// A null target leaves any earlier callback in place rather than clearing it.
		if(objTarget != null){
			targetObj2 = objTarget;
			funcName2 = funcName;
			paramDelay2 = paramDelay;
		}
		
		ShowView_Close_Delay(str_text,timeDelay,type);
	}
	private float timeDelay = 1;
	public void ShowView_Close_Delay(string str_text,float timeDelay,int type)
	{
		label_text.text = str_text;
		this.timeDelay = timeDelay;
		typePos = type;
		
		switch(typePos)
		{
		case 1:
			offsetY = -0.1f;
			anchor.side = UIAnchor.Side.Top;
			break;
		case 2:
			offsetY = 0f;
			anchor.side = UIAnchor.Side.Center;
			break;
		case 3:
			offsetY = 0.1f;
			anchor.side = UIAnchor.Side.Bottom;
			break;
		default:
			offsetY = 0f;
			anchor.side = UIAnchor.Side.Center;
			break;
		}
		
		anchor.relativeOffset = new Vector2(0,offsetY);
		// DelayShow closes through ClickXX, so this path also clears jumpMissionOrder at index
		// indexOrder.
		StartCoroutine(DelayShow());
	}
	
	IEnumerator DelayShow()
	{
		yield return new WaitForSeconds(timeDelay);
		if(targetObj2 != null){
			targetObj2.SendMessage(funcName2,paramDelay2);
		}
		ClickXX();
	}
}

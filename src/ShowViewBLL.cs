/*
 * Implements a popup with three layouts, chosen by which ShowView_ method is called: a button
 * view, a delayed text view that closes itself, and a text view that closes on a tap. Callers also
 * store a callback, either through ShowView_TurnNext or as part of the two-key and delayed setups,
 * and typeTurn records which kind of SendMessage to make. ClickClose and ClickMessage read
 * typeTurn to send the stored call, may also notify objDestroyCall, and end by destroying the
 * popup's GameObject. The delayed view runs a coroutine that sends an optional string callback and
 * then closes in the same way.
 */
using UnityEngine;
using System.Collections;
using dradevan.Tools;

public class ShowViewBLL : MonoBehaviour
{
	
	private GameObject obj;
	
	public GameObject viewButton;
	public GameObject viewDelay;
	public GameObject viewText;
	
	public GameObject button1;
	public GameObject button2;
	public GameObject button3;
	
	public UILabel label1;
	public UILabel label2;
	public UILabel label3;
	public UILabel label_text2;

	public BoxCollider box;
	
	public GameObject objDestroyCall;
	public int typeDestroyCall = 0;
	public string funDestroyCall;
	public string paraDestroyCall;
	/// <summary>
	/// When set, ClickClose also sends funDestroyCall, with no argument, to objDestroyCall before
	/// the popup is destroyed.
	/// </summary>
	public bool isDestroyCall = false;
	private GameObject objTarget;
	private string funcName;
	private string paramStr;
	private int paramInt;
	private Object paremObj;
	/// <summary>
	/// Set by ShowView_Close_TwoKey. ClickMessage sends the mode 1–4 callback stored by
	/// ShowView_TurnNext only when this is true.
	/// </summary>
	private bool isMessage = false;

	public GameObject objXX;
	
	public GameObject objXianShi;
	public GameObject objXianShi2;
	/// <summary>
	/// Modes 5, 6 and 10 are sent by ClickClose; modes 1–4 are sent only by ClickMessage.
	/// </summary>
	private int typeTurn = 0;//0-没有事件 1-string参数 2-int参数 3-object参数 4-无参数调用 5-单一按键-跳转无参数
	//6-单一按键-跳转string参数
	//10双一按键-跳转无参数

	
	public UILabel label_text3;
	private bool isText = false;

	void Start()
	{
		objXianShi.SetActive(false);
		objXianShi2.SetActive(false);
		
		// If ShowView_TwoKey has already set mode 10 when Start runs, objXX stays visible;
		// otherwise it is hidden.
		if(typeTurn == 10){
			objXX.SetActive(true);
		}else{
			objXX.SetActive(false);
		}
	}
	/// <summary>
	/// When isTurn is true, para is stored in paramStr and sent by a mode 6 close.
	/// </summary>
	public void ShowView_Close_OneKey(bool isTurn,string str_button,string str_text,string para)
	{
		viewDelay.SetActive(false);
		viewText.SetActive(false);
		viewButton.SetActive(true);
		// When isTurn is false, typeTurn is left as it is, so a mode set earlier by
		// ShowView_TurnNext stays in force.
		if(isTurn){
			typeTurn = 6;
			paramStr = para;
		}
		button1.SetActive(false);
		button2.SetActive(false);
		button3.SetActive(true);
		label3.text = str_button;
		label_text2.gameObject.SetActive(true);
		label_text2.text = str_text;
	}
	public void ShowView_Close_OneKey(bool isTurn,string str_button,string str_text)
	{
		viewDelay.SetActive(false);
		viewText.SetActive(false);
		viewButton.SetActive(true);
		// Mode 5 reuses objTarget and funcName, which this method does not set. They must come
		// from an earlier ShowView_TurnNext call, whose own mode this then replaces.
		if(isTurn){
			Debug.Log("单一按键...跳转调用方法");
			typeTurn = 5;
		}

		button1.SetActive(false);
		button2.SetActive(false);
		button3.SetActive(true);
		label3.text = str_button;
		label_text2.gameObject.SetActive(true);
		label_text2.text = str_text;
	}	
	
	public void ShowView_TwoKey(string leftButton,string rightButton,string str_text ,GameObject obj_left,string str_left,GameObject obj_right,string str_right)
	{
		viewDelay.SetActive(false);
		viewText.SetActive(false);
		viewButton.SetActive(true);
		
		button3.SetActive(false);
		button1.SetActive(true);
		button2.SetActive(true);
		label1.text = leftButton;
		label2.text = rightButton;
		label_text2.gameObject.SetActive(true);
		label_text2.text = str_text;
		
		// The left pair goes into objTarget and funcName, the right pair into targetObj2 and
		// funcName2. In mode 10, ClickClose sends the first pair and ClickMessage the second,
		// neither with an argument.
		typeTurn = 10;
		objTarget = obj_left;
		funcName = str_left;
		targetObj2 = obj_right;
		funcName2 = str_right;
		
		objXX.SetActive(true);
	}
	public void ClickXX()
	{
		// Destroying the popup's GameObject also stops any DelayShow coroutine still running on
		// it.
		Destroy(gameObject);
	}
	
	public void ShowView_Close_TwoKey(string leftButton,string rightButton,string str_text , bool isMessage)
	{
		viewDelay.SetActive(false);
		viewText.SetActive(false);
		viewButton.SetActive(true);
		
		button3.SetActive(false);
		button1.SetActive(true);
		button2.SetActive(true);
		label1.text = leftButton;
		label2.text = rightButton;
		label_text2.gameObject.SetActive(true);
		label_text2.text = str_text;
		this.isMessage = isMessage;
	}
	
	
	
	/// <summary>
	/// Only stores the callback. The caller picks the layout with another ShowView_ method, and
	/// ClickMessage sends the stored call when isMessage is true.
	/// </summary>
	public void ShowView_TurnNext(GameObject targetObj,string Func,string str_param)
	{
		objTarget = targetObj;
		funcName = Func;
		paramStr = str_param;
		typeTurn = 1;
	}
	public void ShowView_TurnNext(GameObject targetObj,string Func,int int_param)
	{
		
		objTarget = targetObj;
		funcName = Func;
		paramInt = int_param;
		typeTurn = 2;
	}
	public void ShowView_TurnNext(GameObject targetObj,string Func,Object obj)
	{
		
		objTarget = targetObj;
		funcName = Func;
		paremObj = obj;
		typeTurn = 3;
	}
	public void ShowView_TurnNext(GameObject targetObj,string Func)
	{
		
		objTarget = targetObj;
		funcName = Func;
		typeTurn = 4;
	}
	
	
	public void ClickClose2()
	{
		ClickClose();
	}
	public void ClickClose()
	{
		// The order is the mode 5 or 6 callback, then the objDestroyCall notice, then the mode 10
		// first-pair callback, then destruction.
		if(typeTurn == 6){
			objTarget.SendMessage(funcName,paramStr);
		}else if(typeTurn == 5){
			objTarget.SendMessage(funcName);
		
		}
		
		if(isDestroyCall){
			objDestroyCall.SendMessage(funDestroyCall);
		}
		
		if(typeTurn == 10){
			objTarget.SendMessage(funcName);
			
		}
		ClickXX();
	}
	
	public void ClickMessage()
	{
		// In mode 10 only the second pair is sent and ClickClose is skipped, so neither the first
		// pair nor objDestroyCall is notified.
		if(typeTurn == 10)
		{
			targetObj2.SendMessage(funcName2);
			ClickXX();
		}
		else
		{
			if(isMessage)
			{
				switch(typeTurn)
				{
				case 1:
					objTarget.SendMessage(funcName,paramStr);
					break;
				case 2:
					objTarget.SendMessage(funcName,paramInt);
					break;
				case 3:
					objTarget.SendMessage(funcName,paremObj);
					break;
				case 4:
					objTarget.SendMessage(funcName);
					break;
				}
			}
			
			// ClickClose then runs its own mode checks and destroys the popup. For modes 1–4 those
			// checks send nothing more.
			ClickClose();
		}
	}
	
	
	public void ShowView_IntroduceText(string str_text)
	{
		
		viewButton.SetActive(false);
		viewDelay.SetActive(false);
		viewText.SetActive(true);
		label_text3.text = str_text;
		isText = true;
	}
	
	void OnClick()
	{
		// Only the text layout closes when this object's collider is tapped.
		if(isText){
			ClickClose();
			isText = false;
		}
	}
	
	
	public void ShowView_Close_Delay(string str_text,float timeDelay,int type,GameObject objTarget,string funcName,string paramDelay)
	{
		// Stores the string callback that DelayShow sends before closing, then shows the delayed
		// layout.
		targetObj2 = objTarget;
		funcName2 = funcName;
		paramDelay2 = paramDelay;
		
		ShowView_Close_Delay(str_text,timeDelay,type);
	}
	
	public void ShowView_Close_Delay(string str_text,float timeDelay,int type)
	{
		viewDelay.SetActive(true);
		viewButton.SetActive(false);
		viewText.SetActive(false);

		// Disabling box keeps this view from receiving taps, so only DelayShow closes it.
		box.enabled = false;
		label_text.text = str_text;
		this.timeDelay = timeDelay;
		typePos = type;
		
		// Type 1 anchors the label to the top moved down by 0.1, type 3 to the bottom moved up by
		// 0.1, and 2 or any other value centres it.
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
		StartCoroutine(DelayShow());
	}
	
	public UILabel label_text;
	public UIAnchor anchor;
	
	private float timeDelay = 1;
	private int typePos = 0;
	
	private float offsetY = 0.1f;
	private GameObject targetObj2;
	private string funcName2;
	private string paramDelay2;
	
	IEnumerator DelayShow()
	{
		// timeDelay defaults to 1 second if never set. Afterwards the callback fires only when a
		// target was stored, then ClickClose runs with whatever typeTurn holds.
		yield return new WaitForSeconds(timeDelay);
		if(targetObj2 != null){
			targetObj2.SendMessage(funcName2,paramDelay2);
		}
		ClickClose();
	}
	
	IEnumerator DelayShowXianShi()
	{
		yield return new WaitForSeconds(0.05f);
		
	}
}

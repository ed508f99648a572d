/*
 * Represents one entry in a scrolling stage list. Init labels the entry, sets its open state,
 * shows the star for stage numbers up to 10 and tints the current stage green. Its UICenterOnChild
 * is enabled only for the stage matching ConstValue.iStageIndex while ConstValue.isMiddle is set.
 * Tapping an open stage passes its number to SelectStageRoot, and tapping a closed one shows a
 * message box.
 */
using UnityEngine;
using dradevan.Tools;

public class StageButton : MonoBehaviour {

	public SelectStageRoot selectRoot;
	public int iStage;
	bool isOpened;
	
	public GameObject button;
	public GameObject objStar;
	
	UILabel labelState;

	UICenterOnChild child;
	void Start () {
		child = gameObject.GetComponent<UICenterOnChild>();
		child.onFinished = OnFinished;
	}

	void OnFinished()
	{
		// The first finish while isMiddle is set clears that shared flag, so later finishes do
		// nothing here. The matching stage also turns its centring off.
		if(ConstValue.isMiddle)
		{
			ConstValue.isMiddle = false;
			Debug.Log("iStage = "+iStage+"   ConstValue.iStageIndex = "+ConstValue.iStageIndex);
			if(iStage==ConstValue.iStageIndex)
			{
				child.enabled = false;
			}
		}
	}
	
	public void Init(int id, bool isOpen, SelectStageRoot selectRoot) {	
		isOpened = isOpen;
		iStage = id;
		this.selectRoot = selectRoot;
		labelState = transform.FindChild("button/Label").GetComponent<UILabel>();
		labelState.text = "第"+iStage+"关";

		if(iStage == ConstValue.iStageIndex && ConstValue.isMiddle)
		{
			transform.GetComponent<UICenterOnChild>().enabled = true;
		}else{
			transform.GetComponent<UICenterOnChild>().enabled = false;

		}

		// For example, stage 10 shows the star and stage 11 hides it.
		if(iStage <= 10) {
			objStar.SetActive(true);
		}else{
			objStar.SetActive(false);
		}

		if(iStage==ConstValue.iStageIndex) {
			button.transform.FindChild("Background").GetComponent<UISprite>().color = Color.green;
		}
	}
	
	public void ClickButton() {
		// isOpened is set only by Init. Before Init it is false, so a tap shows the not-open
		// message.
		if(isOpened){
			selectRoot.ClickStage(iStage);
		}else{
			Debug.Log("<"+iStage+">尚未开启");
			Transform tempObj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK,"该关卡尚未开启",null,null);
			MessageBox.SetMessageBox(tempObj,MessageBox.Enum_ButtonFlash.None,"确定",string.Empty,"zjm-an-z1","zjm-an-z2",string.Empty,string.Empty);
		}
	}
}

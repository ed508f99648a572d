/*
 * Loads the CameraMoveStep list used by SkillCamera from the XML file named by nameXML in the
 * CameraData folder under streaming assets. The file is fetched with a WWW request in a coroutine
 * run on GameMainBLL.ins. Each child of Root becomes a step whose StepType attribute decides which
 * other attributes are read. Positions are comma-separated x,y,z values parsed with the invariant
 * culture, so a dot is always the decimal separator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;
using dradevan.Data;
using dradevan.Tools;
using System.IO;
using System.Globalization;


public class SkillCameraData : MonoBehaviour {

	public  List<CameraMoveStep> moveSteps;
	public string nameXML;
	
	
	// Use this for initialization
	void Start () {		
		// The list exists but stays empty until the coroutine finishes, since loading is
		// asynchronous.
		moveSteps = new List<CameraMoveStep>();

        if (nameXML != null)
        {
            LoadPostures(nameXML + ".xml");
        }
	}

	 void LoadPostures(string name) 
	 {
		string stringAppPath = Application.streamingAssetsPath;
		
		string pathAbs = Path.Combine(stringAppPath, "CameraData");
		pathAbs = Path.Combine(pathAbs, name);
		pathAbs = DataReader.GetWWWPath(pathAbs);
				
		// Without GameMainBLL.ins no load starts and moveSteps stays empty.
		if (GameMainBLL.ins != null)
		{
			GameMainBLL.ins.StartCoroutine(LoadPostures_(pathAbs));
		}
	 }
	
	IEnumerator LoadPostures_(string path)
	{
		string xml = null;
		WWW www = new WWW(path);		
		yield return www;
		xml = www.text;
		int i = 0;
		XmlElement e = null;
		string strTmp = null;
		// Any parse failure is caught and logged; steps added before the failure stay in the list,
		// because Clear ran first.
		try
		{
			XmlDocument doc = ConstTools.GetXmlDocument(xml);
			XmlElement root = doc.SelectSingleNode("Root") as XmlElement;
			
			
			// Clearing first means a reload replaces the steps rather than adding to them.
			moveSteps.Clear();
			for(i = 0; i < root.ChildNodes.Count; ++i)
			{
				// Every child of Root must be an element; any other node becomes null here, and
				// the attribute read that follows throws into the catch.
				e = root.ChildNodes[i] as XmlElement;
				
				strTmp = e.GetAttribute("StepType");
				// The integer is cast without a range check; a value with no case reaches default,
				// is logged, and is still added with only its type set.
				Enum_CameraMoveType step = (Enum_CameraMoveType)(int.Parse(strTmp));
				CameraMoveStep theStep = new CameraMoveStep();
				theStep.eStepType = step;
				switch(step)
				{					
					case Enum_CameraMoveType.NomoveJustWait:
						strTmp = e.GetAttribute("Time");						
						theStep.fStepTime = float.Parse(strTmp, CultureInfo.InvariantCulture);
						break;
					case Enum_CameraMoveType.PosCameraMove:
						strTmp = e.GetAttribute("Time");						
						theStep.fStepTime = float.Parse(strTmp, CultureInfo.InvariantCulture);
						strTmp = e.GetAttribute("PosCamera");
						string[] posCamera = strTmp.Split(',');
						// Only the first three comma-separated parts are used; fewer than three
						// throws an index error that the catch logs.
						Vector3 posC = new Vector3(float.Parse(posCamera[0], CultureInfo.InvariantCulture), float.Parse(posCamera[1], CultureInfo.InvariantCulture), float.Parse(posCamera[2], CultureInfo.InvariantCulture));
						theStep.posCamera = posC;
						break;
					case Enum_CameraMoveType.PosAimMove:
						strTmp = e.GetAttribute("Time");						
						theStep.fStepTime = float.Parse(strTmp, CultureInfo.InvariantCulture);
						strTmp = e.GetAttribute("PosAim");
						string[] posAim = strTmp.Split(',');
						Vector3 posA = new Vector3(float.Parse(posAim[0], CultureInfo.InvariantCulture), float.Parse(posAim[1], CultureInfo.InvariantCulture), float.Parse(posAim[2], CultureInfo.InvariantCulture));
						theStep.posAim = posA;
						break;
					case Enum_CameraMoveType.PosBothMove:
						strTmp = e.GetAttribute("Time");
						theStep.fStepTime = float.Parse(strTmp, CultureInfo.InvariantCulture);
						strTmp = e.GetAttribute("PosCamera");
						string[] posAB = strTmp.Split(',');
						Vector3 posCB = new Vector3(float.Parse(posAB[0], CultureInfo.InvariantCulture), float.Parse(posAB[1], CultureInfo.InvariantCulture), float.Parse(posAB[2], CultureInfo.InvariantCulture));
						theStep.posCamera = posCB;
						strTmp = e.GetAttribute("PosAim");
						string[] posBA = strTmp.Split(',');
						Vector3 posAA = new Vector3(float.Parse(posBA[0], CultureInfo.InvariantCulture), float.Parse(posBA[1], CultureInfo.InvariantCulture), float.Parse(posBA[2], CultureInfo.InvariantCulture));
						theStep.posAim = posAA;
						
						break;
					case Enum_CameraMoveType.AimChange:
						strTmp = e.GetAttribute("AimChangeType");
						theStep.eAimChange = (Enum_AimChangeType)(int.Parse(strTmp));
						// Other aim change types read no extra attributes.
						if(theStep.eAimChange == Enum_AimChangeType.MoveImmediately)
						{
							strTmp = e.GetAttribute("PosAim");
							string[] posAimXB = strTmp.Split(',');
							Vector3 posAX = new Vector3(float.Parse(posAimXB[0], CultureInfo.InvariantCulture), float.Parse(posAimXB[1], CultureInfo.InvariantCulture), float.Parse(posAimXB[2], CultureInfo.InvariantCulture));
							theStep.posAim = posAX;
						}
						else if(theStep.eAimChange == Enum_AimChangeType.GuaDian)
						{
							strTmp = e.GetAttribute("PosAimIndex");
							theStep.iAimIndex = int.Parse(strTmp);
						}
						
						break;
					case Enum_CameraMoveType.CameraChange:
						strTmp = e.GetAttribute("PosCamera");
						string[] posCXB = strTmp.Split(',');
						Vector3 posCX = new Vector3(float.Parse(posCXB[0], CultureInfo.InvariantCulture), float.Parse(posCXB[1], CultureInfo.InvariantCulture), float.Parse(posCXB[2], CultureInfo.InvariantCulture));
						theStep.posCamera = posCX;
						break;
					default:
						Debug.Log("XXSXX");
						break;
				}		
				// Each step is added whatever its type, in file order, which is the order
				// SkillCamera plays them.
				moveSteps.Add(theStep);
			}
		}
		catch (Exception e_)
		{
			Debug.LogError(e_.ToString());
		}
	}
}

/*
 * Lets two on-screen buttons show or hide particle objects and reports how many are shown. Hidden
 * objects are kept in listHide and reused before any new copy of objParticle is made. iShowNum
 * starts at 1 to match the single child that Start adds to listShow.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestParticleNum : MonoBehaviour 
{
	public GameObject objParticle;
	public GameObject objParent;
	private int iShowNum = 1;
	private List<GameObject> listShow = new List<GameObject>();
	private List<GameObject> listHide = new List<GameObject>();
	// Use this for initialization
	void Start () 
	{
		if(objParent)
		{
			listShow.Add(objParent.transform.GetChild(0).gameObject);
		}
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(100, 500, 100, 70), "Show"))
		{
			// Show reuses the most recently hidden object first, and instantiates under objParent
			// only when none is left.
			if(listHide.Count > 0)
			{
				int iIndex = listHide.Count - 1;
				GameObject temp = listHide[iIndex];
				listHide.RemoveAt(iIndex);
				
				listShow.Add(temp);
				
				temp.SetActive(true);
			}
			else
			{
				GameObject temp = Instantiate(objParticle) as GameObject;
				temp.transform.parent = objParent.transform;
				temp.transform.position = objParticle.transform.position;
				listShow.Add(temp);
				temp.particleSystem.Play();
			}
			
			iShowNum++;
		}
		
		if(GUI.Button(new Rect(210, 500, 100, 70), "Hide"))
		{
			// Hide moves the last shown object to listHide and does nothing when nothing is shown.
			int iIndex = listShow.Count - 1;
			if(iIndex < 0)
			{
				return;
			}
			GameObject temp = listShow[iIndex];
			listShow.RemoveAt(iIndex);
			listHide.Add(temp);
			
			temp.SetActive(false);
			
			iShowNum = --iShowNum > 0 ? iShowNum : 0;
		}
		
		// The particle figure assumes 20 particles per shown object, so 3 shown reads 60.
		GUI.Label(new Rect(100, 400, 100, 70), "Show Num:" + iShowNum + ", particleNum:" + iShowNum * 20);
	}
}

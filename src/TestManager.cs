/*
 * Shows a triangle count on labelTris and changes it as children of playerList are switched on or
 * off one at a time. The Escape key quits the application.
 */
using UnityEngine;

public class TestManager : MonoBehaviour
{
	public GameObject playerList;
	public UILabel labelTris;
	private int iBaseTris = 5900;
	private int iCurrentTris = 1200;
	// Use this for initialization
	void Start ()
	{
		labelTris.text = "Tris:" + iCurrentTris;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	/// <summary>
	/// Activates the first inactive child and adds iBaseTris to the count, e.g. 1200 becomes 7100.
	/// Only one child changes per call, and nothing happens when all children are active.
	/// </summary>
	public void Add()
	{
		for (int i = 0; i < playerList.transform.childCount; i++)
		{
			Transform trans = playerList.transform.GetChild(i);
			if (!trans.gameObject.activeSelf)
			{
				trans.gameObject.SetActive(true);
				iCurrentTris += iBaseTris;
				labelTris.text = "Tris:" + iCurrentTris;
				break;
			}
		}
	}
	
	/// <summary>
	/// Deactivates the first active child and subtracts iBaseTris, clamping the count at 0.
	/// </summary>
	public void Sub()
	{
		for (int i = 0; i < playerList.transform.childCount; i++)
		{
			Transform trans = playerList.transform.GetChild(i);
			if (trans.gameObject.activeSelf)
			{
				trans.gameObject.SetActive(false);
				iCurrentTris -= iBaseTris;
				iCurrentTris = Mathf.Max(iCurrentTris, 0);
				labelTris.text = "Tris:" + iCurrentTris;
				break;
			}
		}
	}
}

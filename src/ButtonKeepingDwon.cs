/*
 * Acts as a radio group for ButtonController objects. KeepingDown receives the selected button's
 * name and switches every other member back to its up image, while AllKeyUp resets the whole
 * group.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonKeepingDwon : MonoBehaviour {

    public List<GameObject> buttonGroup;

	void Start () 
    {
    
	}

    public void KeepingDown(string str_select)
    {
        if (buttonGroup != null)
        {
            for (int i = 0; i < buttonGroup.Count; i++)
            {
                ButtonController tempBC = buttonGroup[i].GetComponent<ButtonController>();
                // Matching is by GameObject name, so every member sharing the selected name stays
                // down.
                if (!buttonGroup[i].name.Equals(str_select))
                {
                    tempBC.DownToUp();
                }
            }
        }
    }
    public void AllKeyUp()
    {
        if (buttonGroup != null)
        {
            for (int i = 0; i < buttonGroup.Count; i++)
            {
                if (buttonGroup[i] != null)
                {
                    buttonGroup[i].GetComponent<ButtonController>().DownToUp();
                }
            }
        }
    }
}

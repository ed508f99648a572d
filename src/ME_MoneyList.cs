/*
 * Keeps a pool of money or energy icons whose visible count follows iNum. Update clamps iNum to
 * 1–30 and, when it changes, ShowHideListObject shows the first iNum pooled copies of the current
 * type, hides the rest, and clones the template until the pool is long enough. Each type has its
 * own list and parent, so switching type leaves the other pool as it was.
 */
using UnityEngine;
using System.Collections.Generic;

public class ME_MoneyList : MonoBehaviour {

    public enum Type
    {
        Money,
        Energy
    }

    public Type type;

    Type prevType;

    public GameObject objMoney;
    public GameObject objEnergy;

    public GameObject objMoneyParent;
    public GameObject objEnergyParent;

    /// <summary>
    /// Pools only grow; hidden copies are reused when the count rises again.
    /// </summary>
    List<GameObject> listMoney = new List<GameObject>();
    List<GameObject> listEnery = new List<GameObject>();

    public int iNum = 1;
    /// <summary>
    /// Starts equal to iNum, so nothing is built until iNum first differs from 1.
    /// </summary>
    int iPrevNum = 1;

    // Use this for initialization
    void Start () {
        prevType = type;
	}

    void CreateNode()
    {
        GameObject childObject = null;
        GameObject parentObject = null;

        switch(type)
        {
            case Type.Money:
                childObject = Instantiate(objMoney) as GameObject;
                listMoney.Add(childObject);
                parentObject = objMoneyParent;
                break;
            case Type.Energy:
                childObject = Instantiate(objEnergy) as GameObject;
                listEnery.Add(childObject);
                parentObject = objEnergyParent;
                break;
        }
        if(childObject != null)
        {
            childObject.SetActive(true);
            childObject.transform.parent = parentObject.transform;
            childObject.transform.localPosition = Vector3.zero;
            childObject.transform.localScale = Vector3.one;

            // CreateNode raises iNum, but ShowHideListObject resets it to showNum afterwards. For
            // example, an iNum of 3 with an empty pool clones three copies and iNum ends at 3.
            iNum++;            
            UpdatePosition();
        }
    }

    void ShowHideListObject(int showNum)
    {
        List<GameObject> list = null;

        switch(type)
        {
            case Type.Energy:
                list = listEnery;
                break;
            case Type.Money:
                list = listMoney;
                break;
        }

        for (int i = 0; i < list.Count; i++)
        {
            if (i < showNum)
            {
                list[i].SetActive(true);
            }
            else
            {
                list[i].SetActive(false);
            }
        }

        // Nodes are created and added to the list until it holds showNum of them.
        while (list.Count < showNum)
        {
            CreateNode();
        }

        iNum = showNum;
    }

	
	// Update is called once per frame
	void Update () {

        // Keeps the requested count in range: 45 becomes 30 and 0 becomes 1.
        iNum = Mathf.Clamp(iNum, 1, 30);
        if(iPrevNum != iNum)
        {
            ShowHideListObject(iNum);
            iPrevNum = iNum;
        }

        if(prevType != type)
        {
            prevType = type;
        }
	}

    void UpdatePosition()
    {
          
    }
}

/*
 * Turns on the first num heart objects and hides the rest. It also calls AnchorLT2.HideHeart with
 * false at 0 and with true up to 5, and makes no call above 5.
 */
using UnityEngine;

public class Anchor_LT_heart : MonoBehaviour {

    public GameObject[] obj;
    public AnchorLT2 alt2;
	// Use this for initialization
	void Start () {
	}

    public void ChangeNum(int num)
    {
        if (num == 0)
        {
            alt2.HideHeart(false);
        }
        else if (num <= 5)
        {
            alt2.HideHeart(true);
        }

        for (int i = 0; i < obj.Length; i++)
        {
            if (i < num)
            {
                obj[i].SetActive(true);
            }
            else
            {
                obj[i].SetActive(false);
            }
        }
    }


}

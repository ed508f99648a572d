/*
 * Shows a combo counter: InitLianJi takes the combo count and the animator to drive, chooses a
 * size band from the digit count, then places the effect and sets its digit sprites. Counts up to
 * 99 are drawn with numbered sprites whose colour and objX marker depend on the value. The hide
 * and delete methods stop the animator and deactivate or destroy the object.
 */
using UnityEngine;
using dradevan;

public class LianJi_Effect : MonoBehaviour {

    int index = 0;

    public GameObject objNum;
    public UISprite[] spriteNum_3;
    public GameObject[] objX;

    TweenPosition tp;
    TweenAlpha ta;

    Animator anim;

    int lianji_num = 1;

    /// <summary>
    /// Local x, y per size band; wider numbers sit further left, e.g. band 1 (10–99) goes to (-165,
    /// 100).
    /// </summary>
    int[,] pos = new int[,] { { -140, 100 }, { -165, 100 }, { -210, 120 }, { -240, 120 } };


    bool isStop = false;
	// Use this for initialization
	void Start () {

	}

    public void InitLianJi(int num,Animator anim)
    {
        // The animator is enabled before the count is checked, so it stays enabled even when a
        // count of 0 or less is rejected.
        this.anim = anim;
        this.anim.enabled = true;
        if (num <= 0)
        {
            Debug.Log("InitLianJi初始化连击预制物体错误");
            return;
        }

        lianji_num = num;

        // Band by digit count: 7 gives 0, 42 gives 1, 350 gives 2, and 1000 or more gives 3.
        if (lianji_num >= 1 && lianji_num < 10)
        {
            index = 0;
        }
        else if (lianji_num >= 10 && lianji_num < 100)
        {
            index = 1;
        }
        else if (lianji_num >= 100 && lianji_num < 1000)
        {
            index = 2;
        }
        else
        {
            index = 3;
        }

        SetShowNum(index);
        SetPostion(index);
    }

    void SetPostion(int index)
    {
        this.transform.localPosition = new Vector3(pos[index, 0], pos[index, 1], 0);
      
    }

    void SetShowNum(int index)
    {
        this.gameObject.SetActive(true);
        objNum.SetActive(true);

        string str_yellow = "shuzi_";
        string str_red = "hongzi_";

        switch (index)
        {
            case 0:

                // 1–3 use yellow digits with objX[0], 4–7 yellow with objX[1], 8–9 red with
                // objX[2]; e.g. 5 shows "shuzi_5".
                if (lianji_num <= 3)
                {
                    this.spriteNum_3[0].spriteName = str_yellow + lianji_num;
                    objX[0].SetActive(true);
                    objX[1].SetActive(false);
                    objX[2].SetActive(false);
                }
                else if (lianji_num >= 4 && lianji_num <= 7)
                {
                    this.spriteNum_3[0].spriteName = str_yellow + lianji_num;
                    objX[0].SetActive(false);
                    objX[1].SetActive(true);
                    objX[2].SetActive(false);
                }
                else
                {
                    this.spriteNum_3[0].spriteName = str_red + lianji_num;
                    objX[0].SetActive(false);
                    objX[1].SetActive(false);
                    objX[2].SetActive(true);
                }


                this.spriteNum_3[0].MakePixelPerfect();
                this.spriteNum_3[0].gameObject.SetActive(true);
                this.spriteNum_3[1].gameObject.SetActive(false);
                this.spriteNum_3[2].gameObject.SetActive(false);
                break;
            case 1:

                objX[0].SetActive(false);
                objX[1].SetActive(false);
                objX[2].SetActive(true);

                // Splits the count into tens and ones: 47 gives red sprites "hongzi_4" and
                // "hongzi_7".
                int shi = lianji_num / 10;
                int ge = lianji_num % 10;

                this.spriteNum_3[0].spriteName = str_red + shi;
                this.spriteNum_3[0].MakePixelPerfect();

                this.spriteNum_3[1].spriteName = str_red + ge;
                this.spriteNum_3[1].MakePixelPerfect();

                this.spriteNum_3[0].gameObject.SetActive(true);
                this.spriteNum_3[1].gameObject.SetActive(true);
                this.spriteNum_3[2].gameObject.SetActive(false);
                break;
            case 2:

                break;
            case 3:

                break;
            default:

                break;
        }
    }


    public void HideAnim()
    {
        // Stops only the animator and keeps the number visible; HideMyself also deactivates the
        // object, and both need InitLianJi to have set anim first.
        this.anim.enabled = false;
    }

    public void HideMyself()
    {
        anim.enabled = false;
        this.gameObject.SetActive(false);
    }

    public void DelMyself()
    {
        // Destroys the object at once rather than at the end of the frame.
        GameObject.DestroyImmediate(this.gameObject);
    }

}

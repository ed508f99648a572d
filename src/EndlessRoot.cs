/*
 * Runs the endless-mode pre-game screen: it builds one item line per entry of
 * ConstValue.orderID_EndlessStart and sells a paid roll that cycles an icon and label among the
 * four rows of nameGroup. Click1 charges jinbi_Ran coins and, from iRanState 0, starts DelayRan2
 * and the Ran coroutine together. Ran reschedules itself every 0.2 seconds while iRanState is 1;
 * once DelayRan2 sets state 2, Ran stops, counts the roll in rnaTimes and re-enables the two
 * colliders. Click2 hands selectId over as the chosen endless item only in state 2, then enters
 * the game.
 */
using UnityEngine;
using System.Collections;
using dradevan.Tools;

public class EndlessRoot : MonoBehaviour
{
    public EndlessRoot endless;
    public PerDaoJu[] per;

    public SelectStageRoot ssRoot;

    public GameObject objAnima;

    public GameObject objAnima_old;

    int selectId = 0;

    public int rnaTimes = 0;

    public UILabel label_text;

    public UISprite spriteIcon;

    public GameObject objParent;

    public GameObject objKey;

    //每次抽奖状态
    int iRanState = 0;  //0=未开始状态,1=开始抽奖语奖励,

    string[,] DaoJuData = new string[,]{
        {"19","IT_998","","","100","20"},
        {"7","IT_103","","","100","20"},
        {"8","IT_997","","","100","20"},
        {"9","IT_994","","","100","80"},
    };

    /// <summary>
    /// Column 0 is the sprite shown by spriteIcon and column 1 its label text; the row index
    /// becomes selectId, which Click2 casts to Enum_ItemID_Endless, so a row's position decides the
    /// enum value handed over.
    /// </summary>
    string[,] nameGroup = new string[,]{
        {"IT_210","开局变身满技能"},
        {"IT_213","开局护盾效果"},
        {"IT_211","开局变身重甲"},
        {"IT_215","开局获得1点血量"},
    };


    /// <summary>
    /// Holds the row indices other than the current selectId; its length of three, one less than
    /// the four nameGroup rows, lets Ran fill it exactly.
    /// </summary>
    int[] ranGroup = new int[]{
        0,1,2
    };


    //定义每次抽奖的价格，后续如果抽奖价格改变更改这个值
    int jinbi_Ran = 2000;
    public UILabel labelOnce;

    public BoxCollider box_x;
    public BoxCollider box_start;
    int poy = 254;

    void Start()
    {
        Init1();
        this.label_text.gameObject.SetActive(false);
        rnaTimes = 0;
        this.labelOnce.text = this.jinbi_Ran + "金币/次";
        InitGameStart();
    }

    public void Init1()
    {
        GameObject obj = Resources.Load("Prefabs/UI/DaoJuLine new 1 liBao") as GameObject;

        for (int j = 0; j < ConstValue.orderID_EndlessStart.Length; j++)
        {
            GameObject objBut = UnityEngine.Object.Instantiate(obj, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            objBut.transform.parent = objParent.transform;
            objBut.transform.name = "daoju_" + j;
            // Lines stack downward from poy in steps of 120: j = 0 sits at 254, j = 1 at 134, j =
            // 2 at 14.
            objBut.transform.localPosition = new Vector3(0f, (poy - (j * 120)), 0f);
            objBut.transform.localScale = new Vector3(1f, 1f, 1f);
            DaoJuLine daojuLine = objBut.transform.GetComponent<DaoJuLine>();
            daojuLine.endless = this.transform.GetComponent<EndlessRoot>();
            daojuLine.indexLine = j;
            int idLine = ConstValue.orderID_EndlessStart[j];
            // numGroupDaoJu is read at the same index j, so it needs at least as many entries as
            // orderID_EndlessStart.
            daojuLine.numGroup = ConstValue.numGroupDaoJu[j];
            daojuLine.InitData(idLine);
        }

    }

    void RanIndex()
    {
        // Both colliders stay off for the whole roll; Ran's last tick turns them back on.
        this.box_x.enabled = false;
        this.box_start.enabled = false;
       
        iRanState = 1;

        selectId = ConstTools.RandomInRange(0, this.nameGroup.GetLength(0) - 1);
       
        StartCoroutine(Ran());
    }

    IEnumerator Ran()
    {
        yield return new WaitForSeconds(0.2f);
        this.label_text.gameObject.SetActive(true);

        // While the roll is live the next row is picked only among the other rows, so the icon
        // changes on every tick: with selectId 2, ranGroup becomes {0, 1, 3}.
        if (iRanState == 1)
        {
            int index = 0;
            for (int i = 0; i < this.nameGroup.GetLength(0); i++)
            {
                if (i == selectId) continue;
                this.ranGroup[index] = i;
                index++;
            }
         
            selectId = ranGroup[ConstTools.RandomInRange(0, this.ranGroup.Length - 1)];

            StartCoroutine(Ran());
        }
        else
        {
            // Reached once per roll, after DelayRan2 has set state 2; a nonzero rnaTimes is what
            // lets Click1 start another roll from state 2.
            this.rnaTimes++;
            this.box_x.enabled = true;
            this.box_start.enabled = true;
            StopCoroutine("Ran");
        }
       
        this.spriteIcon.spriteName = this.nameGroup[selectId, 0];
        this.spriteIcon.MakePixelPerfect();
        label_text.text = nameGroup[selectId, 1];
    }


    void InitGameStart()
    {
    }


    /// <summary>
    /// State 2 means the roll has settled; the next Ran tick notices it and ends the chain.
    /// </summary>
    IEnumerator DelayRan2()
    {
        yield return new WaitForSeconds(2f);
        iRanState = 2;
    }


    public void ClickOne(PerDaoJu p)
    {
        Debug.Log("p======= " + p.id + "  index = " + p.index);
    }

    public void Click1()
    {
        if (iRanState == 1) return;
        // Coins are deducted before the state is examined, and the coin display is redrawn if it
        // exists.
        if (GodBLL.publicData.JinBi_Cut(this.jinbi_Ran))
        {
            if (this.ssRoot.anchorRT2 != null)
            {
                this.ssRoot.anchorRT2.DrawJinBi();
            }

            if (iRanState == 0)
            {
                StartCoroutine(DelayRan2());
                RanIndex();
            }
            else
            {
                if (rnaTimes > 0)
                {
                    StartCoroutine(DelayRan2());
                    RanIndex();
                }
                else
                {
                    iRanState = 2;
                }
            }
        }
        else
        {
            GamePopupBLL.AddMissionFinishPopup("金币不足", "");
        }
    }

    public void Click2()
    {
        if (ssRoot != null)
        {
            if (iRanState == 2)
            {
                // Only a settled roll passes its row index on; an unrolled or still-spinning
                // screen enters with None.
                SelectStageRoot.ID_Endless = (dradevan.Item.Enum_ItemID_Endless)selectId;
            }
            else
            {
                SelectStageRoot.ID_Endless = dradevan.Item.Enum_ItemID_Endless.None;
            }

            dradevan.Tools.ConstValue.isEndless = true;
            ssRoot.OnEnterGame();

            if (dradevan.Tools.ConstValue.isUITeachModel && TeachBLL.ins != null)
            {
                TeachBLL.ins.NextStep();
            }
        }
    }

    public void Click3()
    {
        if (this.gameObject != null)
            GameObject.DestroyImmediate(this.gameObject);
    }

}

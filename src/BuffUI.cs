/*
 * Shows one active buff as an icon with a cooldown overlay that fills as the buff runs down. Init
 * places the icon and starts a polling coroutine that asks the UI root for the remaining time.
 * Once that time is used up, the icon blinks a few times, reports back to the root and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class BuffUI : MonoBehaviour
{
    public BuffUI buffUi;
    private GameUIRootBLL uiRoot;
    private dradevan.Item.Enum_ItemSingleEffect ebuff;

    public GameObject obj;

    public UISprite spriteIcon;
    public UISprite spriteIconCD;

    public TweenPosition tp;
    public MonoBehaviour mb;

    float timeLess;
    float timeFinal;
    float fillAmountLess;

    public string buffName;
    public int indexPos;

	// Use this for initialization
	void Start () 
    {
	
	}


    /// <summary>
    /// Call once after instantiation; times is the full duration and becomes the denominator of the
    /// fill fraction.
    /// </summary>
    public void Init(GameUIRootBLL uiRoot,int index ,Vector3 v3Pos, dradevan.Item.Enum_ItemSingleEffect ebuff, float times)
    {
        this.uiRoot = uiRoot;
        this.ebuff = ebuff;
        transform.localPosition = v3Pos;
        tp.from = v3Pos;
        tp.to = new Vector3(v3Pos.x, -40, 0);


        // 设置图标
        buffName = ebuff.ToString();
        spriteIcon.spriteName = buffName;
        spriteIcon.MakePixelPerfect();

        spriteIconCD.spriteName = buffName;
        spriteIconCD.MakePixelPerfect();

        spriteIconCD.fillAmount = 0;
        gameObject.SetActive(true);
        timeLess = times;
        timeFinal = times;
        StartCoroutine("DaoJiShiBuff");
    }

   
    
    IEnumerator DaoJiShiBuff()
    {
        yield return new WaitForSeconds(0.05f);
        timeLess = uiRoot.GetReleaseTime(ebuff);
        // Fraction elapsed: with times 10 and 4 seconds left, (10 - 4) / 10 gives 0.6.
        spriteIconCD.fillAmount = (timeFinal - timeLess) / timeFinal;
        if (timeLess <= 0 || spriteIconCD.fillAmount >= 1)
        {
            // 取消该方法
            // 删除该物体
            HideTween();
            StopCoroutine("DaoJiShiBuff");
        }
        else
        {
            // Each pass starts a fresh run of itself, so the check repeats about every 0.05
            // seconds until the buff ends.
            StartCoroutine("DaoJiShiBuff");
        }
    }

    int iFlash;
    IEnumerator DaoJiShiBuff2()
    { 
            yield return new WaitForSeconds(0.1f);
            iFlash++;
            // Counts ticks of 0.1 seconds: ticks one to four toggle obj, and the fifth leaves it
            // visible and removes the buff.
            if (iFlash >= 5)
            {
                StopCoroutine("DaoJiShiBuff2");
                obj.SetActive(true);
                Del();
            }
            else
            {                
                obj.SetActive(!obj.activeSelf);
                StartCoroutine("DaoJiShiBuff2");
            }        
    }

    void HideTween()
    {       
        iFlash = 0;
        StartCoroutine("DaoJiShiBuff2");
    }

    public void Del()
    {
        uiRoot.ResetBoolBuff(buffUi);
        Destroy(gameObject);
    }

}

using UnityEngine;
using dradevan.Item;

/// <summary>
/// 敌人行为: an enemy stays hidden until its jump-out trigger fires, then shows itself; when it
/// is killed it reports the kill, bursts coins and goes back to the pool.
/// </summary>
public class EnemyAction : MonoBehaviour
{
    /// <summary>爆出的金币预设</summary>
    public static string strMoneyPrefab = "Money_EnemyBurst";
    public int iBurstMoney = 3;
    [HideInInspector]
    public bool bAlreadyJumpOut;
    [HideInInspector]
    public bool bDead;

    ItemNode itemNode
    {
        get { return GetComponent<ItemNode>(); }
    }

    /// <summary>
    /// Bursts iNum coins around trans; each flies to the player (fly) or lies on the road first
    /// (lieDown).
    /// </summary>
    public static void CreateMoney(int iNum, Enum_BurstMoneyType eType, Transform trans)
    {
        for (int i = 0; i < iNum; i++)
        {
            ItemNode node = ItemManager.CreateSingleItem(strMoneyPrefab);
            if (node == null)
            {
                return;
            }
            node.transform.position = trans.position + new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));
            Money money = node.GetComponent<Money>();
            if (money)
            {
                money.enabled = true;
                money.ActiveMove(eType);
            }
        }
    }

    public void ShowEnemy()
    {
        ItemNode node = itemNode;
        if (node)
        {
            node.ShowHideModel(true);
        }
    }

    /// <summary>跳出来 (the JumpOut trigger), once</summary>
    public void OnAppear()
    {
        if (bAlreadyJumpOut)
        {
            return;
        }
        bAlreadyJumpOut = true;
        ShowEnemy();
    }

    public void BeKilled()
    {
        if (bDead)
        {
            return;
        }
        bDead = true;
        ItemNode node = itemNode;
        if (PlayerManager.ins)
        {
            PlayerManager.ins.KillEnemy_Callback(node ? node.enemyType : Enum_EnemyType.None);
        }
        CreateMoney(iBurstMoney, Enum_BurstMoneyType.fly, transform);
        if (node)
        {
            // forced: ItemManager keeps an unforced HJ_Eye out of the pool
            node.AddToBuffer(true);
        }
    }

    /// <summary>A new life out of the pool: hidden again until it jumps out</summary>
    public void Reset()
    {
        bAlreadyJumpOut = false;
        bDead = false;
        ItemNode node = itemNode;
        if (node)
        {
            node.ShowHideModel(false);
        }
    }
}

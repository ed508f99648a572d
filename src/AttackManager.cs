using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 玩家攻击: enemies that enter the attack trigger are remembered; at the swing's hurt point the
/// ones still within reach of where the swing started are killed. A strike kills at once.
/// </summary>
public class AttackManager
{
    /// <summary>挥刀的攻击距离</summary>
    public float fAttackRange = 10f;
    List<ItemNode> listEnemy;
    Vector3 posAttackStart;

    public void Start()
    {
        listEnemy = new List<ItemNode>();
    }

    public void Reset()
    {
        listEnemy.Clear();
    }

    public void SaveAttackStartPos()
    {
        posAttackStart = PlayerManager.ins.transform.position;
    }

    public void AddEnemy(ItemNode node)
    {
        if (!listEnemy.Contains(node))
        {
            listEnemy.Add(node);
        }
    }

    public bool CanAttack(ItemNode node)
    {
        EnemyAction enemy = node ? node.GetComponent<EnemyAction>() : null;
        return node && node.gameObject.activeInHierarchy && (!enemy || !enemy.bDead);
    }

    public void ExecuteAttack()
    {
        // Enemies gone from play are dropped; the ones out of reach stay for the next swing.
        listEnemy.RemoveAll(node => !CanAttack(node));
        List<ItemNode> list = listEnemy.FindAll(node => (node.transform.position - posAttackStart).sqrMagnitude <= fAttackRange * fAttackRange);
        for (int i = 0; i < list.Count; i++)
        {
            ExecuteStrike(list[i]);
        }
    }

    /// <summary>打 boss 的伤害: 当前武器这一级的伤害 (武器表第9列, 如烈火剑1级为5)</summary>
    public static float GetBossDamage()
    {
        int key = (GodBLL.GetTypeName(GodBLL.roleTypeInGame) + 1) * 100 + 1;
        return float.Parse(GodBLL.publicData.GetWeaponData(key, PlayerManager.ins.GetRoleLevelWeapon() - 1, 9), System.Globalization.CultureInfo.InvariantCulture);
    }

    public void ExecuteStrike(ItemNode node)
    {
        listEnemy.Remove(node);
        EnemyAction enemy = node.GetComponent<EnemyAction>();
        BasicBoss boss = node.GetComponent<BasicBoss>();
        if (enemy)
        {
            enemy.BeKilled();
        }
        else if (boss)
        {
            boss.SufferHit(GetBossDamage());
        }
        else
        {
            PlayerManager.ins.KillEnemy_Callback(node.enemyType);
            node.AddToBuffer();
        }
    }
}

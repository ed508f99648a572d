using UnityEngine;
using dradevan.Item;

/// <summary>
/// 主角大招的冲击波: runs forward from the hero, kills the enemies, breaks the obstacles and
/// collects the coins and items it meets, and goes back to the pool after fDeleteDelay seconds
/// or fMaxDistance.
/// </summary>
public class HeroSkill : MonoBehaviour
{
    public float fSpeed = 30f;
    public float fMaxDistance = 200f;
    /// <summary>存活时间</summary>
    [HideInInspector]
    public float fDeleteDelay = 8f;
    /// <summary>已经前进的距离</summary>
    [HideInInspector]
    public float fDistanceTotal;
    float fTime;
    bool isDeleted;

    protected virtual void OnSpawned()
    {
        fTime = 0;
        fDistanceTotal = 0;
        isDeleted = false;
    }

    void Update()
    {
        if (isDeleted)
        {
            return;
        }
        float fMove = fSpeed * Time.deltaTime;
        transform.Translate(Vector3.forward * fMove);
        fDistanceTotal += fMove;
        fTime += Time.deltaTime;
        if (fTime >= fDeleteDelay || fDistanceTotal >= fMaxDistance)
        {
            isDeleted = true;
            ObjectManager.Destroy(EffectManager.strPoolName, transform);
        }
    }

    public void OnItemCollider(ItemNode item, ItemTrigger trigger)
    {
        switch (item.type)
        {
            case Enum_ItemType.Enemy:
                // Bosses have no EnemyAction; the wave hurts one that has come on by the weapon's damage.
                EnemyAction enemy = item.GetComponent<EnemyAction>();
                BasicBoss boss = item.GetComponent<BasicBoss>();
                if (enemy)
                {
                    enemy.BeKilled();
                }
                else if (boss && boss.IsActive())
                {
                    boss.SufferHit(AttackManager.GetBossDamage());
                }
                break;
            case Enum_ItemType.ZhangAi:
                item.BurstMoneyBySkill();
                item.AddToBuffer();
                break;
            case Enum_ItemType.JinBi:
            case Enum_ItemType.DaoJu:
                PlayerManager.ins.OnItemCollider(item, trigger);
                break;
        }
    }
}

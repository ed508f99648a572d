/*
 * Boss posture that plays attack animation 1 and spawns a NengLiangKuaiLarge item below the boss.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;

public class MoneyGo_Posture : BossPosture
{

	public MoneyGo_Posture()
	{}
    
    public override void DoAttack()
    {
        BasicBoss.ins.ChangeAnimator_DoAttack(1);
        ItemNode node = ItemManager.CreateSingleItem("NengLiangKuaiLarge");
        // Keeps the item's own spawn height and takes only the boss's x and z.
        float y = node.transform.position.y;
        Vector3 pos = BasicBoss.ins.transform.position;
        pos.y = y;
        node.transform.position = pos;
    }

	public override void HurtPoint()
    { 
    }

    public override void AttackEnd()
    {
    }

	public override void InterruptSkill()
    { 
    }
}

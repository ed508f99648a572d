/*
 * Tracks scene items that fall inside the player's forward view box and acts on them when the
 * player dies or revives. The box collider is stretched to a view distance that changes for normal
 * play, Huanjing and boss fights. Trigger enter adds qualifying items to listBuffer and registers
 * a removal callback on each. Trigger exit unregisters and drops them, and may hand them to
 * ItemManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PlayerView : MonoBehaviour {

    private string strDiWuTag = "DiWu";

    private float fViewDistance;

    private List<dradevan.Item.ItemNode> listBuffer = new List<dradevan.Item.ItemNode>();

    public float fViewDistance_Normal = 50f;
    public float fViewDistance_Huanjing = 25f;
    public float fViewDistance_BossFighting = 120f;
    



    void Start()
    {
        SetViewDistance(this.fViewDistance_Normal);
    }

    public void SetViewDistance(float dis)
    {
        this.fViewDistance = dis;
        // Assumes that the collider, when present, is a BoxCollider.
        if (this.transform.collider)
        {
            BoxCollider boxC = this.transform.collider as BoxCollider;
            Vector3 v = boxC.size;
            v.z = fViewDistance;
            boxC.size = v;
            v = boxC.center;
            // The box starts at the object's origin and reaches dis ahead. For example, 50 gives
            // size.z 50 and center.z 25, spanning local z from 0 to 50.
            v.z = fViewDistance / 2;
            boxC.center = v;
        }
    }
    public void ActionAfterDead()
    {
        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Player_Bomb);
        if (listBuffer.Count == 0)
        {
            return;
        }
        int i = 0;
        dradevan.Item.ItemNode node = null;
        for (i = 0; i < listBuffer.Count; i++)
        {
            // Null or destroyed entries are removed in place, and i is stepped back so the
            // following entry is not skipped.
            if (listBuffer[i] == null)
            {
                listBuffer.RemoveAt(i);
                i--;
                continue;
            }
            listBuffer[i].CounterDistance();
        }
        // Nearest items come first, so the explosions ripple outward from the player.
        var sortItem = from node1 in listBuffer
                       orderby node1.fDistance2Player
                       select node1;
        listBuffer = sortItem.ToList();

        float fDeleTime = 1.3f;
        float fDeleDelay = 0.2f;

        // Spreads 1.3 seconds over the items after a 0.2 second start. With 4 items the step is
        // 0.325, giving delays of 0.2, 0.525, 0.85 and 1.175.
        float fDelta = fDeleTime / listBuffer.Count;
        fDeleDelay = 0.2f;
        for (i = 0; i < listBuffer.Count; i++)
        {
            node = listBuffer[i];
            node.StartBomb(fDeleDelay);
            fDeleDelay += fDelta;
        }


    }
    public void Revive(bool clearEnemy)
    {
        // With clearEnemy false, enemy items stay and only other types go through AddToBuffer.
        // Walking backward keeps indices valid if entries leave the list meanwhile.
        if (clearEnemy)
        {
            for (int j = listBuffer.Count - 1; j >= 0; j--)
            {
                dradevan.Item.ItemNode node = listBuffer[j];
                node.AddToBuffer();
            }
        }
        else
        {
            for (int j = listBuffer.Count - 1; j >= 0; j--)
            {
                dradevan.Item.ItemNode node = listBuffer[j];
                if (node.type != dradevan.Item.Enum_ItemType.Enemy)
                {
                    node.AddToBuffer();
                }
            }
        }
    }
    public void OnDeleItemInViewBuffer(dradevan.Item.ItemNode node)
    {
        if (listBuffer.Contains(node))
        {
            listBuffer.Remove(node);
        }
    }

    public void OnTriggerEnter(Collider colliderObj)
    {
        if (colliderObj.tag.Equals(strDiWuTag))
        {
            dradevan.Item.ItemTrigger trigger = colliderObj.gameObject.GetComponent<dradevan.Item.ItemTrigger>();
            if ( null == trigger || null == trigger.itemNode)
            {
                return;
            }
            // Items of type DaoJu, JinBi and Collider never enter the buffer.
            if (trigger.itemNode.type == dradevan.Item.Enum_ItemType.DaoJu || trigger.itemNode.type == dradevan.Item.Enum_ItemType.JinBi || trigger.itemNode.type == dradevan.Item.Enum_ItemType.Collider)
            {
                return;
            }
            if (trigger && trigger.itemNode && !listBuffer.Contains(trigger.itemNode))
            {
                // The callback lets the node remove itself from this buffer, and trigger exit
                // clears it again.
                trigger.itemNode.OnDeleItemInViewBuffer = OnDeleItemInViewBuffer;
                listBuffer.Add(trigger.itemNode);
            }
        }
    }
    public void OnTriggerExit(Collider colliderObj)
    {
        if (colliderObj.tag.Equals(strDiWuTag))
        {
            dradevan.Item.ItemTrigger trigger = colliderObj.gameObject.GetComponent<dradevan.Item.ItemTrigger>();
            if (trigger && trigger.itemNode)
            {
                trigger.itemNode.OnDeleItemInViewBuffer = null;
                if (listBuffer.Contains(trigger.itemNode))
                {
                    listBuffer.Remove(trigger.itemNode);
                }
                // Ungrouped nodes, and nodes with isStartMove set, are passed to
                // ItemManager.AddNode2Buff. isStartMove is reset before that call.
                if (!trigger.itemNode.isHaveGroup)
                {
                    dradevan.Item.ItemManager.AddNode2Buff(trigger.itemNode, false, false);
                }
                if (trigger.itemNode.isStartMove)
                {
                    trigger.itemNode.isStartMove = false;
                    dradevan.Item.ItemManager.AddNode2Buff(trigger.itemNode, false, false);
                }
            }
        }
    }

    public void EnterHuanjing()
    {
        SetViewDistance(fViewDistance_Huanjing);
    }
    public void QuitHuanjing()
    {
        SetViewDistance(fViewDistance_Normal);
    }
    public void EnterBossFighting()
    {
        SetViewDistance(fViewDistance_BossFighting);
    }
    public void QuitBossFighting()
    {
        SetViewDistance(fViewDistance_Normal);
    }
}

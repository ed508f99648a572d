/*
 * Trigger on an item that reacts to the player, a hero skill or a magnet field. Start folds the
 * inspector's effect list into the bit mask iEffect and drops the list, so later code has to read
 * iEffect. On player contact, Move and Fall types start the item's own movement, while other types
 * hand the item to PlayerManager and may hide this trigger. ItemFly adds or reuses an ItemFly
 * component on the item node, and ScaleTrigger stretches the box along z with the hero's speed.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Item;
using dradevan.Road;

namespace dradevan.Item
{
    public class ItemTrigger : MonoBehaviour
    {
        public Enum_ItemTriggerType type;
        public List<Enum_ItemEffect> listEffect = new List<Enum_ItemEffect>();

        [HideInInspector]
        public int iEffect = 0;
        public ItemNode itemNode;
        public bool isDestroyAfterTrigger = false;
        public bool isChangeRoadAfterRevive = false;
        public bool isHideAfterTrigger = false;
        public bool isDirectlyHurt = false;

        public Enum_ItemSingleEffect itemSingleEffect;
        public Enum_ItemFlyAfterTrigger itemFlyAfterTrigger = Enum_ItemFlyAfterTrigger.Landscape;

        private Vector3 v3TriggerBaseSize;
        private Vector3 v3TriggerBaseCenter;
        private bool isScaled = false;
        private bool isSetStartPosition = false;

        void Start()
        {
            foreach (var item in listEffect)
            {
                // The effects are OR-ed as bit flags, so duplicate entries add nothing; values 1
                // and 4 give 5.
                iEffect |= (int)item;
            }
            listEffect.Clear();
            // The list is null from here on, so anything that reads listEffect after Start must
            // use iEffect instead.
            listEffect = null;
        }

        void OnSpawned()
        {
            isSetStartPosition = false;

            // Outside the editor model, Fall items spawn with their model hidden.
            if (type == Enum_ItemTriggerType.Fall && !Tools.ConstValue.isEditorModel)
            {
                itemNode.ShowHideModel(false);
            }
        }

        public void OnTriggerEnter(Collider colliderObj)
        {
            if (colliderObj.tag.Equals("Player"))
            {
                if (type == Enum_ItemTriggerType.Move)
                {
                    itemNode.StartMove();
                }
                else if (type == Enum_ItemTriggerType.Fall)
                {
                    itemNode.StartFall_Money();
                }
                else
                {
                    PlayerManager.ins.OnItemCollider(itemNode, this);
                    HideSelf();
                }
            }
            else if (colliderObj.tag.Equals("HeroSkill"))
            {
                // Move-type items ignore hero skills.
                if (type != Enum_ItemTriggerType.Move)
                {
                    HeroSkill heroSkill = colliderObj.transform.GetComponent<HeroSkill>();
                    if (heroSkill)
                    {
                        heroSkill.OnItemCollider(itemNode, this);
                    }
                }
            }
            else if (colliderObj.tag.Equals("CiTie") && itemNode.type == Enum_ItemType.JinBi)
            {
                // The magnet's wide trigger pulls coins to the hero, whose own collider then eats
                // them.
                ItemFly(Enum_ItemFlyType.FlyToPlayer);
            }
        }

        void HideSelf()
        {
            if (isHideAfterTrigger)
            {
                // The hidden trigger is recorded in the node's listTriggerHide before it is
                // deactivated.
                itemNode.listTriggerHide.Add(this);
                gameObject.SetActive(false);
            }
        }

        public void ItemFly(Enum_ItemFlyType flyType = Enum_ItemFlyType.FlyOutOfView)
        {
            // Items set to Disappear never fly, whatever fly type is requested.
            if (itemFlyAfterTrigger == Enum_ItemFlyAfterTrigger.Disappear)
            {
                return;
            }

            itemNode.isStartMove = false;
            var move = itemNode.GetComponent<ItemFly>();
            if (!move)
            {
                move = itemNode.gameObject.AddComponent<ItemFly>();
            }
            // A flight already in progress is not restarted, so repeated triggers do not reset its
            // path.
            if (!move.isMove)
            {
                move.Set(flyType, itemNode);
            }
        }

        public void ScaleTrigger(int roleType, float heroSpeedRatio)
        {
            var boxCollider = collider as BoxCollider;
            // The base size and center are captured only on the first call, so each later call
            // scales the original box rather than the already stretched one.
            if (!isScaled)
            {
                v3TriggerBaseCenter = boxCollider.center;
                v3TriggerBaseSize = boxCollider.size;
                isScaled = true;
            }

            if (!isSetStartPosition)
            {
                isSetStartPosition = true;
            }

            Vector3 v3cNew = v3TriggerBaseSize;
            v3cNew.z *= heroSpeedRatio;
            float fChangeZ = v3cNew.z - v3TriggerBaseSize.z;

            Vector3 v3Center = v3TriggerBaseCenter;
            // The center moves back by half the growth so the front face stays put: base size z 2
            // with center 0 and ratio 1.5 gives size 3 and center -0.5, and the front face stays
            // at z +1.
            v3Center.z = v3Center.z - fChangeZ / 2f;
            boxCollider.size = v3cNew;
            boxCollider.center = v3Center;
        }
    }
}

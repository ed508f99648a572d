/*
 * Moves an item each LateUpdate, in the parent's space, with an optional constant acceleration.
 * Init moves it along its own local back direction at itemNode.fMoveSpeed. InitWithDirect moves it
 * toward a fixed offset and snaps it there once the given time has passed. ItemNode adds this
 * component, sets itemNode and the acceleration, then calls one of the two Init methods; it
 * destroys the component on despawn, so no state carries over.
 */
using UnityEngine;
using dradevan.Item;

namespace dradevan.Item
{
    public class ItemMove : MonoBehaviour
    {
        public ItemNode itemNode;
        public delegate void RemoveMoveItem(ItemMove node);
        /// <summary>
        /// Set by ItemManager.AddMoveItem and called once by ItemNode on despawn to take this mover
        /// out of the manager's list.
        /// </summary>
        public RemoveMoveItem OnRemoveMoveItem;
        Transform trans;
        Vector3 v3LoaclPosition;
        Vector3 v3Delta;
        Vector3 v3Direct;
        float fAccelerated;
        bool isHaveAccelerate;

        bool hasDirect;

        float fMovingTime;
        float fTimeAccumulate;
        Vector3 thePosEnd;
        /// <summary>
        /// Setting any value turns acceleration on. ItemNode sets it only for values whose size is
        /// above 0.00001.
        /// </summary>
        public float accelerate
        {
            get { return fAccelerated; }
            set
            {
                fAccelerated = value;
                isHaveAccelerate = true;
            }
        }
        void Start()
        {



        }

        /// <summary>
        /// itemNode must be set first. The velocity is local -z rotated by the local rotation and
        /// scaled by fMoveSpeed, so the item travels back along its own facing.
        /// </summary>
        public void Init()
        {
            trans = this.transform;
            v3LoaclPosition = trans.transform.localPosition;
            v3Delta = trans.localRotation * Vector3.back * itemNode.fMoveSpeed;

        }

        /// <summary>
        /// thePosEnd is the start plus the full offset, while the velocity is only the direction
        /// times fMoveSpeed. The item can therefore be short of the end, or past it, when fMoveTime
        /// runs out and the snap happens.
        /// </summary>
        public void InitWithDirect(Vector3 direct, float fMoveTime)
        {
            trans = this.transform;
            v3LoaclPosition = trans.transform.localPosition;
            thePosEnd = v3LoaclPosition + direct;
            v3Delta = (direct).normalized * itemNode.fMoveSpeed;
            hasDirect = true;
            v3Direct = direct.normalized;
            fMovingTime = fMoveTime;
            fTimeAccumulate = 0;
        }

        /// <summary>
        /// Nothing moves while the game is paused, the time scale is 0, the player has stopped or
        /// the player is dead; the timer does not run either. The velocity first grows by the
        /// acceleration, then the position advances by velocity * smoothDeltaTime. In direct mode,
        /// after fMoveTime seconds the item is set exactly on thePosEnd and this component disables
        /// itself.
        /// </summary>
        public void LateUpdate()
        {
            if (Time.timeScale == 0 || GameMainBLL.isPauseAllExceptHero)
            {
                return;
            }
            if (PlayerManager.ins.fRunSpeed_Cur <= 0.00001f || PlayerManager.ins.dead)
            {
                return;
            }
            if (itemNode && itemNode.isStartMove)
            {
                if (isHaveAccelerate)
                {
                    if (hasDirect)
                    {
                        v3Delta += v3Direct * fAccelerated * Time.smoothDeltaTime;
                    }
                    else
                    {
                        v3Delta += trans.localRotation * Vector3.back * fAccelerated * Time.smoothDeltaTime;
                    }
                }
                v3LoaclPosition += v3Delta * Time.smoothDeltaTime;
                trans.localPosition = v3LoaclPosition;

                if (hasDirect)
                {
                    fTimeAccumulate += Time.deltaTime;
                    if (fTimeAccumulate > fMovingTime)
                    {
                        trans.localPosition = thePosEnd;
                        this.enabled = false;
                    }
                }
            }
        }
    }
}

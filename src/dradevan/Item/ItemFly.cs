/*
 * Set starts a flight from the current world position and resets the timer; Update then moves the
 * item each frame until fFlyTime has passed and hands it back through ItemNode.AddToBuffer. The
 * fly type, start point, velocity and node are the state Set leaves for Update, so Set must run
 * before the flight begins.
 */
using UnityEngine;

namespace dradevan.Item
{
    /// <summary>
    /// 物品飞走: FlyOutOfView 被主角撞飞 (向前上方抛出视野), FlyToPlayer 飞向主角,
    /// FlyToTarget 飞向界面上的能量框 (物品已放到 UI 相机的世界坐标里). 飞完 fFlyTime 秒后回收.
    /// </summary>
    public class ItemFly : MonoBehaviour
    {
        public float fFlyTime = 0.5f;
        public bool isMove;
        Enum_ItemFlyType flyType;
        ItemNode itemNode;
        Vector3 v3Start;
        Vector3 v3Speed;
        float fTimeAccumulate;

        public void Set(Enum_ItemFlyType type, ItemNode node)
        {
            flyType = type;
            itemNode = node;
            v3Start = transform.position;
            fTimeAccumulate = 0;
            isMove = true;
            enabled = true;
            if (type == Enum_ItemFlyType.FlyOutOfView)
            {
                //朝主角前上方, 并往物品所在的一侧偏
                Transform transPlayer = PlayerManager.ins.transform;
                // The sign of the player-to-item offset along the player's right axis picks the
                // side; an item exactly in line counts as right.
                float fSide = Vector3.Dot(v3Start - transPlayer.position, transPlayer.right) < 0 ? -1f : 1f;
                v3Speed = transPlayer.forward * 30f + transPlayer.up * 20f + transPlayer.right * (10f * fSide);
            }
        }

        Vector3 GetTarget()
        {
            if (flyType == Enum_ItemFlyType.FlyToPlayer)
            {
                return PlayerManager.ins.transform.position;
            }
            return GameMainBLL.ins.uiRootBLL.objEnergyKuang.transform.position;
        }

        void Update()
        {
            if (!isMove)
            {
                return;
            }
            fTimeAccumulate += Time.deltaTime;
            float f = Mathf.Clamp01(fTimeAccumulate / fFlyTime);
            if (flyType == Enum_ItemFlyType.FlyOutOfView)
            {
                // The velocity is fixed at Set time, so after the default 0.5 s the item has moved
                // 15 forward, 10 up and 5 sideways along the player's axes of that moment.
                transform.position = v3Start + v3Speed * fTimeAccumulate;
            }
            else
            {
                // The target is read every frame, so the item follows a moving player or energy
                // frame and reaches it when f hits 1.
                transform.position = Vector3.Lerp(v3Start, GetTarget(), f);
            }
            if (f >= 1f)
            {
                // isMove is cleared before the hand-back so the flight ends only once.
                isMove = false;
                itemNode.AddToBuffer();
            }
        }

        //回池时停下, 下次生成不再接着飞
        void OnDespawned()
        {
            isMove = false;
        }
    }
}

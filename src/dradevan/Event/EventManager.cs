using UnityEngine;

namespace dradevan.Event
{
    /// <summary>
    /// 事件管理: the EventNodes of the loaded item groups live under this object; each frame each
    /// checks its conditions and runs its actions when they come to hold.
    /// </summary>
    public class EventManager : MonoBehaviour
    {
        public static EventManager ins;

        void Awake()
        {
            ins = this;
        }

        void Update()
        {
            if (PlayerManager.ins == null || PlayerManager.ins.playerCount == null)
            {
                return;
            }
            EventNode[] nodes = GetComponentsInChildren<EventNode>();
            for (int i = 0; i < nodes.Length; i++)
            {
                nodes[i].Check();
            }
        }
    }
}

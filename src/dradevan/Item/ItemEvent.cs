using System.Collections.Generic;
using UnityEngine;
using dradevan.Event;

namespace dradevan.Item
{
    /// <summary>
    /// Binds a spawned item to the events that show or hide it; disabled once its group is
    /// released, so the events leave it alone.
    /// </summary>
    public class ItemEvent : MonoBehaviour
    {
        public void Bind(List<EventNode> listEvent, short[] arrEventIndex, bool isStartHide)
        {
            enabled = true;
            for (int i = 0; listEvent != null && i < listEvent.Count; i++)
            {
                if (listEvent[i] && System.Array.IndexOf(arrEventIndex, (short)listEvent[i].data.iIndex) != -1
                    && !listEvent[i].listItem.Contains(this))
                {
                    listEvent[i].listItem.Add(this);
                }
            }
            if (isStartHide)
            {
                gameObject.SetActive(false);
            }
        }
    }
}

/*
 * Opens a gift-pack panel under the shared LiBao parent, choosing the pack by whether the water
 * god role is unlocked.
 */
using UnityEngine;
using dradevan.Tools;

/// <summary>
/// 礼包推送: 在 GodBLL.obj_LiBao_view 下弹出礼包界面, 已有礼包界面时不再弹
/// </summary>
public class LiBao_View_CS : MonoBehaviour
{
    public void TuiSong_TuHao()
    {
        Show(LiBaoRoot.LIBAO_ID_TUHAO);
    }

    //还没解锁水神时推送送水神的元旦礼包, 否则推送土豪礼包
    public void TuiSong_JueSe_TuHao()
    {
        Show(GodBLL.ins.IsUnlockRole(RoleData.RoleType.ShuiShen) ? LiBaoRoot.LIBAO_ID_TUHAO : LiBaoRoot.LIBAO_ID_YUANDAN);
    }

    void Show(int type)
    {
        Transform parent = GodBLL.ins.obj_LiBao_view.transform;
        // Any existing child means a panel is already open, so a second one is never stacked on
        // it.
        if (parent.childCount > 0)
        {
            return;
        }
        Transform trans = ConstTools.LoadNewPrefab(Enum_PrefabName.DaoJuUiRoot_LiBao.ToString(), Enum_PrefabType.UI, parent);
        if (trans != null)
        {
            LiBaoRoot libao = trans.GetComponent<LiBaoRoot>();
            libao.Init(type);
            // Set after Init, marking the panel as opened from the main menu.
            libao.isMainMenu = true;
        }
    }
}

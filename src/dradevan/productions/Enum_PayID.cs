public partial class AndroidManager // Enum_PayID is AndroidManager.Enum_PayID (was namespace dradevan.productions)
{
    public enum Enum_PayID
    {
        com_dradevan_qmzj_gy_60 = 0,
        com_dradevan_qmzj_gy_180 = 1,
        com_dradevan_qmzj_gy_360 = 2,
        com_dradevan_qmzj_gy_660 = 3,
        item_guard = 1000,
        com_dradevan_qmzj_jb_10 = 1001,
        com_dradevan_qmzj_jb_20 = 1002,
        com_dradevan_qmzj_jb_50 = 1003,
        com_dradevan_qmzj_jb_100 = 1004,

        /// <summary>
        /// Members without a value count on from the one before: 购买陀神 is 5001 and 道具满级 is 5009, so
        /// 土豪大礼包 at 5010 follows directly.
        /// </summary>
        购买光辉神 = 5000,
        购买陀神,
        购买天神,
        购买水神,
        升级斗士,
        斗士满级,
        装备升级,
        装备满级,
        道具升级,
        道具满级,

        土豪大礼包 = 5010,
        感恩大礼包,
        超值大礼包,
        体验礼包 = 15,
        元旦礼包 = 16,

        /// <summary>
        /// Resumes after 超值大礼包 at 5012, so 满血复活大礼包 is 5020 and 解锁无尽模式 is 5021. Below, 购买角色8 is 18.
        /// </summary>
        解锁关卡 = 5013,
        购买复活,
        跳过任务,
        购买铸甲结晶,
        购买生命饭团,
        购买觉醒之剑,
        购买重生御守,
        满血复活大礼包,
        解锁无尽模式,
        购买角色6 = 17,
        购买角色8,
       
    }


}

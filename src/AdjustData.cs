using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gameplay tuning set in the Inspector; scene values override these defaults. fCoinRatio is
/// written as 1 / 5f so the division is floating point and gives 0.2, where 1 / 5 would give 0.
/// </summary>
public class AdjustData : MonoBehaviour {
	
	/// 加速间隔时间
	public float fAddSpeedDeltaTime;
	/// 能量消耗间隔
	public float fSubEnergyDeltaTime = 0.5f;
	/// 能量消耗数值
	public int iSubEnergyNum = 1;
	/// 最大能量
	public int iMaxEnergy = 120;
	/// 区间能量恢复值
	public int iQJAddEnergyNum = 7;
	/// 直路能量恢复值
	public int iZJAddEnergyNum = 2;
	/// 最大愤怒值
	public int iMaxAnger = 20;
	/// 怒气间隔时间
	public float fAddAngerDeltaTime = 1f;
	/// 怒气增加值
	public int iAddAngerNum = 2;
	/// 普通道具增加怒气值
	public int iItemAddAnger = 5;
	/// 怒气道具增加能量值
	public int iAngerItemAddEnergy = 60;
	/// 击败敌人增加怒气值
	public int iKillEnemyAddAnger = 2;
	/// 加速气体持续时间
	public float fSpeedUpTime = 2f;
	/// 无敌时间
	public float fWuDiTime = 5f;
	/// 无敌消失时间
	public float fWuDiEndTime = 1f;
	/// 双倍能量持续时间
	public float fDoubleEnergyTime = 5f;
	/// 磁铁吸引持续时间
	public float fCiTieTime = 5f;
	/// 变身之后保持的时间
	public float fStateTimeAfterBianShen = 1.5f;
	/// 最大渐隐时间
	public float fGradually_PowerUp = 0.6f;
	/// 每关的加速值
	public List<int> listAddSpeed = new List<int>();
	/// 每关加速值区间内的最大速度值
	public List<int> listStageMaxSpeed = new List<int>();
	/// 破户奖励的金钱
	public List<string> listBurstMoney = new List<string>();
	/// 每个区间敌机的分值
	public List<int> listEnemyScore = new List<int>();
	/// 配置系统最快战斗间隔
	public float fCombatInterval_A = 0.5f;
	/// 配置系统最慢战斗间隔
	public float fCombatInterval_B = 2f;
	/// 配置系统最大战斗分值
	public int iCombat_Max = 12;
	/// 能够玩25次的分值
	public int iNengLiangDouScore = 5;
	/// Boss打斗的基础分值
	public float fBossBaseScore = 100f;
	/// 金币转换能量的比值
	public float fCoinRatio = 1 / 5f;
	/// 路程转换能量的比值
	public float fLuCheng_CoinRatio = 1f;
	// Use this for initialization
	void Start () {
	
	}
}

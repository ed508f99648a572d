/*
 * Revive kinds, the four steps of a skill move, and a pair of int money bounds.
 */
using UnityEngine;

public enum Enum_PlayerReviveType
{
    Primeval,
    ChangeRevive,
    NoumenonRevive//本源复活
}

public static class CommonEnum
{

}

public enum Enum_SkillStep
{
    moveHori,
    wait,
    posture,
    moveVert,
}

public struct MoneyMinMax
{
    public int iMinMoney;
    public int iMaxMoney;
}

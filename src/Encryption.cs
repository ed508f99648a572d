/*
 * Keeps integers stored XOR-masked with a key from a fixed table. The arithmetic helpers unmask,
 * operate and mask again, so callers never hold the plain value.
 */
using UnityEngine;

/// <summary>
/// 数值加密: 计数器以 num ^ key 的形式保存, key 由固定表按标号取得, 所以重启游戏后用保存的标号能取回同一个 key。
/// </summary>
public class Encryption
{
    //固定钥匙表, 标号即下标
    private static readonly int[] arrKey = { 0x2F6A91C3, 0x7B15E048, 0x1D93C67A, 0x64A8F215, 0x3E07B9D1, 0x58C24E6F, 0x0A7D3B92, 0x71E5A0C8 };

    /// <summary>
    /// 随机选一个标号(存入index), 返回它的钥匙
    /// </summary>
    public static int CreateKey(ref int index)
    {
        // The integer overload of Random.Range excludes its maximum, so any table slot can be
        // picked.
        index = Random.Range(0, arrKey.Length);
        return GetKeyByIndex(index);
    }

    public static int GetKeyByIndex(int index)
    {
        return arrKey[index];
    }

    public static int Encode(int num, int key)
    {
        return num ^ key;
    }

    public static int Decode(int num, int key)
    {
        return num ^ key;
    }

    //加减
    public static int AddAndSub(int num, int key, int delta)
    {
        return Encode(Decode(num, key) + delta, key);
    }

    //乘法
    public static int ChengFa(int num, int key, int factor)
    {
        return Encode(Decode(num, key) * factor, key);
    }

    //除法
    public static int ChuFa(int num, int key, int divisor)
    {
        // Integer division truncates toward zero, so 7 divided by 2 stores 3; a divisor of 0
        // throws.
        return Encode(Decode(num, key) / divisor, key);
    }
}

/*
 * Base class that holds one integer key from Encryption and its index, so subclasses can encode
 * and decode integers with it; a subclass must call CreateKey or GetKeyByIndex before Encode or
 * Decode.
 */
using dradevan.Tools;
using UnityEngine;

public class EncryptionData
{
    protected int iKeyIndex; //标号
    protected int iKey;//钥匙

    public EncryptionData()
    {

	}
    protected void CreateKey()
    {
        // Encryption.CreateKey fills iKeyIndex through ref.
        iKey = Encryption.CreateKey(ref iKeyIndex);
    }
    protected void GetKeyByIndex(int index)
    {
        iKeyIndex = index;
        iKey = Encryption.GetKeyByIndex(index);
    }
    protected int Decode(int num)
    {
        return Encryption.Decode(num, iKey);
    }
    protected int Encode(int num)
    {
        return Encryption.Encode(num, iKey);
    }
}

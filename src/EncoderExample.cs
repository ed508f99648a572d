/*
 * Runs a one-shot demonstration at startup. It keeps a number only in encoded form, changes it
 * through the Encryption helpers, and logs the decoded value after each step. The stored keyIndex
 * is what GetKeyByIndex uses later to get a key back.
 */
using UnityEngine;

public class EncoderExample : MonoBehaviour 
{
	private int key;
	private int keyIndex;
	// Use this for initialization
	void Start () 
	{
		int num = 100;
		
		key = Encryption.CreateKey(ref keyIndex);
		num = Encryption.Encode(num, key);
		
		num = Encryption.AddAndSub(num, key, 20);
		Debug.Log("num after add " + Encryption.Decode(num, key));
		
		num = Encryption.AddAndSub(num, key, -10);
		Debug.Log("num after sub " + Encryption.Decode(num, key));
		
		num = Encryption.ChengFa(num, key, -2);
		Debug.Log("num after cheng " + Encryption.Decode(num, key));
		
		num = Encryption.ChuFa(num, key, -2);
		Debug.Log("num after chu " + Encryption.Decode(num, key));
		
		// Plain arithmetic works on the decoded value, and the result is encoded again before it
		// is stored in num.
		int count = Encryption.Decode(num, key);
		count = (count + 100) * 2 / 4;
		num = Encryption.Encode(count, key);
		Debug.Log("num after count " + Encryption.Decode(num, key));
		
		//模拟一下游戏重新开启后，取回加密key之后的操作
		key = Encryption.GetKeyByIndex(keyIndex);
		Debug.Log("num after reload key " + Encryption.Decode(num, key));
	}
}

/*
 * Generates and checks 8-character activation codes for each Enum_ActivationSequenceType. Codes
 * come from a linear congruential sequence that starts at a fixed seed. Each member of the
 * sequence is offset, placed in a band of numbers for its type, written as eight base-32 digits
 * using a 32-symbol alphabet, and then has its character positions permuted. Checking reverses
 * each stage: it undoes the permutation, decodes the digits, and recovers the type band and the
 * sequence value, then walks the same sequence to see whether that value occurs in it.
 * WriteToTXT_ByType writes every code of one type to a text file and runs each code through the
 * checker.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ActivationSequenceData
{


    protected ulong ulMultipleNum = 64;
    protected ulong ulBase = 17179869184;
    /// <summary>
    /// Added to each sequence value before encoding and subtracted after decoding; ulBase__ + ul_c
    /// is the width of the numeric band given to each type.
    /// </summary>
    protected ulong ulBase__ = 8589934592;

    /// <summary>
    /// ul_a, ul_b and ul_c are the multiplier, increment and modulus used by NextNum, so every
    /// value after the seed is below ul_c.
    /// </summary>
    private ulong ul_a = 223092871;
    private ulong ul_b = 304250263527211;
    private ulong ul_c = 6469693231;
    
    /// <summary>
    /// Number of sequence values that TestEqual walks, counting the seed.
    /// </summary>
    private int ulSizeOfRand = 8192;
    private ulong ulSeed_Zero = 646969323;

    /// <summary>
    /// The writer and the checker share this seed and length (the seed plus nSizeOfRand_Cur - 1
    /// successors); changing either one stops previously written codes from validating.
    /// </summary>
    private ulong ulSeed_Cur_140913 = 646969323;
    private int nSizeOfRand_Cur = 30000;


    public ActivationSequenceData()
    {
        
	}


    /// <summary>
    /// Rejects strings whose length is not 8. It then reads the unpermuted characters as base-32
    /// digits, most significant first, and rejects any character outside the alphabet before the
    /// numeric check.
    /// </summary>
    public bool IsOurActivation(string strAct, Enum_ActivationSequenceType eASType)
    {
        if(strAct.Length != 8)
        {
            return false;
        }
        string strActRead = string.Empty;
        // The generator permuted the characters after encoding, so the permutation must be undone
        // (the false direction) before the digits are read.
        ExchangeChatInString(strAct, ref strActRead, false);
        ulong numActivation = 0;
        for (int i = 0; i < 8; ++i)
        {
            numActivation *= 32;
            ulong nBit = StringToNum(strActRead[i]);
            // StringToNum returns 99999 for a character it does not know, so any value above 31
            // means an invalid character.
            if(nBit > 31)
            {
                return false;
            }
            numActivation += nBit;
        }
		
        return IsOurActivation(numActivation, eASType);
    }
		
    private bool IsOurActivation(ulong numActivation, Enum_ActivationSequenceType eASType)
    {
        // Dividing by the band width gives the type minus one, because WriteOneByType multiplies
        // the band width by (type - 1).
        ulong theType = numActivation / (ulBase__ + ul_c);
		
        if ((ulong)eASType != theType + 0x1)
        {
            return false;
        }
        // The remainder minus ulBase__ is the sequence value. A remainder below ulBase__ wraps
        // around to a huge ulong that cannot equal any sequence value, because those values are
        // all below ul_c.
        ulong anum = numActivation % (ulBase__ + ul_c) - ulBase__;
        if (anum == ulSeed_Cur_140913)
        {
            return true;
        }
        // Linear search: a code is accepted only if its value is the seed or one of the next
        // nSizeOfRand_Cur - 1 values, which costs up to 29,999 NextNum calls.
        ulong num = ulSeed_Cur_140913;
        for (int i = 1; i < nSizeOfRand_Cur; )
        {
            num = NextNum(num, ref i);
            if (anum == num)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Advances the caller's loop counter through ref, which is why the loops that call it have no
    /// increment clause; the result is always less than ul_c.
    /// </summary>
    private ulong NextNum(ulong theNum, ref int theIndex)
    {
        theIndex = theIndex + 1;
        return (ul_a * theNum + ul_b) % ul_c;
    }
	
	/// <summary>
	/// Counts the distinct values among the seed and its ulSizeOfRand - 1 successors by using them
	/// as SortedList keys; a count below ulSizeOfRand means the sequence repeated within that span.
	/// </summary>
	public int TestEqual()
	{
	    ulong theNum = ulSeed_Zero;
	    SortedList<ulong, ulong> listRes = new SortedList<ulong, ulong>();
		listRes[theNum] = theNum;

		for (int i = 1; i < ulSizeOfRand; )
		{
			theNum = NextNum(theNum, ref i);
			listRes[theNum] = theNum;
		}
		return listRes.Count;
	}
	
	public void WriteToTXT_ByType(Enum_ActivationSequenceType eASType)
	{
		string stringAppPath = Application.streamingAssetsPath;
		string pathAbs = Path.Combine(stringAppPath, eASType.ToString());
		pathAbs += ".txt";
		// StreamWriter opened with only a path overwrites any existing file of the same name.
		StreamWriter sw = new StreamWriter(pathAbs);
		
		string strData = string.Empty; 
		
		// The whole text is built in memory and then written in a single call.
		WriteByType(ref strData, eASType);
		sw.Write(strData);
		sw.Close();
		
		Debug.Log("激活码生成好了");
	}
	private void WriteByType(ref string strData, Enum_ActivationSequenceType eASType)
	{
        // Writes codes in the same order the checker searches: first the seed, then each
        // successor.
        ulong num = ulSeed_Cur_140913;
		WriteOneByType(num, ref strData, eASType);
        for (int i = 1; i < nSizeOfRand_Cur; )
        {
            num = NextNum(num, ref i);
			WriteOneByType(num, ref strData, eASType);
        }
    }
	private void WriteOneByType(ulong theNum, ref string strData, Enum_ActivationSequenceType eASType)
	{
		// Encoded value = theNum + ulBase__ + (ulBase__ + ul_c) * (type - 1); for type 1 the band
		// term is 0. Because theNum is below ul_c, the value stays inside its band, so the
		// division in IsOurActivation recovers the type.
		ulong numToWriteTxt = theNum + ulBase__;
		numToWriteTxt += (ulBase__ + ul_c) * ((ulong)eASType - 0x1);

		string strToWrite = BigNumToString(numToWriteTxt);
		string strToWriteChanged = string.Empty;
		ExchangeChatInString(strToWrite, ref strToWriteChanged, true);
		// Each code is round-tripped through the checker; on failure an error is logged but the
		// code is still written.
		if (!IsOurActivation(strToWriteChanged, eASType))
		{
			Debug.LogError("程序错误");
		}
		strData += strToWriteChanged;
		strData += "\r\n";

	}
	
	/// <summary>
	/// 把数字转变为字符串，返回的字符串是8个字母
	/// </summary>
	/// <param name="theNum"></param>
	/// <returns></returns>
	private string BigNumToString(ulong theNum)
	{
		// Extracts the low eight base-32 digits, least significant first, prepending each so the
		// result reads most significant first; bits above the eighth digit are not kept.
		ulong tmpNum = theNum;
		string strNum = string.Empty;
		for(int i=0; i<8; ++i)
		{
			string strTemp= NumToString(tmpNum % 32);
			tmpNum /= 32;
			strNum = strTemp + strNum;
		}
		return strNum;
	}
	private ulong StringToNum(char letter)
	{
		// Inverse of NumToString. An unknown character logs an error and returns 99999, which
		// callers treat as invalid.
		switch(letter)
		{
			case '1':return  0;
			case 'W':return  1;
			case 'B':return  2;
			case 'P':return  3;
			case 'H':return  4;
			case 'E':return  5;
			case '6':return  6;
			case '3':return  7;
			case 'F':return  8;
			case 'G':return  9;
			case 'D':return 10;
			case 'S':return 11;
			case '4':return 12;
			case '7':return 13;
			case '9':return 14;
			case 'C':return 15;
			case 'N':return 16;
			case 'X':return 17;
			case 'V':return 18;
			case 'R':return 19;
			case 'U':return 20;
			case 'Y':return 21;
			case 'A':return 22;
			case 'J':return 23;
			case 'K':return 24;
			case '8':return 25;
			case 'M':return 26;
			case '2':return 27;
			case '5':return 28;
			case 'T':return 29;
			case 'I':return 30;
			case 'Q':return 31;
			default:
				Debug.LogError("遭遇不认识的字母");
				return 99999;
		}
	}

	private string NumToString(ulong num)
	{	
		// Values outside 0–31 log an error and return an empty string.
		switch(num)
		{
		case 0:return "1";
		case 1:return "W";
		case 2:return "B";
		case 3:return "P";
		case 4:return "H";
		case 5:return "E";
		case 6:return "6";
		case 7:return "3";
		case 8:return "F";
		case 9:return "G";
		case 10:return "D";
		case 11:return "S";
		case 12:return "4";
		case 13:return "7";
		case 14:return "9";
		case 15:return "C";
		case 16:return "N";
		case 17:return "X";
		case 18:return "V";
		case 19:return "R";
		case 20:return "U";
		case 21:return "Y";
		case 22:return "A";
		case 23:return "J";
		case 24:return "K";
		case 25:return "8";
		case 26:return "M";
		case 27:return "2";
		case 28:return "5";
		case 29:return "T";
		case 30:return "I";
		case 31:return "Q";
		default:
			Debug.LogError("数据错误，没在0-31之间");
			return string.Empty;
		}
	}
	
	/// <summary>
	/// 这个函数里面，对字符所在的位置进行了调换
	/// </summary>
	/// <param name="strIn"></param>
	/// <param name="strOut"></param>
	private void ExchangeChatInString(string strIn, ref string strOut, bool bChangeForTXT)
	{
		// On a wrong length it logs and returns without assigning strOut, so the caller keeps its
		// initial value.
		if (strIn.Length != 8)
		{
			Debug.LogError("字符串长度不为8");
			return;
		}
		strOut = string.Empty;
		for (int i = 0; i < 8; ++i)
		{
			// Output character i is taken from input position ExchangeStation(i). The true and
			// false tables are inverse permutations, so reading a written code in the false
			// direction restores the encoded digit string.
			strOut += strIn[ExchangeStation(i, bChangeForTXT)];
		}
	}


	/// <summary>
	/// Both tables map 0–7 one-to-one, and each undoes the other (for example, true sends 6 to 0
	/// and false sends 0 to 6); an index outside 0–7 logs an error and returns -1.
	/// </summary>
	private int ExchangeStation(int iIndex, bool bChangeForTXT)
	{
		if (iIndex < 0 || iIndex > 7)
		{
			Debug.LogError("很意外的错误啊");
			return -1;
		}
		if (bChangeForTXT)
		{
			switch (iIndex)
			{
			case 0: return 4;
			case 1: return 2;
			case 2: return 5;
			case 3: return 7;
			case 4: return 3;
			case 5: return 1;
			case 6: return 0;
			case 7: return 6;
			default:
				Debug.LogError("很意外的错误啊");
				return -1;
			}
		}
		switch (iIndex)
		{
		case 4: return 0;
		case 2: return 1;
		case 5: return 2;
		case 7: return 3;
		case 3: return 4;
		case 1: return 5;
		case 0: return 6;
		case 6: return 7;
		default:
			Debug.LogError("很意外的错误啊");
			return -1;
		}
	}

}

/*
 * Static hashing helper. Md5Sum appends randomString to the input, encodes it as UTF-8 and returns
 * the MD5 digest as lowercase hex.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System;

public class Utilities {
	public static string moneyVerifyField = "2sQtVhi5L4";
	public static string carListStrVerifyField = "lX6Me0eLTV";
	public static string playerCarVerifyField = "Uhkqe1jhJi";
	
	public static int randomNumber = 822601;
	public static string randomString = "pRcbIZElHl";
	
	public static string Md5Sum(string strToEncrypt) {
		strToEncrypt = strToEncrypt + randomString + "";
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
        string hashString = "";
        for (var i = 0; i < hashBytes.Length; i++) {
            // Each of the 16 digest bytes becomes two hex digits, for example 0x0a becomes "0a".
            // The result is therefore always 32 characters, and the final PadLeft changes nothing.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        return hashString.PadLeft(32, '0');
	}
}

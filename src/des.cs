/*
 * Encrypts and decrypts strings with DES, keyed by the first eight characters of the key string,
 * with the fixed Keys array as IV and Base64 ciphertext. Start prints one encryption of "1000" and
 * two decryptions of it.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

public class des : MonoBehaviour {
	private string password = "KEY_PLACEHOLDER";
    /// <summary>
    /// Used as the IV in both directions, so a given plaintext and key always give the same
    /// ciphertext.
    /// </summary>
    private Byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
	
	// Use this for initialization
	void Start () {
		string ins = "1000";
		string outs = EncryptDES(ins, password);
		print (outs);
		
		// "444" has fewer than eight characters, so Substring throws and the input comes back
		// unchanged.
		string outs2 = DecryptDES(outs, "444");
		print ("outs2 " +outs2);
			
		string outs3 = DecryptDES(outs, password);
		print ("outs3 " + outs3 );
	}
	
	
	public string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            // The key must give exactly eight UTF-8 bytes; any failure drops to the catch, which
            // returns the input unencrypted.
            byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            using (DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider())
            using (MemoryStream mStream = new MemoryStream())
            using (CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
            {
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // Writes the final padded block; without it the last bytes would be missing from
                // mStream.
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());
            }
        }
        catch
        {
            return encryptString;
        }
    }

    public string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            // Bad Base64 throws here; a wrong key usually fails the padding check; either way the
            // input is returned.
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            using (DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider())
            using (MemoryStream mStream = new MemoryStream())
            using (CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
            {
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
        }
        catch
        {
            return decryptString;
        }
    }
	
}

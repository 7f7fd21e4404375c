/*
 * Hashes a string's ASCII bytes with MD5 into uppercase hex; Start hashes one input and shows that
 * only an identical input matches it.
 */
using UnityEngine;

using System;
using System.Security.Cryptography;
using System.Text;

public class md : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string b = "1230";
		string passWordMD5 = Md5Sum(b);
		print(passWordMD5);
		
		string input = "112";
		
		if (passWordMD5.Equals(Md5Sum(input))){
			print("112 ==");
		}
		else{
			print("112 !=");
		}
		
		string input1 = "1230";
		
		if (passWordMD5.Equals(Md5Sum(input1))){
			print("1230 ==");
		}
		else{
			print("1230 !=");
		}
	}
	public string Md5Sum(string input)
    {                
        MD5 md5 = System.Security.Cryptography.MD5.Create();

        // Non-ASCII characters become '?', so different such inputs can hash alike.
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);

        byte[] hash = md5.ComputeHash(inputBytes);
        
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < hash.Length; i++)
        {
            // "X2" gives two hex digits per byte, 32 characters in all.
            sb.Append(hash[i].ToString("X2"));
        }

        return sb.ToString(); 
    }
}

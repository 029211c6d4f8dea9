/*
 * Encrypt adds the key's characters to data's characters, repeating the key as needed, and Decrypt
 * subtracts them to restore the text.
 */
using UnityEngine;

public static class  RC4 {
	
	public static string Encrypt(string key, string data){
		int j =0;
		string encrypt = string.Empty;
		
		for(int i=0;i<data.Length;i++)
		{
			// The sum wraps modulo 65536 on the char cast, and an empty key throws here.
			char character = (char)(data[i]+key[j]);
			encrypt += character;         
			j++;
			if(j>= key.Length)
			{
				j=0;
			}
		}
		return encrypt;
	}
	
	public static string Decrypt(string key, string data){
		int j =0;
		string encrypt = string.Empty;
		
		for(int i=0;i<data.Length;i++)
		{
			char character = (char)(data[i]-key[j]);
			encrypt += character;         
			j++;
			if(j>= key.Length)
			{
				j=0;
			}
		}
		return encrypt;
	}
}

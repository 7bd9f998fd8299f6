/*
 * Turns text into Base64 ciphertext and back with Rijndael. Both methods get the same 16-byte key
 * by hashing the static key with MD5, and both use ECB with PKCS7 padding. Decrypt therefore only
 * recovers text that Encrypt produced while key held the same value, and changing key makes
 * earlier ciphertext unreadable.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class SecretString : MonoBehaviour
{
 public static string key = "YOUR_ENCRYPTION_KEY";

 public static string Encrypt(string toEncrypt)
 {
  MD5 md5 = new MD5CryptoServiceProvider();
  // MD5 always gives 16 bytes, so the cipher runs with a 128-bit key whatever the length of key.
  byte[] keyArray = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));

  byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

  RijndaelManaged rDel = new RijndaelManaged();
  rDel.Key = keyArray;
  rDel.Mode = CipherMode.ECB;
  rDel.Padding = PaddingMode.PKCS7;

  ICryptoTransform cTransform = rDel.CreateEncryptor();
  byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

  return Convert.ToBase64String(resultArray, 0, resultArray.Length);
 }

 public static string Decrypt(string toDecrypt)
 {
  MD5 md5 = new MD5CryptoServiceProvider();
  byte[] keyArray = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
  byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

  RijndaelManaged rDel = new RijndaelManaged();
  rDel.Key = keyArray;
  rDel.Mode = CipherMode.ECB;
  rDel.Padding = PaddingMode.PKCS7;
  ICryptoTransform cTransform = rDel.CreateDecryptor();
  byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

  return UTF8Encoding.UTF8.GetString(resultArray);
 }
}

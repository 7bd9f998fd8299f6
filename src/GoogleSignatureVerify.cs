/*
 * Checks Google-signed data against an RSA public key. The constructor decodes the Base64 key with
 * BouncyCastle and turns it into .NET RSAParameters. Verify then checks a Base64 SHA1 RSA
 * signature over the message's ASCII bytes and returns true only when it matches.
 */
using UnityEngine;


/// <summary>
///To verify Google signature verify
/// </summary>
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

public class GoogleSignatureVerify
{
    RSAParameters _rsaKeyInfo;

    /// <summary>
    /// init the _rsaKeyInfo use the public key
    /// </summary>
    /// <param name="GooglePublicKey">Google public key</param>   
    public GoogleSignatureVerify(string GooglePublicKey)
    {
        RsaKeyParameters paras = (RsaKeyParameters)PublicKeyFactory.CreateKey(Convert.FromBase64String(GooglePublicKey));
        byte[] exponent = paras.Exponent.ToByteArray();
        byte[] modulus = paras.Modulus.ToByteArray();
        int lenIndex = 0;
        // BigInteger.ToByteArray is big-endian and signed, so a modulus with its top bit set gains
        // a leading zero byte (a 2048-bit key gives 257 bytes); leading zero bytes are dropped
        // before import.
        for (int i = 0; i < modulus.Length; i++)
        {
            if (modulus[i] == 0)
            {
                lenIndex = lenIndex + 1;
                continue;
            }
            break;
        }
        byte[] newmodulus = new byte[modulus.Length - lenIndex];
        Array.Copy(modulus, lenIndex, newmodulus, 0, modulus.Length - lenIndex);
        _rsaKeyInfo = new RSAParameters { Exponent = exponent, Modulus = newmodulus };
    }

    public bool Verify(string Message, string Signature)
    {
        using (var rsa = new RSACryptoServiceProvider())
        {
            rsa.ImportParameters(_rsaKeyInfo);
            return rsa.VerifyData(Encoding.ASCII.GetBytes(Message), "SHA1", Convert.FromBase64String(Signature));
        }
    }
}

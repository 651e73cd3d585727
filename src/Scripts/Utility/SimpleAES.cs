using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;

/// <summary>
/// SimpleAES.
/// Description: AES/RC2 class with string to byte processing, Encrypt and Decrypt.
/// </summary>
public class SimpleAES
{
    /// <summary>
    /// This marks output from Encrypt when serverEnc is false. Decrypt uses it to decide whether to
    /// try RC2 or AES first.
    /// </summary>
    private const string NEW_ENCRYPTION_PREFIX = "CRIMSON";
    private const int USA_KEY_LENGTH = 5;

    /// <summary>
    /// True to symbol this class is going to be used to encrypt server saved data
    /// </summary>
    private bool serverEnc;
    // Encryptor object
    private ICryptoTransform encryptor;
    // Decryptor object
    private ICryptoTransform decryptor;
    // Holds UTF encoding
    private UTF8Encoding encoder;
    // Fast crypto service
    RijndaelManaged rm;
    RC2CryptoServiceProvider rc2crypto;
    /// <summary>
    /// Key used for the AES encryption
    /// </summary>
    private byte[] key;
    /// <summary>
    /// Second part of the key
    /// </summary>
    private byte[] vector;
    /// <summary>
    /// Like vector but only 8 bytes insted of 16, for USA compliance
    /// </summary>
    private byte[] vectorUsa;
    /// <summary>
    /// Like the key but only the first bytes, for the USA compliance
    /// </summary>
    private byte[] keyUsa;
    /// <summary>
    /// Construtor
    /// </summary>
    public SimpleAES()
    {
        // Needs PlayerDataCloudBridge.Instance to exist, with an AESKey of at least USA_KEY_LENGTH
        // (5) bytes; otherwise the copy below throws.
        key = PlayerDataCloudBridge.Instance.AESKey;
        keyUsa = new byte[USA_KEY_LENGTH];
        for (int i = 0; i < USA_KEY_LENGTH; i++)
            keyUsa[i] = PlayerDataCloudBridge.Instance.AESKey[i];

        vector = new byte[] { 0x4D, 0x12, 0x79, 0xB1, 0x17, 0xC9, 0xD1, 0x20, 0x63, 0xBF, 0x59, 0xA4, 0x9F, 0x00, 0xE1, 0x07 };
        // RC2 has an 8-byte block, so its IV is 8 bytes; the AES IV is 16.
        vectorUsa = new byte[] { 0x4D, 0x12, 0x79, 0xB1, 0x17, 0xC9, 0xD1, 0x20 };
        rm = new RijndaelManaged();
        rc2crypto = new RC2CryptoServiceProvider();
        rc2crypto.Mode = CipherMode.CBC;
        encoder = new UTF8Encoding();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="paddingMode">Padding mode used by both algorithms</param>
    /// <param name="serverEnc">True if the data is saved on the server</param>
    public SimpleAES(PaddingMode paddingMode, bool serverEnc): this()
    {
        // Data must be decrypted with the same padding mode it was encrypted with.
        rc2crypto.Padding = paddingMode;
        rm.Padding = paddingMode;
        this.serverEnc = serverEnc;
    }
    /// <summary>
    /// Encrypt the given string.
    /// </summary>
    /// <param name="unencrypted">The string to encrypt</param>
    /// <returns>A base64 encrypted string</returns>
    public string Encrypt(string unencrypted)
    {
        // Encryption always uses RC2; AES only appears as a decryption fallback. If
        // Encrypt(byte[]) returns null, Convert.ToBase64String throws.
        string bs64 = Convert.ToBase64String(Encrypt(encoder.GetBytes(unencrypted)));
        if (!serverEnc)
            bs64 = NEW_ENCRYPTION_PREFIX + bs64;
        return bs64;
    }

    /// <summary>
    /// Decrypts a base64 string using AES
    /// </summary>
    /// <param name="encrypted"></param>
    public string Decrypt(string encrypted)
    {
        string retValue = null;
        // Prefixed text tries RC2 first, then AES. Unprefixed text (server data) tries AES first,
        // then RC2.
        if (encrypted.StartsWith(NEW_ENCRYPTION_PREFIX))
        {
            encrypted = encrypted.Remove(0, NEW_ENCRYPTION_PREFIX.Length);
            try
            {
                retValue = encoder.GetString(DecryptRC2(Convert.FromBase64String(encrypted)));
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogWarning("Decryption error in RC2 "+ex.Message+" trying AES");
                try
                {
                    retValue = encoder.GetString(DecryptAES(Convert.FromBase64String(encrypted)));
                }
                catch (Exception ex2)
                {
                    // Null means both ciphers failed; callers must handle a null result.
                    retValue = null;
                    UnityEngine.Debug.LogWarning("Decryption error in AES after RC2 " + ex2.Message);
                }
            }
        }
        else
        {
            try
            {
                retValue = encoder.GetString(DecryptAES(Convert.FromBase64String(encrypted)));
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogWarning("Decryption Error in AES " + ex.Message + " trying RC2");
                try
                {
                    retValue = encoder.GetString(DecryptRC2(Convert.FromBase64String(encrypted)));
                }
                catch (Exception ex2)
                {
                    retValue = null;
                    UnityEngine.Debug.LogWarning("Decryption Error in RC2 afetr AES " + ex2.Message);
                }
            }
        }

        return retValue;
    }

    /// <summary>
    /// Encrypt the given bytes with USA compliance
    /// </summary>
    /// <param name="buffer">Bytes to encrypt.</param>
    public byte[] Encrypt(byte[] buffer)
    {
        // A new transform is created per call. Calls on one instance share the encryptor and
        // decryptor fields, so one instance should not be used from several threads at once.
        encryptor = rc2crypto.CreateEncryptor(keyUsa, vectorUsa);

        byte[] ret = null;
        try
        {
            ret = Transform(buffer, encryptor);
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogWarning("Encryptor Fatal Error !!!! : "+ex.Message);
        }

        return ret;
    }
    
    /// <summary>
    /// Decrypt the given bytes with USA compliance
    /// </summary>
    /// <param name="buffer"></param>
    private byte[] DecryptRC2(byte[] buffer)
    {
        //RC2 Try
        byte[] ret = null;
        decryptor = rc2crypto.CreateDecryptor(keyUsa, vectorUsa);
        ret = Transform(buffer, decryptor);
        return ret;
    }

    /// <summary>
    /// Decrypt the given bytes with AES
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    private byte[] DecryptAES(byte[] buffer)
    {
        //AES Try
        //Key and vector are different in AES than in RC2, so they need to be separate 
        decryptor = rm.CreateDecryptor(key, vector);
        return Transform(buffer, decryptor);                     
    }

    /// <summary>
    /// Runs buffer through a transform
    /// </summary>
    /// <param name="buffer">Bytes to transform.</param>
    /// <param name="transform">Crypto transform.</param>
    protected byte[] Transform(byte[] buffer, ICryptoTransform transform)
    {
        MemoryStream stream = new MemoryStream();
        using (CryptoStream cs = new CryptoStream(stream, transform, CryptoStreamMode.Write))
        {
            cs.Write(buffer, 0, buffer.Length);
            // FlushFinalBlock writes the final padded block. MemoryStream.ToArray still works
            // after the CryptoStream has closed the stream.
            cs.FlushFinalBlock();
        }
        return stream.ToArray();
    }
    
}

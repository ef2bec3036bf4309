/*
 * Persists PlayerProfile, SettingsProfile and session data as BinaryFormatter files under the
 * persistent data path, one fixed file per ProfileType. Awake writes default player and settings
 * files when no player file exists or ResetSaveProfilesOnStart is set. Load returns default(T) for
 * a missing file and runs a validation hook for player profiles. Separate helpers encrypt and
 * decrypt strings with a passphrase-derived 256-bit key in CBC mode and return Base64.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveController : ShellGameObject
{
    public bool ResetSaveProfilesOnStart;

    // Initialization vector for the cipher; must be 16 bytes long.
    private const string initVector = "IV_PLACEHOLDER16";
    // This constant is used to determine the keysize of the encryption algorithm.
    private const int keysize = 256;

    public string Passphrase = "PASSPHRASE_PLACEHOLDER";

    void Awake()
    {
        // A reset rewrites only the player and settings files; a session file is left as it is.
        if(!IsProfileExists(ProfileType.PlayerProfile) || ResetSaveProfilesOnStart)
        {
            Debug.LogWarning("Creating profiles at Awake.");
            CreateDefaultSaveProfile();
        }
    }

    public void Save<T>(T obj, ProfileType fileDestID)
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites an existing file, so each save replaces the previous one in full.
        FileStream file = File.Create(GetPath(fileDestID));
        bf.Serialize(file, obj);
        file.Close();
    }

    public PlayerProfile PreparePlayerProfile(PlayerProfile pf)
    {
        return pf;
    }

    protected bool IsPlayerProfileValid(PlayerProfile pf)
    {
        return true;
    }

    public bool IsProfileExists(ProfileType fileID)
    {
        return File.Exists(GetPath(fileID));
    }

    public T Load<T>(ProfileType fileDestID)
    {
        string path = GetPath(fileDestID);

        if (!File.Exists(path))
        {
            // file not exists
            return default(T);
        }
        else
        {
            BinaryFormatter bf = new BinaryFormatter();
            T data;
            using (FileStream file = File.Open(path, FileMode.Open))
                data = (T)bf.Deserialize(file);

            // Only the player profile file goes through IsPlayerProfileValid; a false result logs
            // an error and yields default(T).
            if (fileDestID == ProfileType.PlayerProfile)
                if (!IsPlayerProfileValid(data as PlayerProfile))
                {
                    Debug.LogError("Save file corrupted!");
                    return default(T);
                }

            return data;
        }
    }

    /// <summary>
    /// Each path joins persistentDataPath and a fixed per-type file name with a forward slash.
    /// </summary>
    public string GetPath(ProfileType f)
    {
        string ret = Application.persistentDataPath + "/";

        switch (f)
        {
            case ProfileType.Session:
            return ret + "session.dream";
            case ProfileType.Settings:
            return ret + "settings.dream";
            case ProfileType.PlayerProfile:
            return ret + "gameplay.dream";
        }

        return string.Empty;
    }

    public void DeleteSaveFile(ProfileType f)
    {
        if(IsProfileExists(f))
            File.Delete(GetPath(f));
    }
    
    public void RemoveAllProfiles()
    {
        DeleteSaveFile(ProfileType.PlayerProfile);
        DeleteSaveFile(ProfileType.Session);
        DeleteSaveFile(ProfileType.Settings);
    }

    public void CreateDefaultSaveProfile()
    {
        PlayerProfile pp = new PlayerProfile();
        Save<PlayerProfile>(pp, ProfileType.PlayerProfile);

        SettingsProfile sp = new SettingsProfile();
        Save<SettingsProfile>(sp, ProfileType.Settings);
    }

    public string EncryptString(string plainText, string passPhrase)
    {

        var initVectorBytes = Encoding.UTF8.GetBytes(initVector);
        var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
        // No salt is given, so the same passphrase always derives the same 32-byte key (keysize /
        // 8).
        var password = new PasswordDeriveBytes(passPhrase, null);
        var keyBytes = password.GetBytes(keysize / 8);

        // RijndaelManaged defaults to a 128-bit block and PKCS7 padding, so a 5-byte input becomes
        // one 16-byte block and 24 Base64 characters.
        var symmetricKey = new RijndaelManaged
            {
                Mode = CipherMode.CBC
            };

        var encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);

        var memoryStream = new MemoryStream();
        var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);

        cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
        // FlushFinalBlock writes the padded last block; reading memoryStream before this call
        // would miss that block.
        cryptoStream.FlushFinalBlock();

        var cipherTextBytes = memoryStream.ToArray();

        memoryStream.Close();
        cryptoStream.Close();

        return Convert.ToBase64String(cipherTextBytes);
    }

    /// <summary>
    /// Needs the same passphrase and initVector as EncryptString; the key is derived the same way.
    /// </summary>
    public string DecryptString(string cipherText, string passPhrase)
    {

        var initVectorBytes = Encoding.UTF8.GetBytes(initVector);

        var cipherTextBytes = Convert.FromBase64String(cipherText);
        var password = new PasswordDeriveBytes(passPhrase, null);
        var keyBytes = password.GetBytes(keysize / 8);

        var symmetricKey = new RijndaelManaged
            {
                Mode = CipherMode.CBC
            };

        var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

        var memoryStream = new MemoryStream(cipherTextBytes);
        var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

        // Padded plaintext is never longer than the ciphertext, so this buffer fits, and only
        // decryptedByteCount bytes are turned back into text.
        var plainTextBytes = new byte[cipherTextBytes.Length];

        var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

        memoryStream.Close();
        cryptoStream.Close();

        return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
    }
}

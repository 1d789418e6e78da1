/*
 * Keeps text, whole-number and decimal values in three in-memory dictionaries. They are loaded
 * once from an encrypted file when the single shared instance is created. The whole file is
 * rewritten after every change. Every public static method goes through GetInstance, so whichever
 * call comes first triggers the load. The Get methods also move a key still in Unity's PlayerPrefs
 * into the matching dictionary and delete it there, so later reads come only from the encrypted
 * store.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;

/// <summary>
/// Wraps PlayerPrefs with an Encrypted file system to prevent savegame tampering
/// </summary>
public class SecurePlayerPrefs {

    private static SecurePlayerPrefs instance;
    /// <summary>
    /// Values are split by type, and one key may exist in more than one of these dictionaries;
    /// HasKey and DeleteKey treat all three together.
    /// </summary>
    private Dictionary<string, string> stringValues;
    private Dictionary<string, int> intValues;
    private Dictionary<string, float> floatValues;
    private EncryptedFileWriter fileWriter;

    /// <summary>
    /// Protected so instances come only through GetInstance; the dictionaries must exist before
    /// LoadData fills them.
    /// </summary>
    protected SecurePlayerPrefs()
    {
        stringValues = new Dictionary<string, string>();
        intValues = new Dictionary<string, int>();
        floatValues = new Dictionary<string, float>();
        fileWriter = new EncryptedFileWriter();
        
        LoadData();
    }

    /// <summary>
    /// Creates the one instance on first use, which also reads the file.
    /// </summary>
    public static SecurePlayerPrefs GetInstance() {
        if(instance == null)
        {
            instance = new SecurePlayerPrefs();
        }

        return instance;
    }

    public static void Save() {
        GetInstance().SaveData();
    }

    /// <summary>
    /// True if the key is in any typed dictionary, or is still only in PlayerPrefs and waiting to
    /// be moved.
    /// </summary>
    public static bool HasKey(String _key) {
        return GetInstance().stringValues.ContainsKey(_key) ||
            GetInstance().floatValues.ContainsKey(_key) ||
            GetInstance().intValues.ContainsKey(_key) ||
            PlayerPrefs.HasKey(_key);
    }
    
    /// <summary>
    /// Every setter rewrites the whole file, so a run of consecutive sets does a full save for each
    /// one.
    /// </summary>
    public static void SetString(String _key, String _value) {
        if (GetInstance().stringValues.ContainsKey(_key))
            GetInstance().stringValues[_key] = _value;
        else
            GetInstance().stringValues.Add(_key, _value);
        
        Save();
    }

    public static String GetString(String _key) {
        String returnValue = string.Empty;
        if (GetInstance().stringValues.ContainsKey(_key)) {
            GetInstance().stringValues.TryGetValue(_key, out returnValue);
        }

        // A value still in PlayerPrefs wins over the encrypted one. It is deleted from PlayerPrefs
        // and that deletion is saved, then it is stored and written to the encrypted file, so the
        // next call skips this branch. A key found nowhere returns the empty string.
        if(PlayerPrefs.HasKey(_key)) {
            returnValue = PlayerPrefs.GetString(_key);
            PlayerPrefs.DeleteKey(_key);
            PlayerPrefs.Save();
            SetString(_key, returnValue);
            Save();
        }
        return returnValue;
    }

    public static void SetFloat(String _key, float _value) {
        if (GetInstance().floatValues.ContainsKey(_key))
            GetInstance().floatValues[_key] = _value;
        else
            GetInstance().floatValues.Add(_key, _value);

        Save();
    }
    
    public static float GetFloat(String _key) {
        float returnValue = 0f;
        if (GetInstance().floatValues.ContainsKey(_key)) {
            GetInstance().floatValues.TryGetValue(_key, out returnValue);
        }

        if(PlayerPrefs.HasKey(_key)) {
            returnValue = PlayerPrefs.GetFloat(_key);
            PlayerPrefs.DeleteKey(_key);
            PlayerPrefs.Save();
            SetFloat(_key, returnValue);
            Save();
        }
        return returnValue;
    }

    public static void SetInt(String _key, int _value) {
        if (GetInstance().intValues.ContainsKey(_key))
            GetInstance().intValues[_key] = _value;
        else
            GetInstance().intValues.Add(_key, _value);

        Save();
    }
    
    public static int GetInt(String _key) {
        int returnValue = 0;
        if (GetInstance().intValues.ContainsKey(_key)) {
            GetInstance().intValues.TryGetValue(_key, out returnValue);
        }

        if(PlayerPrefs.HasKey(_key)) {
            returnValue = PlayerPrefs.GetInt(_key);
            PlayerPrefs.DeleteKey(_key);
            PlayerPrefs.Save();
            SetInt(_key, returnValue);
            Save();
        }
        return returnValue;
    }

    /// <summary>
    /// Removes the key from every typed dictionary it appears in, then rewrites the file.
    /// </summary>
    public static void DeleteKey(String _key) {
        if (GetInstance().stringValues.ContainsKey(_key))
            GetInstance().stringValues.Remove(_key);
        if (GetInstance().floatValues.ContainsKey(_key))
            GetInstance().floatValues.Remove(_key);
        if (GetInstance().intValues.ContainsKey(_key))
            GetInstance().intValues.Remove(_key);
        
        Save();
    }

    /// <summary>
    /// Empties only the encrypted store; keys still in PlayerPrefs remain and a later Get will move
    /// them.
    /// </summary>
    public static void DeleteAll() {
        ClearAllValues();
        GetInstance().SaveData();
    }

    public static void ClearAllValues() {
        GetInstance().stringValues.Clear();
        GetInstance().floatValues.Clear();
        GetInstance().intValues.Clear();
        Save();
    }

    /// <summary>
    /// Writes each entry as tag, key and value, each followed by '|'; an int "lvl" of 3 adds
    /// "i|lvl|3|". Strings come first, then floats, then ints. A text entry whose key or value holds
    /// a '|' is written escaped under the tag "u".
    /// </summary>
    private void SaveData() {

        String toSave = string.Empty;
        
        foreach(KeyValuePair<string, string> pair in stringValues)      
        {
            if ((pair.Key + pair.Value).Contains("|"))
                toSave += "u" + '|' + Uri.EscapeDataString(pair.Key) + '|' + Uri.EscapeDataString(pair.Value) + '|';
            else
                toSave += "s" + '|' + pair.Key + '|' + pair.Value + '|';
        }
        
        foreach(KeyValuePair<string, float> pair in floatValues)        
        {
            toSave += "f" + '|' + pair.Key + '|' + pair.Value + '|';
        }
        
        foreach(KeyValuePair<string, int> pair in intValues)        
        {
            toSave += "i" + '|' + pair.Key + '|' + pair.Value + '|';
        }

        fileWriter.SaveFile(toSave);

    }

    private void LoadData() {
        String rawData = fileWriter.LoadFile();
        ParseLoadedData(rawData);

    }

    private void ParseLoadedData(String _data) {
        // An empty file leaves all three dictionaries empty.
        if (_data.Length > 0) {

            String[] parsedString = _data.Split('|');
            
            // The trailing '|' yields a final empty part, so n entries split into 3n+1 parts, and
            // stopping before Length - 3 visits 0, 3, ..., 3n-3. For "s|name|Bob|" there are four
            // parts and only i = 0 runs.
            for (int i = 0; i < (parsedString.Length - 3); i+=3) {

                // Unknown tags are skipped; Add throws if a key repeats within one type.
                if (parsedString[i] == "s") 
                {
                    stringValues.Add(parsedString[i + 1], parsedString[i + 2]);
                    
                }
                else if (parsedString[i] == "u") 
                {
                    stringValues.Add(Uri.UnescapeDataString(parsedString[i + 1]), Uri.UnescapeDataString(parsedString[i + 2]));
                    
                }
                else if (parsedString[i] == "f") 
                {                    
                    floatValues.Add(parsedString[i + 1], float.Parse(parsedString[i + 2]));
                    
                }
                else if (parsedString[i] == "i") 
                {                    
                    intValues.Add(parsedString[i + 1], Int32.Parse(parsedString[i + 2]));
                    
                }
            }
        }
    }
}

/*
 * Writes one string of save data to a file in the app's persistent data folder, encrypted with
 * Triple DES, and reads it back, keeping a second encrypted copy as a backup. The constructor
 * fixes the path and derives the key and IV from the device name and model, so a file decrypts
 * only where both are unchanged. SaveFile rewrites the main file and then copies it over the
 * backup. LoadFile falls back to LoadBackup when decrypting the main file throws.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class EncryptedFileWriter
{
	private string filepath;
	private TripleDES algorithm;
	private TripleDESCryptoServiceProvider serviceProvider;
	
	public EncryptedFileWriter() {
		filepath = Application.persistentDataPath + "/playerdata.save";
		string input = SystemInfo.deviceName + SystemInfo.deviceModel;
		algorithm = TripleDES.Create ();
		algorithm.Key = MakeKey(input);
		algorithm.IV = MakeIV(input);
		serviceProvider = new TripleDESCryptoServiceProvider ();
	}
	
	/// <summary>
	/// Static fields are set before any instance constructor runs, so MakeKey and MakeIV called
	/// from the constructor already see these lengths.
	/// </summary>
	private static readonly int KeyLength = 24; // 24 bytes (192 bits)
	private static readonly int IVLength = 8; // 8 bytes (64 bits)
	private byte[] MakeKey(string _input) {
		// Padding with '0' and then cutting gives exactly 24 characters for any input length:
		// "PhoneM1" (7 characters) gets 17 zeros appended, while a 30-character input keeps only
		// its first 24.
		string workingInput = ( _input.PadRight (KeyLength, '0') ).Substring (0, KeyLength);
		return Encoding.ASCII.GetBytes (workingInput);
	}
	
	private byte[] MakeIV(string _input) {
		// The same rule with 8 characters, so "PhoneM1" becomes "PhoneM10".
		string workingInput = ( _input.PadRight (IVLength, '0') ).Substring (0, IVLength);
		return Encoding.ASCII.GetBytes (workingInput);
	}
	
	public void SaveFile(string _data) {
		bool wasSuccessful = false;
		string errorMsg = string.Empty;

		// FileMode.Create truncates any existing save; an exception from opening the file is not
		// caught here and reaches the caller.
		FileStream fs = new FileStream( filepath, FileMode.Create, FileAccess.Write );
		if( fs != null ) {
			CryptoStream cs = new CryptoStream(fs, serviceProvider.CreateEncryptor(algorithm.Key, algorithm.IV), CryptoStreamMode.Write);
			if ( cs != null ) {
				StreamWriter sw = new StreamWriter(cs);
				if ( sw != null ) {
					sw.Write(_data);
					// Closing the writer flushes it, makes the CryptoStream write its padded final
					// block and closes the file, so the copy below sees complete ciphertext;
					// overwrite true replaces the previous backup each time.
					sw.Close();
					File.Copy(filepath, filepath + "backup", true); //make a backup
					wasSuccessful = true;
				}
				else {
					errorMsg = "Unable to create StreamWriter";
				}
				sw.Close ();
			}
			else {
				errorMsg = "Unable to create CryptoStream";
			}
			fs.Close();
		}
		else {
			errorMsg = "Unable to create FileStream";
		}
		
		if ( !wasSuccessful ) {
			Debug.LogError ("Error saving Encrypted File: " + errorMsg);
		}
	}

	public string LoadFile() {
		string returnData = string.Empty;
		
		bool wasSuccessful = false;
		string errorMsg = string.Empty;
		
		// A missing main file yields an empty string with no log entry and no attempt at the
		// backup.
		if ( File.Exists( filepath ) ) {
			FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
			if ( fs != null ) {
				CryptoStream cs = new CryptoStream(fs, serviceProvider.CreateDecryptor(algorithm.Key, algorithm.IV), CryptoStreamMode.Read);
				if ( cs != null ) {
					StreamReader sr = new StreamReader(cs);
					if ( sr != null ) {
						try {
							returnData = sr.ReadToEnd();
						} catch (System.Exception ex) {
							// Any exception from reading, such as a decryption error on truncated
							// or differently keyed data, closes the streams and returns the
							// backup's content instead.
							Debug.Log ("Error loading save file: resorting to backup. " + ex.Message);
							sr.Close();
							cs.Close();
							fs.Close();
							return LoadBackup();
						}
						sr.Close();
						wasSuccessful = true;
					}
					else {
						errorMsg = "Unable to create StreamReader";
					}
					cs.Close ();
				}
				else {
					errorMsg = "Unable to create CrytoStream";
				}
				fs.Close ();
			}
			else {
				errorMsg = "Unable to open file";
			}
			
			if ( !wasSuccessful ) {
				Debug.LogError ("Error reading Encrypted File: " + errorMsg);
			}
		}
		
		return returnData;
	}
	
	public string LoadBackup() {
		string returnData = string.Empty;
		
		bool wasSuccessful = false;
		string errorMsg = string.Empty;
		
		// Same steps as LoadFile on the backup path, except that a read exception returns an empty
		// string rather than falling back further.
		if ( File.Exists( filepath + "backup" ) ) {
			FileStream fs = new FileStream(filepath + "backup", FileMode.Open, FileAccess.Read);
			if ( fs != null ) {
				CryptoStream cs = new CryptoStream(fs, serviceProvider.CreateDecryptor(algorithm.Key, algorithm.IV), CryptoStreamMode.Read);
				if ( cs != null ) {
					StreamReader sr = new StreamReader(cs);
					if ( sr != null ) {
						try {
							returnData = sr.ReadToEnd();
						} catch (System.Exception ex) {
							Debug.Log ("Error loading backup file: resetting data. " + ex.Message);
							sr.Close();
							cs.Close();
							fs.Close();
							return string.Empty;
						}
						sr.Close();
						wasSuccessful = true;
					}
					else {
						errorMsg = "Unable to create StreamReader";
					}
					cs.Close ();
				}
				else {
					errorMsg = "Unable to create CrytoStream";
				}
				fs.Close ();
			}
			else {
				errorMsg = "Unable to open file";
			}
			
			if ( !wasSuccessful ) {
				Debug.LogError ("Error reading Encrypted File: " + errorMsg);
			}
		}
		
		return returnData;
	}
}

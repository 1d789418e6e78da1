/*
 * Checks the encrypted save. Values of each type survive ForgetSingletons, and the plain text
 * never shows in the save file. A damaged save falls back to its backup; with both damaged, reads
 * give 0 and the next write still persists. A key found only in Unity's PlayerPrefs moves into the
 * store on first read.
 */
using System.IO;
using UnityEngine;
using Xunit;

// J22: the encrypted save
public class SaveTests : EngineTest
{
	[Fact]
	public void ValuesOfEveryKindSurviveARestart()
	{
		SecurePlayerPrefs.SetString("currentPlane", "Camel");
		// The string holds spaces, a minus sign and a pipe, so those characters must round-trip.
		SecurePlayerPrefs.SetString("stored_sprout_commands", "record_stat -1 exception_name Error a|b 0 T");
		SecurePlayerPrefs.SetInt("Coins", 450);
		SecurePlayerPrefs.SetFloat("controlsXSensitivity", 0.75f);
		ForgetSingletons();
		Assert.Equal("Camel", SecurePlayerPrefs.GetString("currentPlane"));
		Assert.Equal("record_stat -1 exception_name Error a|b 0 T", SecurePlayerPrefs.GetString("stored_sprout_commands"));
		Assert.Equal(450, SecurePlayerPrefs.GetInt("Coins"));
		Assert.Equal(0.75f, SecurePlayerPrefs.GetFloat("controlsXSensitivity"));
		// The raw save file must not contain the stored text as plain characters.
		Assert.DoesNotContain("Camel", File.ReadAllText(Path.Combine(DataPath, "playerdata.save")));
	}

	[Fact]
	public void TheBackupIsReadWhenTheSaveIsDamaged()
	{
		SecurePlayerPrefs.SetInt("Coins", 77);
		// The main save is overwritten with nine bytes, leaving only the backup to supply the 77.
		File.WriteAllBytes(Path.Combine(DataPath, "playerdata.save"), new byte[] { 1, 2, 3, 4, 5, 6, 7, 9, 11 });
		ForgetSingletons();
		Assert.Equal(77, SecurePlayerPrefs.GetInt("Coins"));
		// both damaged: the data starts empty and the next save still writes
		File.WriteAllBytes(Path.Combine(DataPath, "playerdata.savebackup"), new byte[] { 1, 2, 3, 4, 5, 6, 7, 9, 11 });
		File.WriteAllBytes(Path.Combine(DataPath, "playerdata.save"), new byte[] { 1, 2, 3, 4, 5, 6, 7, 9, 11 });
		ForgetSingletons();
		Assert.Equal(0, SecurePlayerPrefs.GetInt("Coins"));
		// A write made after both files failed must still be read back after the next reload.
		SecurePlayerPrefs.SetInt("Coins", 5);
		ForgetSingletons();
		Assert.Equal(5, SecurePlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void AKeyLeftInPlayerPrefsMovesIntoTheStore()
	{
		// The key is written straight into Unity's PlayerPrefs, not through the secure store.
		PlayerPrefs.SetInt("MissionComplete3", 1);
		Assert.True(SecurePlayerPrefs.HasKey("MissionComplete3"));
		Assert.Equal(1, SecurePlayerPrefs.GetInt("MissionComplete3"));
		// The first read moves the key: PlayerPrefs loses it, and the secure store still has it
		// after ForgetSingletons.
		Assert.False(PlayerPrefs.HasKey("MissionComplete3"));
		ForgetSingletons();
		Assert.Equal(1, SecurePlayerPrefs.GetInt("MissionComplete3"));
	}
}

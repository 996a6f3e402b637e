/*
 * Checks that values written through SavePlayerData and GRSavableInt are kept only under hashed
 * keys, not as plain numbers, and read back unchanged after PlayerPrefs is saved to file, cleared
 * and reloaded.
 */
using System.IO;
using moon.telvalio;
using UnityEngine;
using Xunit;

public class SaveTests : HostTest
{
    [Fact]
    public void D1_ProgressIsKeptMaskedAndReadBackFromThePrefsFile()
    {
        Assert.Equal(0, SavePlayerData.GetInt("t1total"));
        Assert.Null(GRSavableInt.Get("score0"));
        Assert.Equal(1, StoreController.AirStrikeCount());

        SavePlayerData.SetInt("t1total", 1234);
        new GRSavableInt { Value = 77 }.Save("score0");
        // Neither plain key may exist in PlayerPrefs.
        Assert.False(PlayerPrefs.HasKey("t1total"));
        Assert.False(PlayerPrefs.HasKey("air"));
        Assert.NotEqual(1234, PlayerPrefs.GetInt(GRHash.GetHash("t1total")));

        string file = Path.GetTempFileName();
        PlayerPrefs.SaveFile(file);
        // Clearing before loading means the later reads can only pass on data restored from the
        // file.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.LoadFile(file);
        Assert.Equal(1234, SavePlayerData.GetInt("t1total"));
        Assert.Equal(77, GRSavableInt.Get("score0").Value);
        Assert.Equal(1, StoreController.AirStrikeCount());
    }
}

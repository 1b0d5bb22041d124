using System;
using UnityEngine;
using Xunit;

/// <summary>The rules under the jobs: the shipped tables, the text table, and the shop's purchases.</summary>
public class RulesTests
{
    [Fact]
    public void TablesGiveThirtyLevelsWithTheirWavesAndTheSurvivalWaves()
    {
        using (new Session(false))
        {
            ContentData.Initialize();
            for (int i = 0; i < 30; i++)
            {
                LevelData level = ContentData.GetLevelData(i);
                Assert.Equal(i + 1, level.GetLevelID());
                Assert.InRange(level.GetWaveCount(), 1, 3);
                for (int w = 0; w < level.GetWaveCount(); w++)
                    AssertPlayable(level.GetWave(w));
            }
            Assert.Null(ContentData.GetLevelData(30));
            Assert.Equal(1, ContentData.GetLevelData(0).GetWaveCount());
            Assert.Equal(3, ContentData.GetLevelData(29).GetWaveCount());
            Assert.Equal(6, ContentData.GetSurvivalWavesCount());
            for (int i = 0; i < 6; i++)
                AssertPlayable(ContentData.GetSurvivalWave(i));
            Assert.Null(ContentData.GetSurvivalWave(6));
        }
    }

    static void AssertPlayable(WaveData wave)
    {
        Assert.True(wave.GetMaxEnemyInScene() > 0 && wave.GetSpawnPeriod() > 0);
        Assert.InRange(wave.GetEnemiesCount(), 1, 3);
        for (int e = 0; e < wave.GetEnemiesCount(); e++)
        {
            EnemyData enemy = wave.GetEnemy(e);
            Assert.InRange(enemy.GetEnemyID(), 1, 3);
            Assert.True(enemy.GetEnemyCount() > 0 && enemy.GetSpawnProbability() > 0 && enemy.GetHP() > 0);
            for (int s = 0; s < enemy.GetSpawnCount(); s++)
                Assert.InRange(enemy.GetSpawnID(s), 0, 3);
        }
    }

    [Fact]
    public void TextsComeFromTheTableOrAreTheKey()
    {
        using (new Session(false))
        {
            LanguageData.Initialize();
            Assert.NotEqual("Weapon2", LanguageData.GetText("Weapon2"));
            Assert.Equal("No such key", LanguageData.GetText("No such key"));
        }
    }

    [Fact]
    public void UnpaidPurchaseUnlocksNothingAndPaidOneUnlocksTheItemAndNoAds()
    {
        using (Session s = new Session())
        {
            ShopManager.instace.Buy(ShopManager.PurchaseType.gun);
            Assert.Equal(0, PlayerPrefs.GetInt(Global.PlayerPrefsName.gun, 0));
            Assert.Equal(0, PlayerPrefs.GetInt(Global.PlayerPrefsName.noAds, 0));

            Unibiller.paidByTest = true;
            ShopManager.instace.Buy(ShopManager.PurchaseType.grenade);
            Assert.Equal(1, PlayerPrefs.GetInt(Global.PlayerPrefsName.grenade, 0));
            Assert.Equal(0, PlayerPrefs.GetInt(Global.PlayerPrefsName.gun, 0));
            Assert.Equal(1, PlayerPrefs.GetInt(Global.PlayerPrefsName.noAds, 0));
        }
    }

    [Fact]
    public void VideoRewardStoresItsTimeAndBadTimeTextIsAYearAgo()
    {
        using (Session s = new Session())
        {
            s.Do("wait 10");
            Assert.True(AdManager.instance.IsVideoReady());
            ShopManager.instace.Buy(ShopManager.PurchaseType.hpVideo);
            string time = PlayerPrefs.GetString(Global.PlayerPrefsName.healthTime, string.Empty);
            Assert.True(ShopManager.instace.GetDeltaTime(time) < TimeSpan.FromMinutes(1));
            Assert.Equal(TimeSpan.FromDays(365), ShopManager.instace.GetDeltaTime("not a time"));
        }
    }
}

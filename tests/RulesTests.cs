/*
 * Checks the rules beneath the game's jobs, each inside a fresh Session. The content tables must
 * give levels 1 to 30 with one to three playable waves each, plus six survival waves. The language
 * table must translate known keys and echo unknown ones. The shop must treat an unreadable unlock
 * time as a year old. Session(false) resets statics without starting the game, so each table is
 * initialized by hand before it is read.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules under the jobs: the shipped tables, the text table, and the shop's unlock time.</summary>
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
            // Index 30 is one past the last level, so the lookup must give null rather than a
            // level.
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
            // Spawn IDs may be 0, unlike enemy IDs, which start at 1.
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
            // A known key must map to different text, which shows the table loaded.
            Assert.NotEqual("Weapon2", LanguageData.GetText("Weapon2"));
            Assert.Equal("No such key", LanguageData.GetText("No such key"));
        }
    }

    [Fact]
    public void UnreadableUnlockTimeCountsAsAYearAgo()
    {
        using (new Session())
        {
            Assert.Equal(TimeSpan.FromDays(365), ShopManager.instace.GetDeltaTime("not a time"));
            Assert.True(ShopManager.instace.GetDeltaTime(DateTime.Now.ToString()) < Global.lockTime);
        }
    }
}

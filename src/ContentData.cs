/*
 * Builds level data and survival waves once from two tab-separated text resources, then serves
 * them by index; Initialize must run before the getters, since survivalWaves stays null until
 * then.
 */
using System.Collections;
using UnityEngine;

public static class ContentData
{
    static ArrayList levels = new ArrayList();
    static bool init = false;
    static WaveData[] survivalWaves;
    /// <summary>
    /// Rows before index 3 in both files are skipped as headers.
    /// </summary>
    const int startLine = 3;

    public static void Initialize()
    {
        if (!init)
        {
            TextAsset data = Resources.Load("LevelData/levels") as TextAsset;
            string[] lineData = (data.text).Split('\n');

            for (int i = startLine; i < lineData.Length; i++)
            {
                string[] sp = lineData[i].Split('\t');
                int lv = 0;
                int.TryParse(sp[0], out lv);

                // A row starts a new LevelData only when its first-column id exceeds the last
                // level's id, so ids 1,1,2 give two levels holding two and one rows; an unparsable
                // id reads as 0 and joins the current level.
                if (i == startLine || lv > ((LevelData)levels[levels.Count - 1]).GetLevelID())
                {
                    LevelData ld = new LevelData(lv);
                    levels.Add(ld);
                }
                ((LevelData)levels[levels.Count - 1]).AdWave(lineData[i]);
            }

            data = Resources.Load("LevelData/survival") as TextAsset;
            lineData = data.text.Split('\n');
            // Sized Length - 3 to match the rows the loop visits from startLine.
            survivalWaves = new WaveData[lineData.Length - 3];
            int count = 0;
            for (int i = startLine; i < lineData.Length; i++)
            {
                WaveData wd = new WaveData();
                wd.Initialize(lineData[i]);
                survivalWaves[count++] = wd;
            }
            init = true;
        }
    }

    public static LevelData GetLevelData(int levelIndex)
    {
        // Out-of-range indices give null rather than throwing.
        if (levelIndex < 0 || levelIndex >= levels.Count)
            return null;

        return ((LevelData)levels[levelIndex]);
    }

    public static int GetSurvivalWavesCount()
    {
        return survivalWaves.Length;
    }

    public static WaveData GetSurvivalWave(int index)
    {
        if (index < 0 || index >= survivalWaves.Length)
        {
            return null;
        }
        return survivalWaves[index];
    }
}

using System.Collections;

/// <summary>
/// One normal level: its ID from the table and its waves in table order.
/// </summary>
public class LevelData {
	private int levelID;
	private ArrayList waves = new ArrayList();
	
	public LevelData (int id) {
		levelID = id;
	}
	public int GetLevelID () {
		return levelID;
	}
	public void AdWave (string row) {
		WaveData waveData = new WaveData();
		waveData.Initialize(row);
		waves.Add(waveData);
	}
	public int GetWaveCount () {
		return waves.Count;
	}
	public WaveData GetWave (int index) {
		if (index < 0 || index >= waves.Count) {
			return null;
		}
		return (WaveData)waves[index];
	}
}

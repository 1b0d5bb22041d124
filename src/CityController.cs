/*
 * Sets up the city scene once in Awake from the global level index and survival flag. Outside
 * survival, levels 20 and up turn on the flare, rain and cylinder objects and hide the skybox.
 * Fog, sky cubemaps and a single far lightmap then come from one of three bands: below 10 or
 * survival, 10 to 19, and 20 and up.
 */
using UnityEngine;

public class CityController : MonoBehaviour 
{
	public GameObject fakeFlare;
	public GameObject rain;
	public GameObject cyllinderCity;
	public mset.SkyManager skyManager;
	public mset.Sky sky;
	public Texture skies;
	public Texture sunset;
	public Texture2D fogTex;
	public Texture2D dayTex;
	public Texture2D sunsetTex;

	void Awake()
	{
		fakeFlare.SetActive(Global.currentLevelIndex > 19 && !Global.survival);
		rain.SetActive(Global.currentLevelIndex > 19 && !Global.survival);
		cyllinderCity.SetActive(Global.currentLevelIndex > 19 && !Global.survival);
		skyManager.ShowSkybox = Global.currentLevelIndex < 20 || Global.survival;
		
		// Survival always takes the first band, whatever the level index; the third band leaves
		// the sky cubemaps as they were.
		if(Global.currentLevelIndex < 10 || Global.survival)
		{
			RenderSettings.fogColor = new Color(147f / 255f, 182f / 255f, 210f / 255f);
			RenderSettings.fogStartDistance = -0.2f;
			RenderSettings.fogEndDistance = 168f;

			sky.SkyboxCube = skies;
			sky.SpecularCube = skies;
		}
		else if(Global.currentLevelIndex < 20)
		{
			RenderSettings.fogColor = new Color(7f / 255f, 9f / 255f, 21f / 255f);
			RenderSettings.fogStartDistance = -82.4f;
			RenderSettings.fogEndDistance = 150f;

			sky.SkyboxCube = sunset;
			sky.SpecularCube = sunset;
		}
		else
		{
			RenderSettings.fogColor = new Color(22f / 255f, 71f / 255f, 131f / 255f);
			RenderSettings.fogStartDistance = -93f;
			RenderSettings.fogEndDistance = 284f;
		}

		// Replaces the scene's lightmaps with a one-entry array holding only the chosen far
		// texture, using the same band rules as the fog block above.
		LightmapData[] data = new LightmapData[1];
		data[0] = new LightmapData();
		if(Global.currentLevelIndex < 10 || Global.survival)
		{
			data[0].lightmapFar = dayTex;
		}
		else if(Global.currentLevelIndex < 20)
		{
			data[0].lightmapFar = sunsetTex;
		}
		else
		{
			data[0].lightmapFar = fogTex;
		}
		LightmapSettings.lightmaps = data;
	}
}

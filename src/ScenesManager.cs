/*
 * Persistent singleton that sets up the app when it first loads. It sets portrait orientation,
 * chooses texture quality from GPU memory, sets DOTween capacity, loads data through
 * DataController, and writes the bundle version to ZPlayerPrefs. It also switches scenes by enum
 * index with a per-scene sleep setting, carries one int between scenes, and stops music when the
 * app pauses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using SmartLocalization;

public class ScenesManager : MonoBehaviour
{
	public static ScenesManager Instance;
	int extraSceneData;

	public enum SceneName{
		Main,
		NetworkGame,
		MultiplayerBot
	}

	/// <summary>
	/// Records when the app was last paused. It starts at DateTime.MinValue.
	/// </summary>
	long pauseTimeTicks;

	public int ExtraSceneData{
		get{ return extraSceneData; }
	}

	public ScenesManager()
	{
		pauseTimeTicks = System.DateTime.MinValue.Ticks;
	}

	void Awake()
	{
		// Any later copy, for example from reloading the first scene, is destroyed at once, so
		// only the first instance and its setup survive.
		if (Instance != null) {
			DestroyImmediate (this.gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (this.gameObject);

		UnityEngine.Screen.orientation = ScreenOrientation.Portrait;
		SetQuality ();

		DOTween.Init(true, true, LogBehaviour.Default)
			.SetCapacity(200, 10);

		LoadData ();

		ZPlayerPrefs.Initialize("YOUR_PASSWORD", "YOUR_SALT");
		ZPlayerPrefs.SetString (Keys.KEY_VERSION, Common.BundleVersion.ToString ());
	}

	void Start(){
		DataController.AnalyticsData.IncreaseSession ();
	}

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			SoundManager.Instance.StopMusicInstant ();
			pauseTimeTicks = System.DateTime.Now.Ticks;
		} else {
			// Unpaused:
		}
	}

	public void QuitApp(){
		Application.Quit ();
	}

	public void SetExtraData(int data)
	{
		extraSceneData = data;
	}

	public void ChangeScene(SceneName name)
	{

		// The Main scene restores the system sleep timeout, and every other scene keeps the screen
		// awake.
		if (name.Equals(SceneName.Main)) {
			UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;
		} else {
			UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
        
		// The enum value is cast to a build index, so the enum order must match the scene order in
		// the build settings.
		SceneManager.LoadScene ((int)name);
	}
    
	void LoadData()
	{
		// Colours and the data path are set first. Each other store loads only if it is still
		// null, so running this again does not replace data that is already loaded.
		DataController.LoadColors ();
		DataController.SetDataPath ();

		if (DataController.GameSettings == null) {
			DataController.GameSettings = DataController.LoadGameSettings ();
		}

		if (DataController.PlayerData == null) {
			DataController.LoadPlayer ();
		}
		if (DataController.AnalyticsData == null) {
			DataController.LoadAnalytics ();
		}

		if (DataController.Tutorials == null) {
			DataController.Tutorials = DataController.LoadTutorials ();
		}
	}

	void SetQuality()
	{
		// Devices reporting 128 MB or less of graphics memory get a texture limit of 1, which
		// drops one mip level and halves texture resolution.
		if (SystemInfo.graphicsMemorySize <= 128) {
			QualitySettings.masterTextureLimit = 1;
		} else {
			QualitySettings.masterTextureLimit = 0;
		}
	}
}

/// <summary>
/// A pending scene change, read by GameManager.BeginLoadScene: where to go, how long the fades take, and how the
/// player arrives.
/// </summary>
public class SceneTransition
{
	public enum TravelMode
	{
		walk,
		simplestWalk,
		fromSave,
	}

	public SceneTag scene;
	/// <summary>
	/// A scene that has no tag (such as "emptyScene"); empty for tagged scenes.
	/// </summary>
	public string sceneName;
	public float fadeOut;
	public float fadeIn;
	public TravelMode travelMode;
	/// <summary>
	/// The name of the SceneEntrance to arrive at, instead of the one that connects to the scene left.
	/// </summary>
	public string customEntrance;
	public bool enterNormalMode = true;

	public SceneTransition(SceneTag scene, float fadeOut, float fadeIn, TravelMode travelMode = TravelMode.walk)
	{
		this.scene = scene;
		this.fadeOut = fadeOut;
		this.fadeIn = fadeIn;
		this.travelMode = travelMode;
	}

	public SceneTransition(string sceneName, float fadeOut, float fadeIn)
	{
		this.scene = SceneTag.reuseableNonGameScenes;
		this.sceneName = sceneName;
		this.fadeOut = fadeOut;
		this.fadeIn = fadeIn;
		this.travelMode = TravelMode.simplestWalk;
	}

	/// <summary>
	/// The name of the engine scene to load: the given name, else the tag's.
	/// </summary>
	public string SceneName()
	{
		return string.IsNullOrEmpty(sceneName) ? scene.ToString() : sceneName;
	}
}

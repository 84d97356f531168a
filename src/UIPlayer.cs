using UnityEngine;

/// <summary>
/// The model of the player shown in menus (the wardrobe, the inventory, the salon): a copy of the player's model on
/// the UI's layer, dressed and coiffed as the player is. A panel draws it at its hook every frame it wants it;
/// a frame without a draw (or BeHidden) puts it away.
/// </summary>
public class UIPlayer : ManagerSingleton<UIPlayer>
{
	/// <summary>
	/// Seconds a particle effect on the model lasts.
	/// </summary>
	public float particleLifetime = 3f;

	GameObject model;
	PlayerCreator creator;
	int drawnFrame = -1;

	/// <summary>
	/// The look of the menu model.
	/// </summary>
	public static PlayerCreator playerCreator
	{
		get
		{
			UIPlayer ui = I();
			ui.MakeModel();
			return ui.creator;
		}
	}

	void Awake()
	{
		SingletonBehaviour();
	}

	protected override void Init()
	{
		MakeModel();
	}

	/// <summary>
	/// Copies the player's model (from its prefab, else from the player in the world), without what makes sense only
	/// in the world, onto the UI's layer.
	/// </summary>
	void MakeModel()
	{
		if (model != null)
			return;
		// The prefab's model is bare; the world player's has its clothes and hair on already.
		Transform source = null;
		DataLibrary lib = DataLibrary.Get();
		if (lib != null && lib.playerPrefab2 != null)
			source = lib.playerPrefab2.transform.Find("allPieces");
		if (source == null && Player.HasInstance)
			source = Player.instance.transform.Find("allPieces");
		model = source != null ? Instantiate(source.gameObject, transform) : new GameObject("allPieces");
		model.transform.SetParent(transform, false);
		model.name = "uiPlayer";
		FootSteps steps = model.GetComponent<FootSteps>();
		if (steps != null)
			Destroy(steps);
		creator = model.GetComponent<PlayerCreator>();
		if (creator == null)
			creator = model.AddComponent<PlayerCreator>();
		PlayerLayerController layers = model.GetComponent<PlayerLayerController>();
		if (layers == null)
			layers = model.AddComponent<PlayerLayerController>();
		layers.layer = lib != null && lib.renderUIMask.value != 0 ? PlayerLayerController.FirstLayerOf(lib.renderUIMask) : 5;
		Animator animator = model.GetComponent<Animator>();
		if (animator != null && lib != null && lib.uiPlayerAnimator != null)
			animator.runtimeAnimatorController = lib.uiPlayerAnimator;
		model.SetActive(false);
	}

	/// <summary>
	/// Shows the model at the hook (standing on it, facing as it does) for this frame.
	/// </summary>
	public void BeDrawn(Transform hook)
	{
		MakeModel();
		drawnFrame = Time.frameCount;
		if (model.transform.parent != hook)
		{
			model.transform.SetParent(hook, false);
			model.transform.localPosition = Vector3.zero;
			model.transform.localRotation = Quaternion.identity;
			model.transform.localScale = Vector3.one;
		}
		if (!model.activeSelf)
			model.SetActive(true);
	}

	/// <summary>
	/// Puts the model away, back under this object, so that it does not go with the panel it was drawn in.
	/// </summary>
	public void BeHidden()
	{
		drawnFrame = -1;
		if (model == null)
			return;
		model.SetActive(false);
		if (model.transform.parent != transform)
			model.transform.SetParent(transform, false);
	}

	void LateUpdate()
	{
		if (model != null && model.activeSelf && drawnFrame != Time.frameCount)
			BeHidden();
	}

	/// <summary>
	/// Plays the effect (a sparkle when something is put on) on the model.
	/// </summary>
	public void ParticleEffect(GameObject effect)
	{
		if (effect == null || model == null)
			return;
		GameObject fx = Instantiate(effect, model.transform.parent);
		fx.transform.position = model.transform.position;
		fx.layer = model.layer;
		Destroy(fx, particleLifetime);
	}
}

/*
 * Base class for UI and scene views. On Awake each view type binds itself to the mediator type
 * whose name swaps View for Mediator. On Start a view attaches to layer events when parented to a
 * Canvas, otherwise to environment events. Show, Hide and Toggle go through UIManager.Switch, and
 * Events.OnLayerChange calls OnShow or OnHide when a change names this view's layer. Helpers spawn
 * prefabs and set button state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using QuadaTix.Framework;

public abstract class BaseView<T> : View where T : BaseView<T>
{
	protected Layer layer;
    protected GameEnvironment gameEnvironment;
    
    /// <summary>
    /// This list is static in a generic class, so each closed BaseView&lt;T&gt; has its own list.
    /// It keeps a view type from being bound twice when several instances wake.
    /// </summary>
    private static List<Type> BindedList = new List<Type>();

	protected BaseView()
	{
	
	}

	override protected void Awake()
	{
		base.Awake ();
	
		var context = (MainContext)MainBootstrap.Instance.context;

		Type viewType = this.GetType ();

		// The mediator is found by name, so ChestView becomes ChestMediator. Replace swaps every
		// "View" in the full name, and Type.GetType with a bare name searches only the calling
		// assembly and mscorlib. If there is no match, the view gets no binding.
		Type mediatorType = Type.GetType (viewType.ToString().Replace ("View", "Mediator"));

		if (mediatorType == null) {
			return;
		}

		if (BindedList.Contains (viewType)) {
			return;
		}

		BindedList.Add (viewType);

		context.mediationBinder.Bind (viewType).To (mediatorType);
	}

	override protected void Start()
	{
		base.Start ();

        if (transform.parent.GetComponent<Canvas>() != null)
        {
            // The GameObject name must equal a Layer member, else Enum.Parse throws.
            layer = (Layer)Enum.Parse(typeof(Layer), name);
            Singleton<Events>.Instance.OnLayerChange += OnLayerChange;
        }
        else
        {
            Singleton<Events>.Instance.OnEnvironmentChange += OnEnvironmentChange;
        }
	}

	override protected void OnDestroy()
	{
		base.OnDestroy ();
		// Errors while unsubscribing, such as from the Events singleton during teardown, are
		// swallowed so that OnDestroy does not throw.
		try
		{
            Singleton<Events>.Instance.OnLayerChange -= OnLayerChange;
            Singleton<Events>.Instance.OnEnvironmentChange -= OnEnvironmentChange;
		}
		catch (Exception) 
		{
		}
	}

	protected void OnLayerChange(Layer layer, UIAction action)
	{
		if (layer != this.layer) {
			return;
		}

		if (action == UIAction.Show) {
			OnShow ();
		} else if (action == UIAction.Hide) {
			OnHide ();
		}
	}

    private void OnEnvironmentChange(GameEnvironment environment)
    {
        // gameEnvironment is not assigned in this class; it keeps its default unless a subclass
        // sets it.
        if (gameEnvironment==environment)
        {
            OnShow();
        }
    }

	public virtual void OnShow()
	{

	}

	public virtual void OnHide()
	{

	}


	public virtual void Show(float delay)
	{
		StartCoroutine (DelayedShow(delay));
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, and the coroutine stops if the GameObject is disabled or
	/// destroyed, in which case the delayed Show never runs.
	/// </summary>
	IEnumerator DelayedShow(float delay)
	{
		yield return new WaitForSeconds (delay);
		Show ();
		yield return null;
	}

	public virtual void Show()
	{
		MonoSingleton<UIManager>.Instance.Switch (layer, UIAction.Show);
	}


	public virtual void Hide(float delay)
	{
		StartCoroutine (DelayedHide(delay));
	}

	IEnumerator DelayedHide(float delay)
	{
		yield return new WaitForSeconds (delay);
		Hide ();
		yield return null;
	}

	public virtual void Hide()
	{
		MonoSingleton<UIManager>.Instance.Switch (layer, UIAction.Hide);
	}

    public virtual void ShowHide(bool status)
    {
        if (status)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

	public virtual void Toggle()
	{
		MonoSingleton<UIManager>.Instance.Switch (layer, UIAction.Toggle);
	}

	public virtual bool IsVisible(){
		return Singleton<LayerManager>.Instance.GetLayerEntry(layer).Action == UIAction.Show;
	}

	public void DestroyChildren(Transform container)
	{
		// Destroy takes effect at the end of the frame, so childCount and child indices stay
		// stable during the loop.
		for (int i = container.childCount, itemIndex = 0; itemIndex < i; itemIndex++)
			Destroy (container.GetChild (itemIndex).gameObject);
	}

	/// <summary>
	/// Expects an "Amount" child with a Text, plus either an "Icon" child or an Image on the item
	/// itself. Any missing piece is logged, and the result is the partly set object, or null if
	/// spawning failed.
	/// </summary>
	protected GameObject SpawnResourceItem(GameObject ResourcePrefab, Transform ResourceContainer, ResourceConfig resource, int amount)
	{
		GameObject loadedItemGO = null;
		try {
			loadedItemGO = SpawnPrefab (ResourcePrefab, ResourceContainer, true);
			loadedItemGO.name = resource.name;
            Transform icon = loadedItemGO.transform.Find("Icon");
            if (icon!=null)
            {
                icon.GetComponent<Image>().sprite = resource.Sprite;
            }
            else
            {
                loadedItemGO.GetComponent<Image>().sprite = resource.Sprite;
            }
			
			loadedItemGO.transform.Find ("Amount").GetComponent<Text> ().text = amount.ToString();

		} catch (Exception e) {
			Debug.LogError (e);
		}
		return loadedItemGO;
	}

	protected  GameObject SpawnPrefab(GameObject Prefab, Transform Container, bool spawnInUI = true)
	{
		// UI items are placed at world zero under Container and then get local z 0, so they lie in
		// the canvas plane. Other items keep the prefab's local transform.
		if (spawnInUI) {
			var loadedGO = (GameObject)Instantiate (
				               Prefab, 
				               Vector3.zero, 
				               Quaternion.identity,
				               Container); 	
			RectTransform loadedRect = loadedGO.GetComponent<RectTransform> ();
			Vector3 loadedPoisition = loadedRect.localPosition;
			loadedPoisition.z = 0f;
			loadedRect.localPosition = loadedPoisition;
			return loadedGO;
		} else {
			var loadedGO = (GameObject)Instantiate (
				               Prefab, 
				               Container, 
				               false); 	
			
			return loadedGO;
		}
	}

	public void SetButtonInteractable(UIAction action)
	{
		Button button = this.GetComponent<Button> ();

		if (button == null) {
			return;
		}

		// Only Show enables the button; Hide and Toggle both disable it.
		button.interactable = action==UIAction.Show;
	}

	public void SetButtonInteractable(bool state)
	{
		Button button = this.GetComponent<Button> ();

		if (button == null) {
			return;
		}

		button.interactable = state;
	}
}

using UnityEngine;
using DraronexFramework.MVC;
using Event = eDriven.Core.Events.Event;

/// <summary>
/// Base of every panel. A panel is shown and hidden through the alpha of its own CanvasGroup, never
/// by deactivating it.
/// </summary>
public class UIComponent : MonoBehaviour
{
	public DataManager dataManager;
	public SoundEffector soundEffector;

	protected CanvasGroup canvasGroup;

	protected virtual void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();
	}

	public float Alpha
	{
		get { return canvasGroup.alpha; }
		set { canvasGroup.alpha = value; }
	}

	public virtual void Start()
	{
	}

	public virtual void ResetText()
	{
	}

	protected void DispatchEvent(Event evt)
	{
		CommandManager.DispatchEvent(evt);
	}
}

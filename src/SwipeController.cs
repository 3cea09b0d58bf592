/*
 * Drives horizontal swiping of the block holder on the home screen. Pointer down and up arrive
 * through EventTrigger entries added in Start. While the pointer is held, Update moves the holder
 * with the finger and rubber-bands it past either end. After release it coasts on smoothed
 * velocity and then settles onto the current item's rest position. MoveTo tweens straight to an
 * index. The shared tweener is always killed before a new motion starts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using GameAnalyticsSDK;

public class SwipeController : MonoBehaviour
{
	public DefaultBlockHolder defaultBlockHolder;

	public DataManager dataManager;

	public EventTrigger eventTrigger;

	private bool isDowned;

	private bool isMoving;

	private float downedMouseX;

	private float lastMouseX;

	private float downedBlockHolderX;

	private float acceleration;

	private Tweener tweener;

	private const float NO_MORE_DRAG_ELASTIC = 4;

	private const float DRAGGIN_RATIO = 0.95f;

	private void Start()
	{
		EventTrigger.Entry pointerDownEntry = new EventTrigger.Entry();
		pointerDownEntry.eventID = EventTriggerType.PointerDown;
		pointerDownEntry.callback.AddListener(OnMouseDowned);
		eventTrigger.triggers.Add(pointerDownEntry);
		EventTrigger.Entry pointerUpEntry = new EventTrigger.Entry();
		pointerUpEntry.eventID = EventTriggerType.PointerUp;
		pointerUpEntry.callback.AddListener(OnMouseUped);
		eventTrigger.triggers.Add(pointerUpEntry);
	}

	private void Update()
	{
		if (GameController.Instance.CurrentPhase != GamePhase.Home)
		{
			return;
		}
		float mouseX = Input.mousePosition.x / Screen.width;
		// Item i rests at -i*GAP. With Length 5 the allowed range is -4*GAP to 0.
		float minimumX = -(defaultBlockHolder.Length - 1) * DefaultBlockHolder.GAP;
		float currentItemX = defaultBlockHolder.CurrentIndex * -DefaultBlockHolder.GAP;
		if (isDowned)
		{
			// Mouse X is a fraction of screen width, so dragging across the whole screen moves the
			// holder 5 units.
			float dragX = (mouseX - downedMouseX) * 5f;
			float holderX = downedBlockHolderX + dragX;
			if (holderX > 0f)
			{
				// Overshoot beyond either end is divided by 4. A raw position of 2 past the start
				// shows as 0.5.
				holderX /= NO_MORE_DRAG_ELASTIC;
			}
			if (holderX < minimumX)
			{
				holderX = (holderX - minimumX) / NO_MORE_DRAG_ELASTIC + minimumX;
			}
			defaultBlockHolder.X = holderX;
			// Velocity is smoothed toward this frame's delta with weight 0.7 and becomes the
			// coasting speed after release.
			acceleration = Mathf.Lerp(acceleration, (mouseX - lastMouseX) * 5f, 0.7f);
			if (Mathf.Abs(acceleration) > 0.1f && !dataManager.playerData.everSwipedAtHome)
			{
				// The flag in player data makes this analytics event fire only once.
				dataManager.playerData.everSwipedAtHome = true;
				GameAnalytics.NewDesignEvent("Home:Swipe");
			}
		}
		else
		{
			// When released, the holder coasts and loses 5% of its speed each frame.
			defaultBlockHolder.X += acceleration;
			acceleration *= DRAGGIN_RATIO;
			if (defaultBlockHolder.X > 0f)
			{
				// Past an end, half the overshoot is removed each frame and momentum stops.
				defaultBlockHolder.X = defaultBlockHolder.X * 0.5f;
				acceleration = 0f;
			}
			if (defaultBlockHolder.X < minimumX)
			{
				defaultBlockHolder.X -= (defaultBlockHolder.X - minimumX) * 0.5f;
				acceleration = 0f;
			}
			// Once slow, and with no MoveTo tween running, the holder eases 20% of the way to the
			// current item each frame.
			if (Mathf.Abs(acceleration) < 0.1f && !isDowned && !isMoving)
			{
				acceleration = 0f;
				KillTweener();
				defaultBlockHolder.X = Mathf.Lerp(defaultBlockHolder.X, currentItemX, 0.2f);
			}
		}
		// This updates every home-phase frame, so the first drag frame measures its velocity from
		// the previous frame.
		lastMouseX = mouseX;
	}

	public void OnMouseDowned(BaseEventData eventData)
	{
		// Repeated down events while already pressed are ignored, so the drag origin stays fixed.
		if (!isDowned)
		{
			KillTweener();
			isDowned = true;
			downedMouseX = Input.mousePosition.x / Screen.width;
			downedBlockHolderX = defaultBlockHolder.transform.localPosition.x;
		}
	}

	public void OnMouseUped(BaseEventData eventData)
	{
		if (!isDowned)
		{
			return;
		}
		isMoving = false;
		isDowned = false;
		// A release boosts momentum by 1.5. If the flick is still too slow, the holder tweens to
		// the current item over 0.2 s instead of coasting.
		acceleration *= 1.5f;
		if (Mathf.Abs(acceleration) < 0.1f)
		{
			float currentItemX = defaultBlockHolder.CurrentIndex * -DefaultBlockHolder.GAP;
			acceleration = 0f;
			KillTweener();
			tweener = DOTween.To(() => defaultBlockHolder.X, delegate(float x)
			{
				defaultBlockHolder.X = x;
			}, currentItemX, 0.2f).SetEase(Ease.InOutSine);
		}
	}

	public void MoveTo(int index)
	{
		// Out-of-range indices are ignored. isMoving stays true until the tween completes, which
		// keeps Update's settling step from interfering.
		if (index >= 0 && index < Length)
		{
			KillTweener();
			isDowned = false;
			acceleration = 0f;
			isMoving = true;
			tweener = DOTween.To(() => defaultBlockHolder.X, delegate(float x)
			{
				defaultBlockHolder.X = x;
			}, -index * DefaultBlockHolder.GAP, 0.15f).SetEase(Ease.InOutSine).OnComplete(delegate
			{
				isMoving = false;
			});
		}
	}

	private void KillTweener()
	{
		// Killing the tween and clearing the field makes later calls no-ops.
		if (tweener != null)
		{
			tweener.Kill();
			tweener = null;
		}
	}

	public int Length
	{
		get
		{
			return defaultBlockHolder.Length;
		}
	}
}

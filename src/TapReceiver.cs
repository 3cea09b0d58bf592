/*
 * Adds a PointerDown entry to its EventTrigger at Start, so each press, not each release,
 * dispatches a global OnTapped event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DraronexFramework.MVC;

public class TapReceiver : MonoBehaviour {
    public EventTrigger eventTrigger;

    void Start() {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { OnClick(); });
        eventTrigger.triggers.Add(entry);
    }
    
    private static void OnClick()
    {
        CommandManager.DispatchEvent(new GamePlayEvent("OnTapped"));
    }
}

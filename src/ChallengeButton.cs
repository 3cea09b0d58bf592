/*
 * One level tile in the challenge grid. The Make methods switch it between locked, cleared and
 * uncleared looks. Clicking a tile that is not locked dispatches a DoStartGame event that carries
 * its gamePlayData.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using DraronexFramework.MVC;

public class ChallengeButton : MonoBehaviour {
    public Button button;
    public Image trophy;
    public Image locked;
    public Image background;
    public TextMeshProUGUI number;

    /// <summary>
    /// Not serialized; the owning panel assigns it at runtime, and it is the payload of the start
    /// event.
    /// </summary>
    [NonSerialized] public GamePlayData gamePlayData;

    void Start () {
        button.onClick.AddListener(OnButtonClick);
    }

    public void MakeLocked() {
        locked.gameObject.SetActive(true);
        trophy.gameObject.SetActive(false);

        number.color = Color.white;
        background.color = ColorExtension.HexToColor("#292929");       
    }

    public void MakeCleared() {
        locked.gameObject.SetActive(false);
        trophy.gameObject.SetActive(true);

        number.color = Color.white;
        trophy.color = Color.white;
        background.color = new Color(0.7058824f, 0.5411765f, 0.972549f);
    }

    public void MakeUncleared() {
        locked.gameObject.SetActive(false);
        trophy.gameObject.SetActive(true);

        number.color = new Color(0.3372549f, 0.3372549f, 0.3372549f);
        trophy.color = new Color(0.3372549f, 0.3372549f, 0.3372549f);
        background.color = Color.white;
    }

    void OnButtonClick() {
        // The lock icon being visible is what marks the tile as locked, so only MakeLocked
        // disables clicks.
        if (locked.gameObject.activeSelf)
            return;

        GameController.Instance.ui.Block();
        GameController.Instance.soundEffector.PlaySound("Click");
        // From() starts the tile at scale 0.9 and grows it back to its current scale over 0.2 s.
        gameObject.GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);

        CommandManager.DispatchEvent(new GamePlayEvent("DoStartGame", gamePlayData));
    }
}

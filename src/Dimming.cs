/*
 * A screen dimming image that starts hidden. It fades to 0.7 alpha when shown and fades out then
 * deactivates when hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Dimming : MonoBehaviour {
	void Start () {
        Hide();
	}
	
    public void Show() {
        gameObject.SetActive(true);
        GetComponent<Image>().DOFade(0.7f, 0.3f);
    }

    public void Hide() {
        GetComponent<Image>().DOFade(0, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}

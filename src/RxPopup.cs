/*
 * Shows a video offer: init opens the popup with localized text, and Yes plays an ad and passes
 * its result on through getResult, where subscribers decide what to unlock. A failed ad also swaps
 * in a failure message.
 */
using UniRx;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class RxPopup : MonoBehaviour {
    public Text text, yesText;
    public Subject<ShowResult> getResult = new Subject<ShowResult>();

    // Type 3, the only one this screen opens, offers an ad for a new element.
    public void init(int type) {
        gameObject.SetActive(true);
        text.text = LanguageController.GetString("video");
        yesText.text = LanguageController.GetString("yes");
    }

    public void btnYes() {
        Advertisement.Show(r => {
            if (r == ShowResult.Failed) {
                text.text = LanguageController.GetString("unity_failed");
            }
            getResult.OnNext(r);
        });
    }

    public void btnClose() {
        gameObject.SetActive(false);
    }
}

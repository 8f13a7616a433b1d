/*
 * Drives a tattoo-placement screen in which the player picks a category, then a tattoo within it,
 * and the matching per-category layer image shows that sprite. A category panel and a tattoo panel
 * slide in and out, and a final panel opens on OK. categoryNum is the shared selector: -1 means no
 * category is open, and the slider, the visibility toggles and the raycast gating all act on
 * tattooListImage[categoryNum]. Locked tattoos are unlocked by a finished ad through game.rxPopup,
 * and that unlock is written to the save data.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class GameMode : MonoBehaviour {
    public Game game;

    [Header("UI")]
    public List<Image> tattooListImage;
    public Slider sliderAlpha;
    public Button okBtn;

    [Header("Ресурсы Объекты")]
    public GameObject tattooItemPrefab;
    public RectTransform tattooContentRect;
    public GameObject tattooMainObj, categoryObj, finalObj;
    public GameObject btnSettingObj;
    public GameObject alphaSliderObj;

    [Header("Параметры Настройки")]
    public List<int> tattooSelectedList;
    public IntReactiveProperty categoryNum;
    public BoolReactiveProperty isShowAlpha;
    /// <summary>
    /// dis holds the screen-wide subscriptions; disBtn holds the click subscriptions of the
    /// currently spawned tattoo buttons and is cleared whenever they are rebuilt.
    /// </summary>
    CompositeDisposable dis, disBtn;

    void OnEnable() {
        dis = new CompositeDisposable();
        disBtn = new CompositeDisposable();
        SetStart();
    }

    /// <summary>
    /// Resets the screen to the category panel with no selection. The raycast subscription is made
    /// after categoryNum is set to -1, and a ReactiveProperty emits its current value on subscribe,
    /// so every layer starts non-interactive.
    /// </summary>
    void SetStart() {
        SetActivePad(tattooMainObj, false);
        okBtn.gameObject.SetActive(true);
        SetActivePad(categoryObj, true);
        finalObj.SetActive(false);

        TattooHide();
        // Slider moves are ignored while no category is open, so an index of -1 never reaches the
        // list.
        sliderAlpha.OnValueChangedAsObservable().Where(_ => categoryNum.Value >= 0).Subscribe(x => {
            tattooListImage[categoryNum.Value].color = new Color(1f, 1f, 1f, x);
        }).AddTo(dis);

        isShowAlpha.Subscribe(alphaSliderObj.SetActive).AddTo(dis);

        categoryObj.SetActive(true);
        foreach (var item in tattooListImage) {
            item.transform.parent.gameObject.SetActive(false);
        }
        for (int i = 0; i < tattooSelectedList.Count; i++) {
            tattooSelectedList[i] = -1;
        }
        categoryNum.Value = -1;
        // Only the open category's image and its "Back" child take raycasts, so only that layer
        // can be touched.
        categoryNum.TakeUntilDisable(gameObject).Subscribe(x => {
            for (int i = 0; i < tattooListImage.Count; i++) {
                tattooListImage[i].raycastTarget = false;
                VLab.findChildObj(tattooListImage[i].transform.parent, "Back").GetComponent<Image>().raycastTarget = false;
            }
            if (x >= 0) {
                tattooListImage[x].raycastTarget = true;
                VLab.findChildObj(tattooListImage[x].transform.parent, "Back").GetComponent<Image>().raycastTarget = true;
            }
        });
    }

    void SetActivePad(GameObject obj, bool b) {
        // Slides a panel to y 230 when shown or -300 when hidden, over 0.3 seconds.
        obj.GetComponent<RectTransform>().DOAnchorPosY(b ? 230f : -300f, 0.3f);
    }

    /// <summary>
    /// When the current layer was hidden, it is reset to scale 1, 200 units up and no rotation.
    /// Setting the slider to 1 then restores full alpha through the slider subscription.
    /// </summary>
    void TattooShow() {
        if (!tattooListImage[categoryNum.Value].transform.parent.gameObject.activeSelf) {
            tattooListImage[categoryNum.Value].transform.parent.gameObject.SetActive(true);
            tattooListImage[categoryNum.Value].transform.parent.localScale = Vector3.one;
            tattooListImage[categoryNum.Value].transform.parent.localPosition = Vector3.up * 200f;
            tattooListImage[categoryNum.Value].transform.parent.localRotation = Quaternion.identity;
            tattooListImage[categoryNum.Value].transform.localRotation = Quaternion.identity;
            sliderAlpha.value = 1f;
        }
        // Every layer's visibility follows tattooSelectedList, so a category with -1 stays hidden.
        for (int i = 0; i < tattooListImage.Count; i++) {
            if (tattooSelectedList [i] >= 0) {
                tattooListImage[i].sprite = game.db.tattooSpriteList[tattooSelectedList[i]];
                tattooListImage[i].transform.parent.gameObject.SetActive(true);
            }
            else {
                tattooListImage[i].transform.parent.gameObject.SetActive(false);
            }
        }

        btnSettingObj.SetActive(tattooListImage[categoryNum.Value].transform.parent.gameObject.activeSelf);
        if (tattooListImage[categoryNum.Value].transform.parent.gameObject.activeSelf) {
            sliderAlpha.value = tattooListImage[categoryNum.Value].color.a;
        }
    }

    /// <summary>
    /// Clears the open category's choice. With categoryNum at -1, only the settings button and the
    /// alpha panel are hidden.
    /// </summary>
    public void TattooHide() {
        if (categoryNum.Value >= 0) {
            tattooListImage[categoryNum.Value].transform.parent.gameObject.SetActive(false);
            tattooSelectedList[categoryNum.Value] = -1;
        }
        btnSettingObj.SetActive(false);
        isShowAlpha.Value = false;
    }

    public void btnFlip() {
        VSound.Play("flip");
        // A y angle of 90 or more counts as flipped, so a tap turns the image back to 0; otherwise
        // it turns it to 180.
        if (tattooListImage[categoryNum.Value].transform.localRotation.eulerAngles.y >= 90f) {
            tattooListImage[categoryNum.Value].transform.DOLocalRotate(Vector3.zero, 0.2f);
        }
        else {
            tattooListImage[categoryNum.Value].transform.DOLocalRotate(Vector3.up * 180f, 0.2f);
        }
    }

    public void btnAlpha() {
        isShowAlpha.Value = !isShowAlpha.Value;
        VSound.Play(isShowAlpha.Value ? "menu_max" : "menu_min");
    }

    public void btnOk() {
        VSound.Play("click");
        okBtn.gameObject.SetActive(false);
        btnSettingObj.SetActive(false);
        SetActivePad(tattooMainObj, false);
        SetActivePad(categoryObj, false);
        finalObj.SetActive(true);
    }

    /// <summary>
    /// A num of -1 returns to the category list. Any other value rebuilds the tattoo buttons for
    /// that category and opens the tattoo panel.
    /// </summary>
    public void btnShowCategory(int num) {
        categoryNum.Value = num;
        if (categoryNum.Value != -1) {
            VSound.Play("menu_max");
        }
        else {
            VSound.Play("menu_min");
        }

        if (categoryNum.Value == -1) {
            SetActivePad(tattooMainObj, false);
            SetActivePad(categoryObj, true);
            btnSettingObj.SetActive(false);
            return;
        }

        VLab.destroyAllChild(tattooContentRect);
        tattooContentRect.anchoredPosition = Vector2.zero;
        disBtn.Clear();
        // tattooNumInCategory holds each category's last global index. With [4, 9], category 0
        // gets 4-(-1)=5 buttons with n from 0 to 4, and category 1 gets 9-4=5 buttons with n from
        // 5 to 9.
        for (int i = 0; i < (game.db.tattooNumInCategory[num] - (num != 0 ? game.db.tattooNumInCategory[num - 1] : -1)); i++) {
            var ii = i;
            int n = i + (num != 0 ? (game.db.tattooNumInCategory[num - 1] + 1) : 0);
            var tItem = VLab.spawnObj(tattooItemPrefab, tattooContentRect);
            var btn = tItem.GetComponent<Button>();
            VLab.findChildObj(tItem.transform, "icon").GetComponent<Image>().sprite = game.db.tattooBtnSpriteList[n];

            var lockObj = VLab.findChildObj(tItem.transform, "lockTattoo");
            lockObj.SetActive(game.dataSave.itemLockList[n]);
            btn.OnClickAsObservable().Subscribe(_ => {
                VSound.Play("but_add");
                //если заблокирован, то открываем за просмотр рекламы иначе открываем целевой элемент
                if (game.dataSave.itemLockList[n]) {
                    game.adsDisposible.Clear();
                    game.rxPopup.init(3);
                    // Only a finished ad unlocks, once; the adsDisposible clear before init drops a
                    // pending subscription from an earlier locked item.
                    game.rxPopup.getResult.Where(r => r == ShowResult.Finished).Take(1).Subscribe(__ => {
                        game.rxPopup.gameObject.SetActive(false);
                        // The unlock is saved and the lock icon is hidden, but the tattoo is not
                        // selected; a further click selects it.
                        game.dataSave.itemLockList[n] = false;
                        game.SaveProgress(game.dataSave);
                        lockObj.SetActive(game.dataSave.itemLockList[n]);
                    }).AddTo(game.adsDisposible);
                }
                else {
                    // Records the global index for this category, highlights the local button ii,
                    // then refreshes the layers.
                    tattooSelectedList[num] = n; Selected(ii); TattooShow();
                }
            }).AddTo(disBtn);
        }

        SetActivePad(tattooMainObj, true);
        SetActivePad(categoryObj, false);
        sliderAlpha.value = tattooListImage[categoryNum.Value].color.a;
        btnSettingObj.SetActive(tattooListImage[categoryNum.Value].transform.parent.gameObject.activeSelf);
        // Turns the stored global index into a local button index. With nothing chosen in category
        // 1 of [4, 9], -1-5=-6 matches no button, so no button is highlighted.
        Selected(tattooSelectedList[categoryNum.Value] - (num != 0 ? (game.db.tattooNumInCategory[num - 1] + 1) : 0));
    }

    void Selected(int n) {
        var items = tattooContentRect.GetComponentsInChildren<Button>();
        for (int i = 0; i < items.Length; i++) {
            // Button order from GetComponentsInChildren is taken to match spawn order, which is
            // what the local index relies on.
            VLab.findChildObj(items[i].transform, "selected").SetActive(i == n);
        }
    }

    /// <summary>
    /// Disposes all subscriptions; the categoryNum raycast subscription ends separately through
    /// TakeUntilDisable.
    /// </summary>
    void OnDisable() {
        dis.Clear();
        disBtn.Clear();
        VSound.StopAllSounds();
        VSound.DestroyAllSounds();
    }
}

using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The engine's part: builds the editing screen as the editor holds it and wakes it.</summary>
public static class Scene {
    static GameObject Obj(string name, Transform parent = null, bool active = true) {
        var o = new GameObject(name);
        o.SetActive(active);
        o.transform.SetParent(parent);
        return o;
    }

    static List<Sprite> Sprites(string name) => Enumerable.Range(0, 9).Select(i => new Sprite { name = name + i }).ToList();

    public static GameMode Build() {
        var popup = Obj("popup", null, false).AddComponent<RxPopup>();
        popup.text = popup.gameObject.AddComponent<Text>();
        popup.yesText = Obj("yes", popup.transform).AddComponent<Text>();
        // Categories of 3, 2 and 4 designs; designs 1, 5 and 7 start locked.
        var game = Obj("game", null, false).AddComponent<Game>();
        game.rxPopup = popup;
        game.db = new DataBase { tattooSpriteList = Sprites("tattoo"), tattooBtnSpriteList = Sprites("icon"), tattooNumInCategory = new List<int> { 2, 4, 8 } };
        game.dataSave = new DataSave { itemLockList = Enumerable.Range(0, 9).Select(i => i is 1 or 5 or 7).ToList() };
        game.gameObject.SetActive(true);

        var gm = Obj("GameMode", null, false).AddComponent<GameMode>();
        gm.game = game;
        gm.tattooListImage = Enumerable.Range(0, 3).Select(i => {
            var slot = Obj("slot" + i).transform;
            Obj("Back", slot).AddComponent<Image>();
            return Obj("tattoo", slot).AddComponent<Image>();
        }).ToList();
        gm.alphaSliderObj = Obj("alpha");
        gm.sliderAlpha = Obj("slider", gm.alphaSliderObj.transform).AddComponent<Slider>();
        gm.okBtn = Obj("ok").AddComponent<Button>();
        var item = Obj("item").AddComponent<Button>().transform;
        gm.tattooItemPrefab = item.gameObject;
        Obj("icon", item).AddComponent<Image>();
        Obj("lockTattoo", item);
        Obj("selected", item);
        gm.tattooMainObj = Obj("list");
        gm.tattooContentRect = (RectTransform)Obj("content", gm.tattooMainObj.transform).transform;
        gm.categoryObj = Obj("categories");
        gm.btnSettingObj = Obj("settings");
        gm.finalObj = Obj("final");
        var label = Obj("label", gm.finalObj.transform, false);
        label.AddComponent<Text>().text = "Done!";
        label.AddComponent<LocalizeText>().text_ru = "Готово![enter]Сохраните фото";
        label.SetActive(true);
        gm.tattooSelectedList = new List<int> { 0, 0, 0 };
        gm.categoryNum = new IntReactiveProperty { Value = -1 };
        gm.isShowAlpha = new BoolReactiveProperty();
        gm.gameObject.SetActive(true);
        return gm;
    }
}

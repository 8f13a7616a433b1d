/*
 * Builds the tattoo editor scene and drives it from the console. Each input line is split into
 * words, matched to one tap or change on the screen, run, and followed by a printout of the
 * panels, the listed items, the slots and the popup. Scene creates every object and fills every
 * field first, and only then activates each root, so Awake and OnEnable run on a complete scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

var gm = Scene.Build();
var popup = gm.game.rxPopup;
// Looked up once; Show reads this same Text component each time, so it prints the label's current
// text.
var label = VLab.findChildObj(gm.finalObj.transform, "label").GetComponent<Text>();
const string help = "category N (-1 back), item N, yes, close, slider V (0-1), alpha, flip, remove, ok, leave, enter";
Show();
for (string line; (line = Console.ReadLine()) != null;) {
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A number is read only from a two-word line; any other line, or a word that is not a number,
    // gives NaN, which fails every range test below.
    var v = words.Length == 2 && float.TryParse(words[1], CultureInfo.InvariantCulture, out var f) ? f : float.NaN;
    // Values that are not whole become -2, which is below every allowed index: "item 1.5" gives v
    // 1.5 and (int)v 1, so n is -2 and the help is printed. NaN never equals anything, so it also
    // ends up -2.
    var n = v == (int)v ? (int)v : -2;
    // Taken before the tap, so "item N" means the Nth button of the list Show just printed; only
    // buttons on active objects are counted.
    var items = Items();
    // A known word with the wrong word count or an out-of-range number falls through to null.
    // Category -1 goes back to the category list, and the category bound is the slot count, one
    // slot per category.
    Action tap = (words.FirstOrDefault(), words.Length) switch {
        ("category", 2) when n >= -1 && n < gm.tattooListImage.Count => () => gm.btnShowCategory(n),
        ("item", 2) when n >= 0 && n < items.Length => () => items[n].onClick.OnNext(default),
        ("yes", 1) => popup.btnYes,
        ("close", 1) => popup.btnClose,
        ("slider", 2) when v >= 0 && v <= 1 => () => gm.sliderAlpha.value = v,
        ("alpha", 1) => gm.btnAlpha,
        ("flip", 1) => gm.btnFlip,
        ("remove", 1) => gm.TattooHide,
        ("ok", 1) => gm.btnOk,
        ("leave", 1) => () => gm.gameObject.SetActive(false),
        ("enter", 1) => () => gm.gameObject.SetActive(true),
        _ => null
    };
    if (tap == null) {
        Console.WriteLine(help);
        continue;
    }
    // The engine logs a handler's exception and goes on.
    try { tap(); } catch (Exception e) { Console.WriteLine("error: " + e.Message); }
    // Printed even when the handler threw, since part of its work may already be done.
    Show();
}

Button[] Items() => gm.tattooContentRect.GetComponentsInChildren<Button>();
string On(GameObject o) => o.activeSelf ? "on" : "off";
string Pad(GameObject o) => o.GetComponent<RectTransform>().anchoredPosition.y > 0 ? "up" : "down";
string Child(Button b, string name) => VLab.findChildObj(b.transform, name).activeSelf ? " " + name : "";

void Show() {
    Console.WriteLine($"categories {Pad(gm.categoryObj)}, list {Pad(gm.tattooMainObj)}, category {gm.categoryNum.Value}, items:"
        + string.Concat(Items().Select((b, i) => $" [{i}{Child(b, "lockTattoo")}{Child(b, "selected")}]")));
    Console.WriteLine("slots:" + string.Concat(gm.tattooListImage.Select(im => im.transform.parent.gameObject.activeSelf
        ? $" [{im.sprite.name} alpha {im.color.a} turn {im.transform.localRotation.eulerAngles.y}]" : " [empty]")));
    Console.WriteLine($"settings {On(gm.btnSettingObj)}, slider {On(gm.alphaSliderObj)}, OK {On(gm.okBtn.gameObject)}, final {On(gm.finalObj)}, label {label.text}");
    if (popup.gameObject.activeSelf) Console.WriteLine($"popup: {popup.text.text} [{popup.yesText.text}]");
}

/// <summary>The engine's part: builds the screen as the editor holds it and wakes it.</summary>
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
        // Each number is the last global design index of its category: 2, 4 and 8 give designs
        // 0–2, 3–4 and 5–8.
        game.db = new DataBase { tattooSpriteList = Sprites("tattoo"), tattooBtnSpriteList = Sprites("icon"), tattooNumInCategory = [2, 4, 8] };
        game.dataSave = new DataSave { itemLockList = Enumerable.Range(0, 9).Select(i => i is 1 or 5 or 7).ToList() };
        // Woken after dataSave is set, so a saved file read in Awake replaces the starting locks
        // instead of being overwritten by them.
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
        // Created inactive and activated only after text_ru is set, so LocalizeText wakes with its
        // text already in place.
        var label = Obj("label", gm.finalObj.transform, false);
        label.AddComponent<Text>().text = "Photo ready";
        label.AddComponent<LocalizeText>().text_ru = "Фото[enter]готово";
        label.SetActive(true);
        gm.tattooSelectedList = [0, 0, 0];
        gm.categoryNum = new IntReactiveProperty();
        gm.isShowAlpha = new BoolReactiveProperty();
        gm.gameObject.SetActive(true);
        return gm;
    }
}

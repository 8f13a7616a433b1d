// The start: delivers typed taps to the editing screen and prints what it shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

var gm = Scene.Build();
var popup = gm.game.rxPopup;
var label = VLab.findChildObj(gm.finalObj.transform, "label").GetComponent<Text>();
const string help = "commands: category N (-1 back), item N, yes, close, slider V (0-1), alpha, flip, remove, ok, leave, enter";
Show();
for (string line; (line = Console.ReadLine()) != null;) {
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var v = words.Length == 2 && float.TryParse(words[1], CultureInfo.InvariantCulture, out var f) ? f : float.NaN;
    var n = v == (int)v ? (int)v : -2;
    var items = Items();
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

/*
 * Drives the editor through Scene.Build and its button handlers, and checks panel heights, item
 * marks, slots and toggled panels. Parallel runs are off because the tests share process-wide
 * state: the LANG and PERSISTENT_DATA_PATH variables, Advertisement.resultForTests and
 * VSound.sounds. Chosen opens a category and taps one of its listed items.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
    static GameMode Start(string lang = "en_US.UTF-8", string save = null) {
        Environment.SetEnvironmentVariable("LANG", lang);
        // Uses a fresh temporary folder unless one is given, so no other test's save.json is
        // loaded; passing the same folder twice lets a second Build read what the first saved.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", save ?? Directory.CreateTempSubdirectory().FullName);
        return Scene.Build();
    }

    /// <summary>
    /// The item index counts within the open category's list: Chosen(2, 1) taps the second of
    /// designs 5 to 8, which is design 6.
    /// </summary>
    static GameMode Chosen(int category, int item, GameMode gm = null) {
        gm ??= Start();
        gm.btnShowCategory(category);
        Items(gm)[item].onClick.OnNext(default);
        return gm;
    }

    static Button[] Items(GameMode gm) => gm.tattooContentRect.GetComponentsInChildren<Button>();
    static bool[] Marks(GameMode gm, string name) => Items(gm).Select(b => VLab.findChildObj(b.transform, name).activeSelf).ToArray();
    static float Y(GameObject panel) => panel.GetComponent<RectTransform>().anchoredPosition.y;
    static bool Shown(GameMode gm, int slot) => gm.tattooListImage[slot].transform.parent.gameObject.activeSelf;

    /// <summary>
    /// The opened state: category panel up at 230, list down at -300, OK shown, no design chosen in
    /// any slot, and slots, settings, slider and final panel hidden.
    /// </summary>
    static void AssertOpened(GameMode gm) {
        Assert.Equal((230f, -300f, true), (Y(gm.categoryObj), Y(gm.tattooMainObj), gm.okBtn.gameObject.activeSelf));
        Assert.Equal(new[] { -1, -1, -1 }, gm.tattooSelectedList);
        Assert.False(Shown(gm, 0) || Shown(gm, 1) || Shown(gm, 2) || gm.btnSettingObj.activeSelf || gm.alphaSliderObj.activeSelf || gm.finalObj.activeSelf);
    }

    [Fact]
    public void OpenEditor() => AssertOpened(Start());

    [Fact]
    public void CategoryListsItsItemsByGlobalIndexWithLocksAndChoice() {
        // Design 6 is unlocked, since only 1, 5 and 7 start locked. Reopening category 2 must show
        // its own icons, locks and choice again while the slider keeps 0.5.
        var gm = Chosen(2, 1);
        gm.sliderAlpha.value = 0.5f;
        gm.btnShowCategory(0);
        gm.btnShowCategory(2);
        Assert.Equal(new[] { "icon5", "icon6", "icon7", "icon8" }, Items(gm).Select(b => VLab.findChildObj(b.transform, "icon").GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { true, false, true, false }, Marks(gm, "lockTattoo"));
        Assert.Equal(new[] { false, true, false, false }, Marks(gm, "selected"));
        Assert.Equal((-300f, 230f, 0.5f), (Y(gm.categoryObj), Y(gm.tattooMainObj), gm.sliderAlpha.value));
    }

    [Fact]
    public void BackToCategories() {
        var gm = Chosen(1, 0);
        gm.btnShowCategory(-1);
        Assert.Equal((230f, -300f, false), (Y(gm.categoryObj), Y(gm.tattooMainObj), gm.btnSettingObj.activeSelf));
    }

    [Fact]
    public void EachCategoryShowsItsDesignNewOnesAtTheDefaultPlace() {
        var gm = Chosen(0, 2);
        gm.sliderAlpha.value = 0.3f;
        gm.btnFlip();
        gm.TattooHide();
        // The inner Chosen runs first: design 2 again in category 0, then design 3, the first item
        // of category 1.
        Chosen(1, 0, Chosen(0, 2, gm));
        var image = gm.tattooListImage[0];
        Assert.Equal(("tattoo2", "tattoo3"), (image.sprite.name, gm.tattooListImage[1].sprite.name));
        Assert.True(Shown(gm, 0) && gm.btnSettingObj.activeSelf && Marks(gm, "selected")[0]);
        // The design chosen again must be back at the default place, with height 200, scale 1, no
        // turn and full opacity, despite the earlier fade and flip.
        Assert.Equal((200f, 1f, 0f, 1f), (image.transform.parent.localPosition.y, image.transform.parent.localScale.x, image.transform.localRotation.eulerAngles.y, image.color.a));
    }

    [Fact]
    public void AlphaButtonTogglesTheSliderThatSetsOnlyTheOpenCategorysOpacity() {
        var gm = Chosen(1, 1);
        gm.btnAlpha();
        gm.sliderAlpha.value = 0.4f;
        Assert.True(gm.alphaSliderObj.activeSelf);
        gm.btnAlpha();
        // With the slider hidden and the categories shown, 0.2 must not reach slot 1, which keeps
        // 0.4.
        gm.btnShowCategory(-1);
        gm.sliderAlpha.value = 0.2f;
        Assert.Equal((0.4f, false), (gm.tattooListImage[1].color.a, gm.alphaSliderObj.activeSelf));
    }

    [Fact]
    public void FlipTurnsTheDesignBackAndForth() {
        var gm = Chosen(0, 0);
        gm.btnFlip();
        Assert.Equal(180f, gm.tattooListImage[0].transform.localRotation.eulerAngles.y);
        gm.btnFlip();
        Assert.Equal(0f, gm.tattooListImage[0].transform.localRotation.eulerAngles.y);
    }

    [Fact]
    public void RemoveTakesOffTheOpenCategorysDesignOnly() {
        var gm = Chosen(0, 0);
        gm.btnAlpha();
        gm.btnShowCategory(-1);
        // With no category open, removal leaves slot 0 alone but still hides the slider.
        gm.TattooHide();
        Assert.Equal((true, false), (Shown(gm, 0), gm.alphaSliderObj.activeSelf));
        gm.btnShowCategory(0);
        gm.TattooHide();
        Assert.Equal((false, false, -1), (Shown(gm, 0), gm.btnSettingObj.activeSelf, gm.tattooSelectedList[0]));
    }

    [Fact]
    public void FinishShowsTheFinalPanel() {
        var gm = Chosen(0, 0);
        gm.btnOk();
        Assert.Equal((-300f, -300f, false, false, true), (Y(gm.categoryObj), Y(gm.tattooMainObj), gm.okBtn.gameObject.activeSelf, gm.btnSettingObj.activeSelf, gm.finalObj.activeSelf));
    }

    [Fact]
    public void LeavingDropsSubscriptionsAndSoundsAndComingBackStartsAnew() {
        var gm = Chosen(0, 0);
        var oldItem = Items(gm)[0];
        var sound = VSound.sounds.Last();
        gm.gameObject.SetActive(false);
        // Leaving stops the last sound and empties the shared list.
        Assert.Equal((0, false), (VSound.sounds.Count, sound.isPlaying));
        gm.gameObject.SetActive(true);
        // A button from before leaving must do nothing now, so the screen must still look just
        // opened.
        oldItem.onClick.OnNext(default);
        AssertOpened(gm);
    }

    [Fact]
    public void OnlyAFinishedAdUnlocksTheDesignAndTheUnlockIsKept() {
        var save = Directory.CreateTempSubdirectory().FullName;
        // Design 1 is locked, so tapping it opens the video popup instead of choosing it.
        var gm = Chosen(0, 1, Start(save: save));
        var popup = gm.game.rxPopup;
        Assert.Equal(LanguageController.GetString("video"), popup.text.text);
        popup.btnYes();
        // A failed ad, the default result, changes the text but unlocks nothing and writes no
        // save.
        Assert.Equal((LanguageController.GetString("unity_failed"), true, false), (popup.text.text, Marks(gm, "lockTattoo")[1], File.Exists(save + "/save.json")));
        Advertisement.resultForTests = ShowResult.Finished;
        popup.btnYes();
        // Reset before the asserts, so a failing assert cannot leave later tests with ads that
        // finish.
        Advertisement.resultForTests = ShowResult.Failed;
        Assert.False(popup.gameObject.activeSelf || Marks(gm, "lockTattoo")[1]);
        // A new Build on the same folder loads the saved lock list in Game.Awake.
        gm = Start(save: save);
        gm.btnShowCategory(0);
        Assert.False(Marks(gm, "lockTattoo")[1]);
    }

    [Fact]
    public void GetStringFollowsTheSystemLanguage() {
        // The language is read on each call, so changing LANG takes effect without a new build; an
        // unknown code comes back unchanged.
        Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
        Assert.Equal("Да", LanguageController.GetString("yes"));
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Assert.Equal(("Yes", "no_such_code"), (LanguageController.GetString("yes"), LanguageController.GetString("no_such_code")));
    }

    /// <summary>
    /// On a Russian system the label must show text_ru with [enter] as a line break.
    /// </summary>
    [Theory]
    [InlineData("ru_RU.UTF-8", "Фото\nготово")]
    [InlineData("en_US.UTF-8", "Photo ready")]
    public void LabelIsRussianOnlyOnARussianSystem(string lang, string text) =>
        Assert.Equal(text, VLab.findChildObj(Start(lang).finalObj.transform, "label").GetComponent<Text>().text);
}

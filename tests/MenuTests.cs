/*
 * Check menu panels in the loaded scene: the config panel and its developer page, the exclusive
 * help tabs, a timed canvas fade, and the one- and two-button dialog frames. Panels are reached
 * through UIEventManger's indexer, opened directly, then driven with Play.Do clicks and checked by
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ConfigMenuOpensItsPanelsAndTheirBackButtonsReturn()
    {
        Play.Load();
        UIEventManger.Instance["Config_Menu"].GetComponent<UIPanelControl>().Open();
        Play.Frames();
        // The developer page replaces the config panel rather than opening over it, and its back
        // button swaps them again.
        Play.Do("click Button_Developer");
        Assert.False(Play.Shown("Config_Menu"));
        Assert.True(Play.Shown("Config_DeveloperMenu"));
        Play.Do("click Button_Back");
        Assert.True(Play.Shown("Config_Menu"));
        Assert.False(Play.Shown("Config_DeveloperMenu"));
    }

    [Fact]
    public void HelpTabsAreExclusiveAndBackRestoresTheDefaultTab()
    {
        Play.Load();
        UIEventManger.Instance["Config_Menu"].GetComponent<UIPanelControl>().Open();
        Play.Do("click Button_Help");
        Assert.True(Play.Shown("Page_Rule"));
        Play.Do("click Toggle_Operate");
        Assert.True(Play.Shown("Page_Operate"));
        Assert.False(Play.Shown("Page_Rule"));
        // The raised tab is the one on.
        Assert.True(Commands.Find("Toggle_Operate").transform.localPosition.y > Commands.Find("Toggle_Rule").transform.localPosition.y);
        // Leaving help and coming back resets the tabs to the rule page, whichever tab was on
        // before.
        Play.Do("click Button_BackMainMenu");
        Play.Do("click Button_Help");
        Assert.True(Play.Shown("Page_Rule"));
        Assert.False(Play.Shown("Page_Operate"));
    }

    [Fact]
    public void FadeWithALengthEndsAfterItAndRaisesItsEventOnce()
    {
        Play.Load();
        CanvasFade fade = UIEventManger.Instance["Main_PlayerInfoMenu"].GetComponent<CanvasFade>();
        int fadedIn = 0;
        fade.OnFadeIn += () => fadedIn++;
        // At 30 frames a second, 0.5 s is 15 frames, so a linear one-second fade sits near alpha
        // 0.5. The range 0.3 to 0.7 leaves room for frame rounding.
        fade.FadeIn(1f, EaseType.Linear, false);
        Play.Seconds(0.5f);
        float alpha = fade.GetComponent<CanvasGroup>().alpha;
        Assert.InRange(alpha, 0.3f, 0.7f);
        Assert.False(fade.GetEnable());
        // Another 18 frames make 33 in all, past the full second. Alpha is then exactly 1, the
        // fade reports enabled only now, and OnFadeIn has fired once.
        Play.Seconds(0.6f);
        Assert.Equal(1f, fade.GetComponent<CanvasGroup>().alpha);
        Assert.True(fade.GetEnable());
        Assert.Equal(1, fadedIn);
    }

    [Fact]
    public void OneButtonFrameClosesOnOkOnlyWhenAskedAndTwoButtonFrameAlways()
    {
        Play.Load();
        UIOneButtonFrame one = UIEventManger.Instance["UIOneButtonFrame"].GetComponent<UIOneButtonFrame>();
        int oks = 0;
        one.m_buttonOk += obj => oks++;
        one.Open();
        // An empty title hides the title object; with okExit false the OK click raises m_buttonOk
        // but the frame stays open.
        one.SetData(new UIFrameData { title = string.Empty, text = "mainpage_0008", buttonText = "common_ok_0001", okExit = false, textAnchor = TextAnchor.MiddleCenter });
        Assert.False(one.m_TitleText.activeSelf);
        Play.Do("click UIOneButtonFrame/Button_Ok");
        Assert.True(Play.Shown("UIOneButtonFrame"));
        // textdata fills the localized text's placeholders as string.Format does, and okExit true
        // closes the frame on OK, making two OK events in all.
        one.SetData(new UIFrameData { title = "options_0001", text = "bat_announce_0006", textdata = new[] { "Ann" }, buttonText = "common_ok_0001", okExit = true });
        Assert.Equal(string.Format(LocalizationT.Instance.GetText("bat_announce_0006"), "Ann"), one.m_Text.GetComponent<Text>().text);
        Play.Do("click UIOneButtonFrame/Button_Ok");
        Assert.False(Play.Shown("UIOneButtonFrame"));
        Assert.Equal(2, oks);

        UITwoButtonFrame two = UIEventManger.Instance["UITwoButtonFrame"].GetComponent<UITwoButtonFrame>();
        int cancels = 0;
        two.m_buttonCancel += obj => cancels++;
        two.Open();
        // The exit button counts as a cancel and closes the two-button frame.
        Play.Do("click UITwoButtonFrame/Button_Exit");
        Assert.False(Play.Shown("UITwoButtonFrame"));
        Assert.Equal(1, cancels);
    }
}

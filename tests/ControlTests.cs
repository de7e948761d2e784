/*
 * Tests single UI components and client helpers in isolation. Most tests build a small scene with
 * Build, drive the component through its public calls or through Play commands, and check the
 * resulting children, states, colours and texts. Scene loads the engine and wraps the building in
 * BeginLoad and EndLoad, ending the load even when the builder throws. The language test switches
 * the shared localization instance and Resources.root and puts both back afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlTests
{
    static GameObject Scene(Func<GameObject> build)
    {
        Play.Load();
        EngineLoop.BeginLoad();
        try { return build(); }
        finally { EngineLoop.EndLoad(); }
    }

    [Fact]
    public void ContentClonesRowsWhoseReferencesPointIntoTheClone()
    {
        UIContent content = null;
        Scene(() =>
        {
            content = Build.Node("List", null, typeof(UIContent)).GetComponent<UIContent>();
            // The row is the template; its killObj points at a label inside itself, which each
            // clone must repoint to its own copy.
            GameObject row = Build.Node("Row", content.transform, typeof(UIGameOverReward));
            row.GetComponent<UIGameOverReward>().killObj = Build.Label("Kill", row.transform).gameObject;
            content.obj = row;
            return content.gameObject;
        });
        content.InstantiateNum(3);
        Assert.Equal(3, content.Count);
        // childCount equal to Count shows the template row itself serves as one of the rows.
        Assert.Equal(3, content.transform.childCount);
        content.DestoryObj();
        // Unity destroys objects at the end of a frame, so a frame must pass before only the
        // template is left.
        Play.Frames();
        Assert.Equal(1, content.transform.childCount);
        content.InstantiateNum(2);
        Assert.Equal(2, content.Count);
        Assert.Equal(2, content.transform.childCount);
    }

    [Fact]
    public void ContentTwoAlternatesTemplatesAndReusesRows()
    {
        UIContentTwo content = null;
        Scene(() =>
        {
            content = Build.Node("List", null, typeof(UIContentTwo)).GetComponent<UIContentTwo>();
            content.obj1 = Build.Node("Odd", content.transform);
            content.obj2 = Build.Node("Even", content.transform);
            return content.gameObject;
        });
        Play.Frames();
        content.InstantiateNum(3);
        // Templates alternate from the first row: rows 0 and 2 are clones of Odd, row 1 of Even.
        Assert.Equal("Odd(Clone)", content[0].name);
        Assert.Equal("Even(Clone)", content[1].name);
        Assert.Equal("Odd(Clone)", content[2].name);
        content.InstantiateNum(1);
        Assert.True(content[0].activeSelf);
        Assert.False(content[2].activeSelf);
        // Shrinking to one row hides the extra rows instead of destroying them, so there are five
        // children: the two templates plus three rows.
        Assert.Equal(5, content.transform.childCount);
    }

    [Fact]
    public void ButtonChoiceFlipsAndListenersSeeTheNewState()
    {
        UIButtonChoice choice = null;
        Scene(() =>
        {
            choice = Build.Node("Choice", null, typeof(UIEventButton), typeof(UIButtonChoice)).GetComponent<UIButtonChoice>();
            choice.image1 = Build.Node("Image1", choice.transform);
            choice.image2 = Build.Node("Image2", choice.transform);
            choice.text1 = Build.Label("Text1", choice.transform).gameObject;
            choice.text2 = Build.Label("Text2", choice.transform).gameObject;
            choice.selectColor = Color.red;
            choice.normalColor = new Color(0.5f, 0.5f, 0.5f);
            return choice.gameObject;
        });
        Play.Frames();
        // seen starts at -1 to show the listener ran. It reads select from the object passed and
        // gets 1, so the state flips before listeners are called.
        int seen = -1;
        choice.onButtonClick += obj => seen = obj.GetComponent<UIButtonChoice>().select;
        Play.Do("click Choice");
        Assert.Equal(1, seen);
        Assert.True(choice.image2.activeSelf);
        Assert.False(choice.image1.activeSelf);
        Assert.Equal(Color.red, choice.text2.GetComponent<Text>().color);
        choice.SetState(0);
        // SetState(0) puts back normalColor, the grey set above.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), choice.text2.GetComponent<Text>().color);
    }

    [Fact]
    public void WordFilterFindsAnyCaseInsensitiveSubstring()
    {
        WordFilter filter = new WordFilter();
        // " Bad " matching "xxBADxx" shows keywords are trimmed and matched regardless of case; a
        // space inside the word, as in "ba d", prevents a match.
        filter.SetKeywords(new[] { " Bad ", "坏蛋" });
        Assert.True(filter.FindFirst("xxBADxx"));
        Assert.True(filter.FindFirst("大坏蛋"));
        Assert.False(filter.FindFirst("ba d"));
    }

    [Fact]
    public void GameOverRewardHidesZeroAndNamesTheLimitForNegative()
    {
        UIGameOverReward reward = null;
        Scene(() =>
        {
            reward = Build.Node("Reward", null, typeof(UIGameOverReward)).GetComponent<UIGameOverReward>();
            reward.killObj = Build.Node("Kill", reward.transform);
            reward.goldObj = Build.Node("Gold", reward.transform);
            Build.Label("Text", reward.killObj.transform);
            Build.Label("Text", reward.goldObj.transform);
            // The gold object starts at x 200 so the check below can see it move to 0 once the
            // kill object hides.
            reward.goldObj.transform.localPosition = new Vector3(200, 0, 0);
            return reward.gameObject;
        });
        // A negative gold value shows the settlement_0004 text instead of a number, while positive
        // counts show as X and the number.
        reward.SetReward(2, -1);
        Assert.Equal("X2", reward.killObj.GetComponentInChildren<Text>().text);
        Assert.Equal(LocalizationT.Instance.GetText("settlement_0004"), reward.goldObj.GetComponentInChildren<Text>().text);
        reward.SetReward(0, 30);
        Assert.False(reward.killObj.activeSelf);
        Assert.Equal(0, reward.goldObj.transform.localPosition.x);
        Assert.Equal("X30", reward.goldObj.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void CaptureReadsOneFrameOfTheTopCamera()
    {
        GameObject top = Scene(() =>
        {
            Build.Node("Low", null, typeof(Camera)).GetComponent<Camera>().depth = 0;
            GameObject high = Build.Node("High", null, typeof(Camera));
            high.GetComponent<Camera>().depth = 5;
            return high;
        });
        // CaptureScreen uses the camera with the higher depth: it adds AWCameraCaptureMono to it,
        // returns a screen-wide texture, and the component is gone within two frames.
        Texture2D shot = AWCameraCapture.CaptureScreen();
        Assert.Equal(Screen.width, shot.width);
        Assert.NotNull(top.GetComponent<AWCameraCaptureMono>());
        Play.Frames(2);
        Assert.Null(top.GetComponent<AWCameraCaptureMono>());
    }

    [Fact]
    public void LanguageTablesGiveTextFontSizeColourAndFormats()
    {
        LocalizationT loc = LocalizationT.Instance;
        string root = Resources.root;
        Text text = Scene(() => Build.Label("Text", null).gameObject).GetComponent<Text>();
        try
        {
            // The zhCN row for this key carries its own font, a size of 36 and a red colour, and
            // GetLanguageType reports CN.
            loc.Init(LocalizationT.GameLanguages.GameLanguages_zhCN);
            LocalizationText.SetText(text, "skin_error_0001");
            Assert.Equal("金币不足", text.text);
            Assert.Equal("SUIGENER", text.font.name);
            Assert.Equal(36, text.fontSize);
            Assert.Equal(new Color32(255, 80, 80, 255).ToString(), ((Color32)text.color).ToString());
            Assert.Equal("CN", loc.GetLanguageType());

            loc.Init(LocalizationT.GameLanguages.GameLanguages_eng);
            LocalizationText.SetText(text, "bat_announce_0010", "Ann", "Bo");
            Assert.Equal("Ann took down Bo", text.text);
            Assert.Equal("Arial", text.font.name);
            // In English, options_0001 gives a size of 48 and white text.
            LocalizationText.SetText(text, "options_0001");
            Assert.Equal(48, text.fontSize);
            Assert.Equal(Color.white, text.color);
            // For an unknown key, Get returns an entry whose Text is the key itself, while GetText
            // returns an empty string.
            Assert.Equal("no_such_key", loc.Get("no_such_key").Text);
            Assert.Equal("", loc.GetText("no_such_key"));

            // A key twice in a table keeps its first row, and the rest of the tables load.
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Configs/Language"));
            File.WriteAllText(Path.Combine(dir, "Configs/Language/zhCN.json"), "{\"header\": [\"Key\", \"Text\"], \"data\": [[\"a\", \"1\"], [\"a\", \"2\"], [\"b\", \"3\"]]}");
            File.WriteAllText(Path.Combine(dir, "Configs/Language/eng.json"), "{\"header\": [\"Key\", \"Text\"], \"data\": [[\"c\", \"4\"]]}");
            Resources.root = dir;
            loc.Init(LocalizationT.GameLanguages.GameLanguages_zhCN);
            Assert.Equal("1", loc.GetText("a"));
            Assert.Equal("3", loc.GetText("b"));
            // ModifyLanguageConfig switches to the eng table under the same temporary root.
            loc.ModifyLanguageConfig(LocalizationT.GameLanguages.GameLanguages_eng);
            Assert.Equal("4", loc.GetText("c"));
        }
        finally
        {
            // The real root and English are restored even when an assertion fails, because the
            // localization instance is shared with the other tests.
            Resources.root = root;
            loc.Init(LocalizationT.GameLanguages.GameLanguages_eng);
        }
    }
}

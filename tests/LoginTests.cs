/*
 * Play the login scene as a player would and check the loading bar, the nickname checks, QQ and
 * guest login, the main menu, the skin shop, daily awards, the leaderboard, notices and a refused
 * request. Each test loads through Play, which starts a fresh device folder unless newDevice is
 * false. So saved accounts and preferences carry over only within one test.
 */
using System.Linq;
using OMH2;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoginTests
{
    static string Get(string key)
    {
        return LocalizationT.Instance.GetText(key);
    }

    [Fact]
    public void LoadingBarWithATipOpensTheLoginMenu()
    {
        Play.Load("UIGameLogin", LocalizationT.GameLanguages.GameLanguages_zhCN);
        Assert.True(Play.Shown("Loading_Menu"));
        Assert.Contains(Application.version, Play.Text("Version"));
        // The game picks the tip, so any of the four login_tip texts passes.
        Assert.Contains(Play.Text("Tip"), new[] { "01", "02", "03", "04" }.Select(n => Get("login_tip_" + n)));
        // At 30 frames a second the login menu is still hidden after 45 frames, and by 75 frames
        // it has replaced the loading menu.
        Play.Seconds(1.5f);
        Assert.False(Play.Shown("Login_Menu"));
        Play.Seconds(1);
        Assert.True(Play.Shown("Login_Menu"));
        Assert.False(Play.Shown("Loading_Menu"));
    }

    [Fact]
    public void NicknameWidthsAndWordsAreCheckedBeforeTheServerTakesIt()
    {
        // Eight CJK characters keep seven and sixteen Latin letters keep fourteen, which fits a
        // width limit of 14 where a CJK character counts as two.
        Play.LoginAsGuest("一二三四五六七八");
        // A guest account takes the device identifier as its UUID.
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, DataCenter.Save().GetUUID());
        Assert.Equal("一二三四五六七", Play.Text("PlayerName"));

        // Load defaults to a new device, so English starts a fresh guest login by itself.
        Play.Load("UIGameLogin", LocalizationT.GameLanguages.GameLanguages_eng);
        Assert.True(Play.Until(() => Play.Shown("InputName_Menu")));
        Play.Do("type NameField ab");
        Assert.Equal(Get("nickname_error_0001"), Play.Text("InputName_Menu/Error"));
        // OK does not take a refused name, and the name menu stays open.
        Play.Do("click InputName_Menu/Button_Ok");
        Assert.True(Play.Shown("InputName_Menu"));
        Play.Do("type NameField a一");
        Assert.False(Play.Shown("InputName_Menu/Error"));
        // A name of allowed characters can still fail the word check and get the second error
        // text.
        Play.Do("type NameField 大坏蛋");
        Assert.Equal(Get("nickname_error_0002"), Play.Text("InputName_Menu/Error"));
        Play.Do("type NameField abcdefghijklmnop");
        Assert.Equal("abcdefghijklmn", Commands.Find("NameField").GetComponent<UnityEngine.UI.InputField>().text);
    }

    [Fact]
    public void QQLoginIsResumedAtTheNextStartAndChineseWaitsForAChoice()
    {
        Play.StartServers();
        Play.Load("UIGameLogin", LocalizationT.GameLanguages.GameLanguages_zhCN);
        // Chinese does not log in by itself: after 90 frames the login menu waits for a platform
        // choice.
        Play.Seconds(3);
        Assert.True(Play.Shown("Login_Menu"));
        Play.Do("click QQGameButton");
        Assert.True(Play.Until(() => Play.Shown("InputName_Menu")));
        Assert.Equal("qq", PlayerPrefs.GetString("LastPlatform"));
        Assert.StartsWith("qq-", DataCenter.Save().GetUUID());

        // Keeping the device keeps LastPlatform, so the next start resumes the QQ login and
        // reaches the name menu without a click.
        Play.Load("UIGameLogin", LocalizationT.GameLanguages.GameLanguages_zhCN, false);
        Assert.True(Play.Until(() => Play.Shown("InputName_Menu")));
    }

    [Fact]
    public void MainMenuShowsTheAccountThePlayerInfoAndTheHelpLists()
    {
        Play.LoginAsGuest("Ann");
        Assert.Equal("Ann", Play.Text("PlayerName"));
        Assert.Equal("1000", Play.Text("Main_Menu/Gold"));
        Play.Do("click Button_Player");
        Assert.Equal("0/2000", Play.Text("GoldText"));
        Play.Do("click Main_PlayerInfoMenu/Button_Back");
        Play.Do("click Button_Config");
        Play.Do("click Button_Help");
        Play.Do("click Toggle_Weapon");
        Assert.Equal(DataCenter.Conf().GetWeaponsData().Count, Commands.Find("Page_Weapon/Content").transform.childCount);
        Assert.Equal(Get(DataCenter.Conf().GetWeaponsData()[1].m_weaponNameKey), Play.Text("WeaponRow(Clone)/Name#1"));
        Play.Do("click Toggle_Item");
        // The help tabs show one page at a time: the item tab hides the weapon page.
        Assert.False(Play.Shown("Page_Weapon"));
        Assert.Equal(Get(DataCenter.Conf().GetItemsData()[0].nameKey), Play.Text("ItemRow/Name"));
        Play.Do("click Button_BackMainMenu");
        Play.Do("click Config_Menu/Button_Back");
        Assert.True(Play.Shown("Main_Menu"));
    }

    [Fact]
    public void SkinShopBuysWearsAndRefusesWhatTheBalanceCannotPay()
    {
        Play.LoginAsGuest();
        Play.Do("click Button_Skin");
        Assert.True(Play.Until(() => Play.Shown("ChangeSkin_Menu")));
        Assert.Equal("640", Play.Text("SaleGold/Gold"));
        Play.Do("click Button_Select#3");
        Assert.Equal(Get("skin_error_0001"), Play.Text("ChangeSkin_ErrorMenu/Text"));
        Play.Do("click ChangeSkin_ErrorMenu/Button_Ok");
        Play.Do("click Button_Select#2");
        Assert.True(Play.Until(() => Play.Shown("ChangeSkin_GetMenu")));
        // The guest's 1000 gold minus the 640 shown under SaleGold leaves 360.
        Assert.Equal(360, DataCenter.Save().Money);
        Play.Do("click ChangeSkin_GetMenu/Button_Ok");
        // Selecting a skin already owned wears it instead of buying it again, and the selection
        // mark moves from the template row to a cloned row.
        Play.Do("click Button_Select#2");
        Assert.True(Play.Until(() => DataCenter.Save().CurAvatar == 1));
        Assert.True(Play.Shown("SkinRow(Clone)/Selected#1"));
        Assert.False(Play.Shown("SkinRow/Selected"));

        Play.Do("click Button_Info#1");
        Play.Do("click Button_Info#3");
        Assert.True(Play.Shown("Info"));
        Assert.Null(Commands.Find("Info#2"));
        Play.Do("click Button_BackMainMenu");
        Assert.True(Play.Shown("Main_Menu"));
    }

    [Fact]
    public void NotEnoughGoldIsToldBeforeNotEnoughCrystal()
    {
        Play.LoginAsGuest();
        Play.Do("click Button_Skin");
        Assert.True(Play.Until(() => Play.Shown("ChangeSkin_Menu")));
        // Short of both currencies, the gold error comes first; once gold is 5000 the crystal
        // error shows.
        DataCenter.Save().Crystal = 0;
        Play.Do("click Button_Select#3");
        Assert.Equal(Get("skin_error_0001"), Play.Text("ChangeSkin_ErrorMenu/Text"));
        DataCenter.Save().Money = 5000;
        Play.Do("click Button_Select#3");
        Assert.Equal(Get("skin_error_0002"), Play.Text("ChangeSkin_ErrorMenu/Text"));
    }

    [Fact]
    public void ASharedScreenshotClaimsTheDailyAwardWhileAwardsRemain()
    {
        Play.LoginAsGuest();
        // Each of three claims pays 300: 1000 + 3 × 300 = 1900, after which the award button is
        // gone.
        for (int i = 0; i < 3; i++)
        {
            Play.Do("click Button_Ad");
            Assert.True(Play.Until(() => Play.Shown("IapGetGold_Menu")));
            Assert.Equal("X300", Play.Text("IapGetGold_Menu/Amount"));
            Play.Do("click IapGetGold_Menu/Button_Ok");
        }
        Assert.Equal(1900, DataCenter.Save().Money);
        Assert.False(Play.Shown("Button_Ad"));
    }

    [Fact]
    public void TheLeaderboardIsKept()
    {
        Play.LoginAsGuest("Cid");
        Play.Do("click Button_Rank_Open");
        Assert.True(Play.Until(() => DataCenter.State().leaderboard != null && DataCenter.State().leaderboard.myRank > 0));
    }

    [Fact]
    public void TheNoticeShowsOncePerVersionThenTheServerDownNotice()
    {
        Play.LoginAsGuest();
        // A new device gets the notice and then the maintenance notice; the same device reloaded
        // gets only the maintenance notice.
        Assert.Equal("Notice", Play.Text("AfficheMenu/Title"));
        Play.Do("click AfficheMenu/Button_Ok");
        Assert.Equal("Maintenance", Play.Text("AfficheMenu/Title"));
        Play.Do("click AfficheMenu/Button_Ok");
        Assert.False(Play.Shown("AfficheMenu"));

        Play.Load("UIGameLogin", LocalizationT.GameLanguages.GameLanguages_eng, false);
        Assert.True(Play.Until(() => Play.Shown("Main_Menu")));
        Assert.Equal("Maintenance", Play.Text("AfficheMenu/Title"));
    }

    [Fact]
    public void ARequestTheServerRefusesSendsThePlayerBackToTheLogin()
    {
        Play.LoginAsGuest();
        // Avatar 2, never bought by this guest, is requested straight through the protocol
        // manager. OK on the refusal popup returns to the login scene.
        wsProtocalManager.Instance.SendRequest(Command.Type.SelectAvatar, 2);
        Assert.True(Play.Until(() => Play.Shown("NoticePopup")));
        Play.Do("click NoticePopup/Button_Ok");
        Assert.True(Play.Shown("Loading_Menu"));
        Assert.Equal("UIGameLogin", SceneManager.GetActiveScene().name);
    }
}

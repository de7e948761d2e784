using System.Linq;
using OMH2;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// From the main menu into a match of one.
    /// </summary>
    static Player StartMatch()
    {
        Play.LoginAsGuest();
        Play.Do("click Button_StartGame");
        Assert.True(Play.Until(() => GameLogic.Instance != null && GameLogic.Instance.player != null, 8));
        return GameLogic.Instance.player;
    }

    [Fact]
    public void PickingUpAnItemFillsASlot()
    {
        Player player = StartMatch();
        Play.Do("key Horizontal -1");
        Assert.True(Play.Until(() => player.currentItem[0] != null, 4), Commands.Show());
    }
}

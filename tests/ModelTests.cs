/*
 * Tests the player model and the popup manager on their own. Coin, level and flag tests watch
 * changes through the handlers, then build a fresh instance to read back what was saved. The popup
 * tests call ShowPopup and HidePopup directly and step the engine with Engine.RunFrames or
 * Engine.RunSeconds, because queued actions only take effect as frames run. Made counts the popups
 * the manager has built so far.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModelTests
{
    [Fact]
    public void CoinsAreTakenOnlyWhenEnoughAndNeverAddedBelowZero()
    {
        new TestGame(toHome: false);
        CoinManager coins = CoinManager.Instance;
        List<string> events = new List<string>();
        // Each event is recorded as text, so the whole sequence and its order can be checked in
        // one assert below.
        coins.UpdateCoinHandler += (coin, change) => events.Add(coin + " " + change);
        coins.OutOfCoinHandler += missing => events.Add("short " + missing);

        Assert.True(coins.Add(20));
        Assert.False(coins.Take(30));
        Assert.False(coins.Add(-5));
        Assert.Equal(20, coins.Coin);
        // A new CoinManager reads the saved count, so 20 here shows that the failed Take(30) and
        // the negative Add(-5) saved no change.
        Assert.Equal(20, new CoinManager().Coin);
        Assert.True(coins.Take(20));
        // Add(20) reports 20 with change 20. Take(30) falls short by 30 - 20 = 10. Add(-5) raises
        // no event. Take(20) leaves 0 with change -20.
        Assert.Equal(new[] { "20 20", "short 10", "0 -20" }, events);
        Assert.Equal(0, new CoinManager().Coin);
    }

    [Fact]
    public void UnlocksAreSavedOnceEach()
    {
        new TestGame(toHome: false);
        LevelMananger levels = LevelMananger.Instance;
        List<int> unlocked = new List<int>();
        levels.UnlockHandler += unlocked.Add;
        Assert.True(levels.HasUnlock(0));
        Assert.False(levels.HasUnlock(2));

        levels.UnLock(2);
        // The repeated UnLock of an unlocked level raises no second event, so the handler sees the
        // 2 only once.
        levels.UnLock(2);
        Assert.Equal(new[] { 2 }, unlocked);
        LevelMananger saved = new LevelMananger();
        // A fresh manager reads each level's state back from storage in the order Levels lists
        // them, and only the middle one is still locked.
        Assert.Equal(new[] { true, false, true }, saved.Levels.Select(level => saved.HasUnlock(level.Id)));
    }

    [Fact]
    public void PlayerFlagsAreSavedAndPremiumAndTutorialStayOff()
    {
        new TestGame(toHome: false);
        BaseModel model = new BaseModel();
        // Flags gives premium, rate, tutorial, review and notification in that order; these are
        // their values before any setter runs.
        Assert.Equal(new[] { false, true, true, false, true }, Flags(model));

        model.SetPremiumUser();
        model.ShowRate();
        model.SetShowTutorial();
        model.SetReview();
        model.SetNotification(false);
        // SetShowTutorial is called a second time so the test can show that the tutorial flag
        // stays off rather than toggling back on.
        model.SetShowTutorial();
        BaseModel next = new BaseModel();
        Assert.Equal(new[] { true, false, false, true, false }, Flags(next));
        // Building a BaseModel counts one more play, so the model built later reads one more than
        // the one built first.
        Assert.Equal(model.NumberPlayTime + 1, next.NumberPlayTime);
        Assert.False(next.IsShowAds());
    }

    private static bool[] Flags(BaseModel model)
    {
        return new[] { model.IsPremiumUser, model.AllowShowRate, model.AllowShowTutorial, model.IsReview, model.IsNotification };
    }

    private static int Made(string popupName)
    {
        // Passing true also counts inactive children, so a popup that has been built and then
        // hidden still counts as made.
        return PopupManager.Instance.GetComponentsInChildren<BasePopup>(true).Count(popup => popup.PopupName == popupName);
    }

    [Fact]
    public void PopupQueueTakesOneActionAFrameAndDropsRepeats()
    {
        TestGame game = new TestGame();
        PopupManager popups = PopupManager.Instance;
        popups.ShowPopup("MessagePopup", MessagePopup.BuildData("One", "first"));
        popups.ShowPopup("MessagePopup", MessagePopup.BuildData("Two", "second"));
        popups.ShowPopup("ConfirmPopup");
        // Three requests are queued, but after two frames only the message popup exists.
        Engine.RunFrames(2);
        Assert.Equal(1, Made("MessagePopup"));
        Assert.Equal(0, Made("ConfirmPopup"));
        Engine.RunFrames(2);
        // The confirm popup comes on a later frame. The second message request was a repeat and
        // was dropped, so the content stays "first".
        Assert.Equal(1, Made("ConfirmPopup"));
        Assert.Equal(1, Made("MessagePopup"));
        Assert.Equal("MessageContent: first", game.Line("MessageContent:"));

        // A hide of a popup that is not shown is dropped.
        popups.HidePopup("ShopPopup");
        // The ShopPopup hide above is dropped because that popup is not shown; these two real
        // hides each need their own frame.
        popups.HidePopup("ConfirmPopup");
        popups.HidePopup("MessagePopup");
        Engine.RunFrames(4);
        Assert.False(popups.HasActivePopup);
    }

    /// <summary>
    /// A child of a new manager that is no popup is cleared away like a popup left there, and the
    /// templates still register.
    /// </summary>
    [Fact]
    public void PopupManagerClearsAChildThatIsNoPopup()
    {
        new TestGame();
        // The existing manager's templates are reused so that the new manager can build the same
        // popups.
        BasePopup[] templates = (BasePopup[]) TestGame.GetField(PopupManager.Instance, "_basePopups");
        GameObject canvas = SceneBuilder.UI("OtherPopupCanvas", null);
        // The canvas stays inactive while the fields and the Dim child are set up. Unity runs the
        // new component's Awake only when the object becomes active, which happens after Instance
        // is cleared.
        canvas.SetActive(false);
        PopupManager popups = canvas.AddComponent<PopupManager>();
        SceneBuilder.Set(popups, "_basePopups", templates, "_keep", false);
        GameObject dim = SceneBuilder.UI("Dim", canvas.transform);
        PopupManager.Instance = null;
        canvas.SetActive(true);

        Assert.Same(popups, PopupManager.Instance);
        popups.ShowPopup("MessagePopup", MessagePopup.BuildData("One", "first"));
        Engine.RunFrames(3);
        // Unity's == operator treats a destroyed object as null, so this checks that Dim was
        // destroyed.
        Assert.True(dim == null);
        Assert.Equal(1, Made("MessagePopup"));
    }

    [Fact]
    public void PopupHideBeforeThePopupIsMadeIsDropped()
    {
        TestGame game = new TestGame();
        PopupManager popups = PopupManager.Instance;
        List<string> errors = new List<string>();
        Application.LogCallback log = (condition, stack, type) => errors.Add(condition);
        Application.logMessageReceived += log;
        // Shown with a delay: the hide comes while it waits, so the popup still opens after it.
        popups.ShowPopup("NoCoinPopup", null, 1f);
        Engine.Frame();
        popups.HidePopup("NoCoinPopup");
        Engine.RunSeconds(1.5f);
        Application.logMessageReceived -= log;
        // The dropped early hide must log no error.
        Assert.Empty(errors);
        Assert.True(game.IsOpen("NoCoinPopup"));
        // Once the popup is really shown, the same hide closes it, given time for its close to
        // finish.
        popups.HidePopup("NoCoinPopup");
        game.Run("wait 1");
        Assert.False(game.IsOpen("NoCoinPopup"));
    }
}

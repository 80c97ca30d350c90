/*
 * Checks that switching sound and notifications off is saved in the data folder. It runs the
 * example program twice as separate processes over that folder: the first start should find both
 * off, and after they are turned back on there, the next start should find both on.
 */
using Assets.SimpleAndroidNotifications;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SoundAndNotificationSwitchesAreKeptAcrossARestart()
    {
        TestGame game = new TestGame();
        // An empty result means the screen has no SoundOffText line, which is the state with sound
        // on.
        Assert.Equal("", game.Line("SoundOffText:"));
        Assert.Equal(4, NotificationManager.Scheduled.Count);

        game.Run("click SoundButton");
        string off = game.Run("click NotificationButton");
        Assert.False(GameSound.GetSoundVolume());
        Assert.Contains("[notification] all cancelled", off);
        Assert.Empty(NotificationManager.Scheduled);
        Assert.Equal("MessageContent: Notification is turn off.", game.Line("MessageContent:"));

        // The example program, started again over the same data, finds both off and schedules
        // nothing; turned on there, both are on at the next start.
        string second = TestGame.RunProgram(game.DataFolder, "wait 3\nshow\nclick SoundButton\nclick NotificationButton\n");
        // Only the output before the first scene line is searched, so this covers what gets
        // scheduled at start-up.
        Assert.DoesNotContain("[notification] in", second.Substring(0, second.IndexOf("scene:")));
        Assert.Contains("SoundOffText: off", second);
        Assert.Contains("NotificationOffText: off", second);
        string third = TestGame.RunProgram(game.DataFolder, "wait 3\nshow\n");
        Assert.Contains("[notification] in 4.00:00:00", third);
        Assert.DoesNotContain("OffText: off", third);
    }
}

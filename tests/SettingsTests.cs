using Assets.SimpleAndroidNotifications;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SoundAndNotificationSwitchesAreKeptAcrossARestart()
    {
        TestGame game = new TestGame();
        Assert.Equal("", game.Line("SoundOffText:"));
        Assert.Equal(4, NotificationManager.Scheduled.Count);

        game.Run("click SoundButton");
        string off = game.Run("click NotificationButton");
        Assert.False(GameSound.GetSoundVolume());
        Assert.Contains("[notification] all cancelled", off);
        Assert.Empty(NotificationManager.Scheduled);
        Assert.Equal("MessageContent: Notification is turn off.", game.Line("MessageContent:"));

        string start = game.Restart();
        Assert.DoesNotContain("[notification] in", start);
        Assert.False(GameSound.GetSoundVolume());
        Assert.Equal("SoundOffText: off", game.Line("SoundOffText:"));
        Assert.Equal("NotificationOffText: off", game.Line("NotificationOffText:"));

        // Back on: the notifications are pushed again, and on is saved too.
        game.Run("click SoundButton");
        game.Run("click NotificationButton");
        Assert.Equal(4, NotificationManager.Scheduled.Count);
        game.Restart();
        Assert.True(GameSound.GetSoundVolume());
        Assert.Equal("", game.Line("SoundOffText:"));
        Assert.Equal("", game.Line("NotificationOffText:"));
        Assert.Equal(4, NotificationManager.Scheduled.Count);
    }
}

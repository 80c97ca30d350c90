/*
 * Checks the static screenshot share. A request made before any Share component exists writes no
 * file. Once one is added, two back-to-back requests give one PNG in the data folder and a single
 * startActivity call that carries the first text.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ShareTests
{
    [Fact]
    public void ShareScreenshotWritesAPngAndSendsIt()
    {
        TestGame game = new TestGame(toHome: false);
        string file = Path.Combine(game.DataFolder, "ShareScores.png");

        // No Share object yet: the request is dropped.
        Share.ShareScreenshot("dropped");
        game.Run("wait 0.1");
        Assert.False(File.Exists(file));

        new GameObject("Share").AddComponent<Share>();
        Share.ShareScreenshot("my score");
        // This request arrives before the first has finished, so it is expected to be dropped.
        Share.ShareScreenshot("while busy");
        string output = game.Run("wait 0.1");

        byte[] png = File.ReadAllBytes(file);
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, png[..8]);
        Assert.Single(AndroidJavaObject.CallLog.FindAll(call => call.EndsWith("startActivity(android.content.Intent)")));
        Assert.Contains("file://" + file, output);
        Assert.Contains("my score", output);
        Assert.DoesNotContain("while busy", output);
    }
}

using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Components that a scene attaches and no code creates, attached with the player's `add`.</summary>
[Collection("server")]
public class SceneComponentTests
{
    [Fact]
    public void OutLogWritesOnlyTheTaggedLinesAndOnlyAtLogLevelNormal()
    {
        string data = Harness.NewDataFolder();
        // BounsValue logs tagged lines on Start; `call OutLog.Log` with no argument throws: an untagged error line.
        string output = Harness.Play("add Logs OutLog; add Hit BounsValue; call OutLog.Log; wait 31", "--module MainSceneModule --log Normal", data);
        Assert.Contains("[ERROR] NullReferenceException", output);
        string[] lines = Directory.GetFiles(Path.Combine(data, "cache", "Log")).SelectMany(File.ReadAllLines).ToArray();
        Assert.Contains("[StarBaby] hit size:(1.0, 1.0, 1.0)", lines);
        Assert.All(lines, l => Assert.Contains("StarBaby", l));

        string other = Harness.NewDataFolder();
        Harness.Play("add Logs OutLog; wait 31", "--module MainSceneModule --log All", other);
        Assert.False(Directory.Exists(Path.Combine(other, "cache", "Log")));
    }

    [Fact]
    public void SqlliteManagerCopiesTheDatabaseOnceAndLogsTheUpdatedRow()
    {
        string data = Harness.NewDataFolder();
        string first = Harness.Play("add Db SqlliteManager; wait 3", "--module MainSceneModule", data);
        Assert.Contains("Copy file from streaminAssets to persistentDataPath", first);
        Assert.Contains("findData_qq->123456", first);

        string again = Harness.Play("add Db SqlliteManager; wait 3", "--module MainSceneModule", data);
        Assert.DoesNotContain("asset path is", again);
        Assert.Single(Regex.Matches(again, "findData_name->测试用户"));
        Assert.Contains("findData_qq->123456", again);
        Assert.Contains("Test succeeded!", again);
    }
}

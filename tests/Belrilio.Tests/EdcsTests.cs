/*
 * Tests Edcs against a temporary folder that each test gets for itself. The constructor points the
 * application-data folder there so that a saved rename rule can be planted, and Dispose deletes
 * the folder. The tests cover Init, renaming with a saved rule, and the message given when the
 * rule is missing, empty or doesn't compile. They also check that zipping stores bare file names
 * and fails without overwriting an existing archive.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Belrilio.Interop;
using Xunit;

namespace Belrilio.Tests;

public class EdcsTests : IDisposable
{
    /// <summary>
    /// xUnit creates one instance per test, so each test starts with a fresh folder.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("belrilio-").FullName;

    public EdcsTests()
    {
        // The saved rule lives under the application-data folder, which follows XDG_CONFIG_HOME here.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _dir);
    }

    public void Dispose() => Directory.Delete(_dir, true);

    private void SaveRule(string json)
    {
        Directory.CreateDirectory(Path.Combine(_dir, "Belrilio"));
        // Writes to the same Belrilio/fkn-replace-def.json path that ReplaceDefStorage builds
        // under the application-data folder.
        File.WriteAllText(Path.Combine(_dir, "Belrilio", "fkn-replace-def.json"), json);
    }

    [Fact]
    public void InitGivesSuccess() => Assert.Equal(InteropBase.Success, new Edcs().Init());

    [Fact]
    public void RenameNoUIAppliesSavedRuleBeforeLastDot()
    {
        // The pattern matches a dot or a space. The expected names show that only the part before
        // the last dot is changed: "archive.tar.gz" keeps ".gz" and becomes "archive_tar.gz".
        SaveRule("""{"FindWhat": "\\.| ", "ReplaceWith": "_"}""");
        string[] names = ["My report.txt", "archive.tar.gz", "README"];
        var userMessage = string.Empty;

        var status = new Edcs().RenameNoUI(names, names.Length, out var res, out var resCount, ref userMessage);

        Assert.Equal(InteropBase.Success, status);
        Assert.Equal(3, resCount);
        Assert.Equal(["My_report.txt", "archive_tar.gz", "README"], res!.Select(row => row.CNameNew));
        Assert.Equal([0, 1, 2], res!.Select(row => row.CInd));
        Assert.Empty(userMessage);
    }

    /// <summary>
    /// A null rule means no file is written. An empty pattern gives the same message as a missing
    /// file, and an unclosed group fails to compile.
    /// </summary>
    [Theory]
    [InlineData(null, "missing or is empty")]
    [InlineData("""{"FindWhat": "", "ReplaceWith": "x"}""", "missing or is empty")]
    [InlineData("""{"FindWhat": "(unclosed", "ReplaceWith": "x"}""", "can't compile: ")]
    public void RenameNoUIWithoutUsableRuleGivesMessage(string? ruleJson, string expectedMessage)
    {
        if (ruleJson != null) SaveRule(ruleJson);
        string[] names = ["a.txt"];
        var userMessage = string.Empty;

        var status = new Edcs().RenameNoUI(names, names.Length, out var res, out var resCount, ref userMessage);

        Assert.NotEqual(InteropBase.Success, status);
        Assert.Contains(expectedMessage, userMessage);
        Assert.Null(res);
        Assert.Equal(0, resCount);
    }

    [Fact]
    public void ZipFilesStoresBareNamesAndNeverOverwrites()
    {
        var first = Path.Combine(_dir, "one.txt");
        var second = Path.Combine(Directory.CreateDirectory(Path.Combine(_dir, "sub")).FullName, "two.bin");
        File.WriteAllText(first, "one");
        File.WriteAllText(second, "two");
        var zipPath = Path.Combine(_dir, "out.zip");

        Assert.Equal(InteropBase.Success, new Edcs().ZipFiles([first, second], 2, zipPath));
        using (var archive = ZipFile.OpenRead(zipPath))
        {
            Assert.Equal(["one.txt", "two.bin"], archive.Entries.Select(entry => entry.FullName));
        }

        var before = File.ReadAllBytes(zipPath);
        // A second call onto an existing path must fail and leave the archive's bytes unchanged.
        Assert.NotEqual(InteropBase.Success, new Edcs().ZipFiles([first], 1, zipPath));
        Assert.Equal(before, File.ReadAllBytes(zipPath));
    }
}

/*
 * Checks the three combining ways on character strings, Generate's parsing and match-type formats,
 * and a full form run that loads settings, generates, auto-saves and stores settings on close.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelraLix;
using Xunit;
using Zeta.EnterpriseLibrary.Tools.Storage;
using Zeta.EnterpriseLibrary.Windows.Common;

public class Tests
{
    /// <summary>
    /// Joins each char sequence into a string so that results compare against plain string arrays.
    /// </summary>
    private static IEnumerable<string> join(IEnumerable<IEnumerable<char>> result)
    {
        return result.Select(keyword => string.Concat(keyword));
    }

    [Fact]
    public void CombinationsTakeOneOfEachGroupInOrder()
    {
        Assert.Equal(new[] { "ac", "ad", "bc", "bd" }, join(CartesianProduct.Combinations("ab", "cd")));
        Assert.Empty(CartesianProduct.Combinations<char>());
    }

    [Fact]
    public void PermuteGivesEveryOrderAndSkipsByPosition()
    {
        Assert.Equal(new[] { "abc", "acb", "bac", "bca", "cab", "cba" }, join(Permuter.Permute("abc")));
        Assert.Equal(new[] { "a" }, join(Permuter.Permute("a")));
        Assert.Empty(Permuter.Permute(""));
        // "aba" still yields six orders, so equal items are told apart by position and repeated
        // results stay.
        Assert.Equal(6, Permuter.Permute("aba").Count());
    }

    [Fact]
    public void ChooseTakesCountItemsWithRepeats()
    {
        Assert.Equal(new[] { "aa", "ab", "ba", "bb" }, join(Chooser.Choose("ab", 2)));
        // Choosing zero items is expected to give no keywords, not one empty keyword.
        Assert.Empty(Chooser.Choose("ab", 0));
    }

    [Fact]
    public void GenerateReadsGroupsAndWritesMatchTypes()
    {
        Assert.Equal(new[] { "red shoes", "blue shoes" }, MainForm.Generate(" red, ,blue\r\n\r\nshoes\r\n", "Combinations", 0, MatchType.Broad));
        Assert.Equal(new[] { "\"red blue\"", "\"blue red\"" }, MainForm.Generate("red\nblue", "Permutations", 0, MatchType.Phrase));
        Assert.Equal(new[] { "[red]", "[blue]" }, MainForm.Generate("red,blue", "Choose", 1, MatchType.Exact));
    }

    [Fact]
    public void FormGeneratesAutoSavesAndKeepsSettings()
    {
        // A new file under the temp folder keeps this test's settings apart from any other
        // settings file.
        FormHelper.Storage = new PersistentXmlFilePairStorage { FilePath = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")) };
        FormHelper.Storage.PersistValue("Input", "red,blue\r\nshoes");
        FormHelper.Storage.PersistValue("MatchType", "Exact");
        using (MainForm form = new MainForm())
        {
            form.Show();
            // PerformClick runs the whole generate loop before it returns, so the auto-saved file
            // exists after this line.
            form.GenerateButton.PerformClick();
            // Deleting the settings file before Close means the values read back below can only
            // come from what OnFormClosed writes.
            FormHelper.Storage.FilePath.Delete();
            form.Close();
        }

        FileInfo saved = Program.AutoSaveHistoryFolderPath.GetFiles().OrderBy(file => file.LastWriteTime).Last();
        Assert.Equal(new[] { "[red shoes]", "[blue shoes]" }, File.ReadAllLines(saved.FullName));
        Assert.Equal("red,blue\r\nshoes", FormHelper.Storage.RetrieveValue("Input", null));
        // Way was never preset, so it comes from the load default and is then written on close.
        Assert.Equal("Combinations", FormHelper.Storage.RetrieveValue("Way", null));
        Assert.Equal("Exact", FormHelper.Storage.RetrieveValue("MatchType", null));
    }
}

/*
 * Runs the SortedFileList entry point in-process and checks the out.txt it writes into a temporary
 * directory. Helpers create empty files with chosen ages, so results hinge only on names and
 * modification times. Expected output is full paths, each ending in CRLF.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class ProgramTests
{
    readonly string dir = Directory.CreateTempSubdirectory().FullName;

    string Make(string name, int minutesAgo)
    {
        var path = Path.Combine(dir, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, "");
        File.SetLastWriteTime(path, DateTime.Now.AddMinutes(-minutesAgo));
        return path;
    }

    string Run(params string[] args)
    {
        // The argument array is wrapped in an object array so it binds as the entry point's single
        // string[] parameter.
        Assembly.Load("SortedFileList").EntryPoint!.Invoke(null, new object[] { args });
        return File.ReadAllText(Path.Combine(dir, "out.txt"));
    }

    [Fact]
    public void ListsMatchingFilesNewestFirst()
    {
        var old = Make("café.br.brs", 10);
        var recent = Make("sub/b.br.brs", 5);
        Make("c.txt", 1);
        // The subfolder file shows the search recurses, c.txt is newest but filtered out, and 5
        // minutes old sorts before 10.
        Assert.Equal(recent + "\r\n" + old + "\r\n", Run("-D", dir, "-F", "*.br.brs", "-O", "out.txt"));
    }

    [Fact]
    public void ComparisonListsSourcesWithMissingOrOlderCounterpart()
    {
        var newer = Make("a.br.brs", 5);
        Make("a.br", 10);
        Make("b.br.brs", 10);
        Make("b.br", 5);
        var alone = Make("c.br.brs", 20);
        // a.br.brs (5) is newer than a.br (10), b.br.brs is older than its b.br, and c.br.brs has
        // no counterpart; the listed files sort newest first.
        Assert.Equal(newer + "\r\n" + alone + "\r\n", Run("-D", dir, "-O", "out.txt", "-C", ".br.brs|.br"));
    }

    [Fact]
    public void ArgumentRules()
    {
        // -F given last keeps *.br.brs; a one-part -C lists every file; "\out.txt" lands in dir.
        var source = Make("a.br.brs", 10);
        Make("a.br", 5);
        Assert.Equal(source + "\r\n", Run("-D", dir, "-O", "\\out.txt", "-C", ".br.brs", "-F"));
    }
}

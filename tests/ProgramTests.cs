/*
 * Runs the entry point of the assembly holding ExtendedIndexLibrary with command-line arguments,
 * then reads back what it wrote in a fresh temporary folder. Dispose deletes that folder with its
 * contents. Each test builds inputs with PathOf, calls Run, then checks the output files.
 */
using System;
using System.IO;
using System.Text.Json;
using SearchFExtendedIndexLibrary;
using Xunit;

namespace SearchFExtendedIndexMaker.Tests
{
    /// <summary>
    /// Runs the program's own entry point on files made in a temporary folder.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string PathOf(string name)
        {
            return Path.Combine(folder, name);
        }

        private static void Run(params string[] args)
        {
            // The arguments array is wrapped in an object array so that Invoke passes it as the
            // single string[] parameter rather than as separate arguments.
            typeof(ExtendedIndexLibrary).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        [Fact]
        public void FolderModeListsEveryFileInOrder()
        {
            Directory.CreateDirectory(PathOf("f/a"));
            File.WriteAllText(PathOf("f/b.txt"), "");
            File.WriteAllText(PathOf("f/a/z.txt"), "");
            Run("/i", PathOf("f"), PathOf("out.idx"));
            // Full paths come back in ordinal order, so "a/z.txt" sorts before "b.txt".
            Assert.Equal(new[] { PathOf("f/a/z.txt"), PathOf("f/b.txt") }, File.ReadAllLines(PathOf("out.idx")));
        }

        [Fact]
        public void ListModeKeepsMatchingLines()
        {
            File.WriteAllLines(PathOf("list.txt"), new[] { "/x/b.cs", "", "/x/a.txt" });
            Run("/l", PathOf("list.txt"), PathOf("all.idx"));
            // The empty line is dropped in both runs, and the pattern keeps only the path ending
            // in ".cs".
            Run("/l", PathOf("list.txt"), PathOf("cs.idx"), @"\.cs$");
            Assert.Equal(new[] { "/x/a.txt", "/x/b.cs" }, File.ReadAllLines(PathOf("all.idx")));
            Assert.Equal(new[] { "/x/b.cs" }, File.ReadAllLines(PathOf("cs.idx")));
        }

        [Fact]
        public void AppendModeWritesUnionOverFirstInput()
        {
            File.WriteAllLines(PathOf("1.idx"), new[] { "/a", "/c" });
            File.WriteAllLines(PathOf("2.idx"), new[] { "/c", "/B" });
            Run("/a", PathOf("1.idx"), PathOf("2.idx"), PathOf("1.idx"));
            // Ordinal order puts "/B" (66) before "/a" (97), and the duplicate "/c" is kept once
            // even though the output overwrites the first input.
            Assert.Equal(new[] { "/B", "/a", "/c" }, File.ReadAllLines(PathOf("1.idx")));
        }

        [Fact]
        public void JsonModeWritesArrayOfPaths()
        {
            File.WriteAllLines(PathOf("1.idx"), new[] { "/b", "/a" });
            Run("/j", PathOf("1.idx"), PathOf("out.json"));
            Assert.Equal(new[] { "/a", "/b" }, JsonSerializer.Deserialize<string[]>(File.ReadAllText(PathOf("out.json"))));
        }

        [Fact]
        public void MissingArgumentOrUnknownModePrintsUsageAndWritesNothing()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Run();
            Run("/a", PathOf("1.idx"), PathOf("out.idx"));
            Run("/x", PathOf("1.idx"), PathOf("out.idx"));
            // Each of the three runs prints the banner once, so splitting yields four pieces.
            Assert.Equal(3, output.ToString().Split("SearchF Extended Index Maker").Length - 1);
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }
    }
}

/*
 * Command-line front end that picks one of four modes from the first argument and checks that
 * mode's argument count. It then drives a single ExtendedIndexLibrary through load or build steps,
 * ending with a save to the path the mode names. Missing arguments or an unknown mode only print
 * the usage text and return.
 */
using System;
using System.Text.RegularExpressions;
using SearchFExtendedIndexLibrary;

namespace SearchFExtendedIndexMaker
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                ShowUsage();
                return;
            }

            // Mode matching is an exact, case-sensitive string comparison, so "/J" falls through
            // to the default usage branch.
            string mode = args[0];

            ExtendedIndexLibrary library = new ExtendedIndexLibrary();

            switch (mode)
            {
                case "/j":  // JSONで１個のファイルに保存
                    if (args.Length < 3)
                    {
                        ShowUsage();
                        return;
                    }
                    // Load runs before SaveJson so that the JSON output reflects the index read
                    // from args[1].
                    library.Load(args[1]);
                    library.SaveJson(args[2]);
                    break;
                case "/i":  // フォルダーからインデックス作成
                    if (args.Length < 3)
                    {
                        ShowUsage();
                        return;
                    }
                    library.AddFolder(args[1]);
                    library.Save(args[2]);
                    break;
                case "/l": // リストファイル
                    if (args.Length < 3)
                    {
                        ShowUsage();
                        return;
                    }
                    // The optional fourth argument is passed on as the pattern string; without it,
                    // the explicit Regex cast on null selects the Regex-typed overload.
                    if (args.Length >= 4)
                    {
                        library.AddPathListFile(args[1], args[3]);
                    }
                    else
                    {
                        library.AddPathListFile(args[1], (Regex)null);
                    }
                    library.Save(args[2]);
                    break;
                case "/a":  // Append
                    // Append loads the first index, merges the second into it, then saves to the
                    // third path, e.g. /a a.idx b.idx out.idx.
                    if (args.Length < 4)
                    {
                        ShowUsage();
                        return;
                    }
                    library.Load(args[1]);
                    library.MergeFromFile(args[2]);
                    library.Save(args[3]);
                    break;
                default:
                    ShowUsage();
                    return;
            }
        }

        /// <summary>
        /// Arguments beyond those listed here are never checked by Main and are silently ignored.
        /// </summary>
        static void ShowUsage()
        {
            System.Console.WriteLine("SearchF Extended Index Maker");
            System.Console.WriteLine();
            System.Console.WriteLine("  /j <indexFile> <JsonFile>");
            System.Console.WriteLine("      インデックスファイルをJSONファイルで保存");
            System.Console.WriteLine();
            System.Console.WriteLine("  /i <FolderPath> <IndexFile>");
            System.Console.WriteLine("      フォルダーをインデックス化");
            System.Console.WriteLine();
            System.Console.WriteLine("  /l <PathListFile> <IndexFile> [Pattern]");
            System.Console.WriteLine("      パス一覧ファイルからインデックス作成");
            System.Console.WriteLine();
            System.Console.WriteLine("  /a <Index1> <Index2> <OutputIndex>");
            System.Console.WriteLine("      インデックスを結合");
        }
    }
}

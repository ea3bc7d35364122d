using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace SearchFExtendedIndexLibrary
{
    /// <summary>
    /// An index: full paths of files, each once, in ordinal order. Its file is UTF-8 text, one path a line.
    /// </summary>
    public class ExtendedIndexLibrary
    {
        private readonly SortedSet<string> paths = new SortedSet<string>(StringComparer.Ordinal);

        public void Load(string indexFile)
        {
            MergeFromFile(indexFile);
        }

        /// <summary>
        /// The whole file is read before this returns, so the output may be written over it.
        /// </summary>
        public void MergeFromFile(string indexFile)
        {
            AddPathListFile(indexFile, (Regex)null);
        }

        public void Save(string indexFile)
        {
            File.WriteAllLines(indexFile, paths);
        }

        public void SaveJson(string jsonFile)
        {
            File.WriteAllText(jsonFile, JsonSerializer.Serialize(paths));
        }

        public void AddFolder(string folderPath)
        {
            paths.UnionWith(Directory.GetFiles(Path.GetFullPath(folderPath), "*", SearchOption.AllDirectories));
        }

        public void AddPathListFile(string pathListFile, string pattern)
        {
            AddPathListFile(pathListFile, new Regex(pattern));
        }

        /// <summary>
        /// Each non-empty line is a path; with a pattern only the lines it matches are added.
        /// </summary>
        public void AddPathListFile(string pathListFile, Regex pattern)
        {
            foreach (string line in File.ReadAllLines(pathListFile))
            {
                if (line.Length > 0 && (pattern == null || pattern.IsMatch(line)))
                {
                    paths.Add(line);
                }
            }
        }
    }
}

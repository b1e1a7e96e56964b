using System;
using System.Linq;
using System.Text;
using System.IO;

namespace SortedFileList
{
    class Program
    {
        static void Main(string[] args)
        {
            string SourceDir = "C:\\Work\\RALNONO\\Dev";
            string SourceSpec = "*.br.brs";
            string OutputFile = "(import)\\brsfiles";
            string[] Comp = new string[] { };

            // Each flag takes the next argument as its value; a flag given last with no value is
            // ignored and the default stays.
            if (args.Contains("-D") && args.Length > (Array.IndexOf(args, "-D") + 1))
            {
                SourceDir = args[Array.IndexOf(args, "-D") + 1].TrimEnd('\\');
            }
            if (args.Contains("-F") && args.Length > (Array.IndexOf(args, "-F") + 1))
            {
                SourceSpec = args[Array.IndexOf(args, "-F") + 1];
            }
            if (args.Contains("-O") && args.Length > (Array.IndexOf(args, "-O") + 1))
            {
                // Leading backslashes are stripped so Path.Combine keeps the output under
                // SourceDir instead of treating it as rooted.
                OutputFile = args[Array.IndexOf(args, "-O") + 1].TrimStart('\\');
            }
            if (args.Contains("-C") && args.Length > (Array.IndexOf(args, "-C") + 1))
            {
                // Comparison mode needs exactly two parts, as in "old|new"; any other count lists
                // every file.
                Comp = args[Array.IndexOf(args, "-C") + 1].Split('|');
            }
            
            // The search recurses into every subfolder, so the output file (written under
            // SourceDir) can itself match SourceSpec on a later run if its name fits the pattern.
            var files = Directory.GetFiles(SourceDir, SourceSpec, SearchOption.AllDirectories);
            files = files.OrderByDescending(f => File.GetLastWriteTime(f)).ToArray();
            using (var stream = new FileStream(Path.Combine(SourceDir, OutputFile), FileMode.Create, FileAccess.Write))
            {
                foreach (var file in files)
                {
                    if (Comp.Length == 2)
                    {
                        // Replace swaps every occurrence of Comp[0] in the full path, not only the
                        // extension; a derived path that doesn't exist means the source is always
                        // listed.
                        string newfile = file.Replace(Comp[0], Comp[1]);
                        if (File.Exists(newfile))
                        {
                            if (File.GetLastWriteTime(file) > File.GetLastWriteTime(newfile))
                            {
                                var data = Path.GetFullPath(file) + "\r\n";
                                stream.Write(Encoding.UTF8.GetBytes(data));
                            }
                        }
                        else
                        {
                            var data = Path.GetFullPath(file) + "\r\n";
                            stream.Write(Encoding.UTF8.GetBytes(data));
                        }
                    }
                    else
                    {
                        var data = Path.GetFullPath(file) + "\r\n";
                        stream.Write(Encoding.UTF8.GetBytes(data));
                    }
                }
            }
        }
    }
}

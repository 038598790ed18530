using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Program.Tests
{
    /// <summary>
    /// Shared by every test: the code-pages encodings (GB2312) and the repository's folder.
    /// </summary>
    internal static class TestSetup
    {
        [ModuleInitializer]
        internal static void RegisterEncodings()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>The folder that holds Program.sln.</summary>
        internal static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Program.sln")))
                    dir = dir.Parent;
                return dir?.FullName ?? throw new DirectoryNotFoundException("Program.sln not found");
            }
        }

        /// <summary>A new empty folder for one test.</summary>
        internal static string NewTempFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "ProgramTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}

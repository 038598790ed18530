/*
 * Provides helpers that every test shares. A module initializer registers the code-pages encodings
 * before any test runs. RepoRoot finds the repository by walking up from the test binaries, and
 * NewTempFolder gives each test its own folder. ToBytes marshals structs into the byte layout of a
 * record file, and WithHeader puts a 20-byte version line in front of the records.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace Program.Tests
{
    /// <summary>
    /// Shared by every test: the code-pages encodings (GB2312) and the repository's folder.
    /// </summary>
    internal static class TestSetup
    {
        /// <summary>
        /// Runs once when the assembly loads; without it Encoding.GetEncoding("GB2312") throws on
        /// .NET Core.
        /// </summary>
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
                // Stops at the file-system root, where Parent is null, and then throws.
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

        internal static byte[] ToBytes<T>(params T[] records)
        {
            // Marshal.SizeOf gives the unmanaged size, which follows the struct's layout and
            // marshalling attributes, not the managed size.
            int size = Marshal.SizeOf(typeof(T));
            var bytes = new byte[size * records.Length];
            // One unmanaged buffer is reused for every record and freed once at the end.
            IntPtr p = Marshal.AllocHGlobal(size);
            for (int i = 0; i < records.Length; i++)
            {
                Marshal.StructureToPtr(records[i], p, false);
                Marshal.Copy(p, bytes, i * size, size);
            }
            Marshal.FreeHGlobal(p);
            return bytes;
        }

        /// <summary>A "VERx" header line padded to 20 bytes, then the records.</summary>
        internal static byte[] WithHeader(string version, byte[] records)
        {
            // The rest of the 20 bytes stays zero; for "1.0" the line "VER1.0\r\n" takes 8 bytes
            // and 12 zeros follow, so readers skip exactly 20.
            var header = new byte[20];
            Encoding.ASCII.GetBytes("VER" + version + "\r\n").CopyTo(header, 0);
            return header.Concat(records).ToArray();
        }
    }
}

/*
 * Runs the shipped QRCodeCreator.exe under mono with text, width, height and output path, and
 * checks what it prints and writes. A valid call must print "1" and leave a 200 by 200 JPEG whose
 * decoded content has "&" turned into CRLF. A width that is not a number must print "0" and create
 * no file. Decoding goes through the zbarimg command-line tool.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Program.Tests
{
    /// <summary>001: QRCodeCreator.exe TEXT WIDTH HEIGHT OUTFILE, run under mono as it ships.</summary>
    public class QRCodeCreatorTests
    {
        private static (string stdout, int exitCode) Run(params string[] args)
        {
            string exe = Path.Combine(TestSetup.RepoRoot, "001_QRCodeCreator", "bin", "Debug", "net48", "QRCodeCreator.exe");
            var info = new ProcessStartInfo("mono") { RedirectStandardOutput = true, UseShellExecute = false };
            // ArgumentList passes each value as its own argument, so text holding "&" or Chinese
            // characters reaches the exe unsplit.
            info.ArgumentList.Add(exe);
            foreach (var a in args)
                info.ArgumentList.Add(a);
            using (var p = Process.Start(info))
            {
                // Standard output is read to the end before WaitForExit, so a child that fills the
                // pipe cannot block both processes.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return (output, p.ExitCode);
            }
        }

        [Fact]
        public void WritesJpegThatDecodesToTextWithLineBreak()
        {
            string file = Path.Combine(TestSetup.NewTempFolder(), "q.jpg");

            var (stdout, _) = Run("hello&中文", "200", "200", file);

            Assert.Equal("1", stdout);
            byte[] bytes = File.ReadAllBytes(file);
            // 0xFF 0xD8 is the JPEG start-of-image marker.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, bytes[..2]);
            using (var image = System.Drawing.Image.FromFile(file))
            {
                Assert.Equal(200, image.Width);
                Assert.Equal(200, image.Height);
            }
            // --raw makes zbarimg print only the decoded data, without a symbol-type prefix.
            var zbar = new ProcessStartInfo("zbarimg", "--quiet --raw \"" + file + "\"") { RedirectStandardOutput = true, UseShellExecute = false };
            using (var p = Process.Start(zbar))
            {
                string decoded = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal("hello\r\n中文\n", decoded);
            }
        }

        [Fact]
        public void WidthThatIsNotANumberPrintsZeroAndWritesNothing()
        {
            string file = Path.Combine(TestSetup.NewTempFolder(), "q.jpg");

            // Only the printed result is checked; the exit code is discarded.
            var (stdout, _) = Run("hello", "wide", "200", file);

            Assert.Equal("0", stdout);
            Assert.False(File.Exists(file));
        }
    }
}

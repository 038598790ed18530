/*
 * A command-line tool that takes four arguments (text, width, height and output path), encodes the
 * text as a UTF-8 QR code with ZXing's BarcodeWriter, and writes the image to the path as JPEG
 * bytes. It reports its result only on standard output: "1" after the file is written, or "0" for
 * a wrong argument count, empty text or path, a non-integer size, or any exception while
 * generating.
 */
using System;
using System.IO;
using System.Linq;
using ZXing;
using ZXing.QrCode;
using System.Drawing;
using System.Drawing.Imaging;


namespace QRCodeCreator
{
    class Program
    {
        static void Main(string[] args)
        {
            string content;
            int width = 0;
            int height = 0;
            string fileName;

            if (args.Length != 4)
            {
                Console.Write("0");
                return;
            }
            if (string.IsNullOrEmpty(args[0]))
            {
                Console.Write("0");
                return;
            }
            if (!int.TryParse(args[1], out width))
            {
                Console.Write("0");
                return;
            }
            if (!int.TryParse(args[2], out height))
            {
                Console.Write("0");
                return;
            }
            if (string.IsNullOrEmpty(args[3]))
            {
                Console.Write("0");
                return;
            }
            // Each '&' becomes a CRLF line break, so "a&b" is encoded as two lines.
            content = args[0].Replace("&","\r\n");
            fileName = args[3];
            // Any exception from encoding or writing the file is caught and reported as "0".
            try
            {
                GenerateQRCode(content, width, height, fileName);
                Console.Write("1");
            }
            catch
            {
                Console.Write("0");
            }

        }

        public static void GenerateQRCode(string data, int width, int height, string fileName)
        {
            var barcodeWriter = new BarcodeWriter();
            barcodeWriter.Format = BarcodeFormat.QR_CODE;

            var encodingOptions = new QrCodeEncodingOptions();
            encodingOptions.CharacterSet = "UTF-8";
            encodingOptions.Height = height;
            encodingOptions.Width = width;
            // Sets a quiet border of 2 modules around the code.
            encodingOptions.Margin = 2;
            barcodeWriter.Options = encodingOptions;

            var bmp = barcodeWriter.Write(data);
            System.IO.File.WriteAllBytes(fileName, bitmapToByteArray(bmp));

        }

        private static byte[] bitmapToByteArray(Bitmap bitmap)
        {
            MemoryStream ms = new MemoryStream();            
            // The image is always saved as JPEG, whatever extension fileName has.
            bitmap.Save(ms, ImageFormat.Jpeg);
            return ms.ToArray();
        }
    }

}

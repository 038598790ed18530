/*
 * Checks the record types that the interface reads, and the Excel templates embedded in its
 * assembly. Each test builds a ChuliZongbiao struct of one layout (headerless, 1.0 or 2.0) by
 * setting fields through reflection, then marshals it with TestSetup.ToBytes. The bytes go through
 * the view model's private static ByteToStruct, reached by reflection, and then
 * ChuliZongbiaoClass.GetObject. The tests check the resulting text and list values, the null
 * result for bytes too short for the layout, and which rows and cells exist in each embedded
 * template.
 */
extern alias Zongbiao;

using System;
using System.Linq;
using System.Reflection;
using System.Text;
using NPOI.HSSF.UserModel;
using Xunit;
using ChuliZongbiaoClass = Zongbiao::TORVARIA.ChuliZongbiaoClass;
using ChuliZongbiaoStruct = Zongbiao::TORVARIA.ChuliZongbiaoStruct;
using ChuliZongbiaoStruct_1_0 = Zongbiao::TORVARIA.ChuliZongbiaoStruct_1_0;
using ChuliZongbiaoStruct_2_0 = Zongbiao::TORVARIA.ChuliZongbiaoStruct_2_0;
using MainWindowViewModel = Zongbiao::TORVARIA.MainWindowViewModel;
using String20 = Zongbiao::TORVARIA.String20;
using String8 = Zongbiao::TORVARIA.String8;

namespace Program.Tests
{
    /// <summary>002 总表接口: the records both interfaces read, and the embedded templates.</summary>
    public class ZongbiaoInterfaceTests
    {
        /// <summary>
        /// Works only because TestSetup's module initializer has registered the code-pages
        /// provider.
        /// </summary>
        private static readonly Encoding Gb2312 = Encoding.GetEncoding("GB2312");

        /// <summary>
        /// The array is zero-filled and the text is copied to its start; text longer than size
        /// makes CopyTo throw.
        /// </summary>
        private static byte[] Text(string text, int size)
        {
            var bytes = new byte[size];
            Gb2312.GetBytes(text).CopyTo(bytes, 0);
            return bytes;
        }

        /// <summary>Sets the named fields; a byte[] field takes GB2312 text, a string field ASCII text.</summary>
        private static T Record<T>(params (string name, object value)[] values) where T : struct
        {
            // The struct is boxed once so that each SetValue changes the same box; passing a T
            // would change a temporary copy each time.
            object s = new T();
            foreach (var (name, value) in values)
            {
                FieldInfo field = typeof(T).GetField(name);
                // A byte[] field's length comes from its MarshalAs SizeConst, so the array matches
                // the marshalled layout exactly.
                if (field.FieldType == typeof(byte[]))
                    field.SetValue(s, Text((string)value, field.GetCustomAttribute<System.Runtime.InteropServices.MarshalAsAttribute>().SizeConst));
                else
                    field.SetValue(s, value);
            }
            return (T)s;
        }

        private static String20[] Entries20(params string[] entries)
        {
            // Always 26 entries; those beyond the given ones are all zero bytes.
            return Enumerable.Range(0, 26).Select(i => new String20 { Bytes = Text(i < entries.Length ? entries[i] : "", 20) }).ToArray();
        }

        private static String8[] Entries8(int count)
        {
            // Entries read "k0" up to "k" plus count minus one, each in 8 bytes.
            return Enumerable.Range(0, count).Select(i => new String8 { Bytes = Text("k" + i, 8) }).ToArray();
        }

        /// <summary>The view model's own ByteToStruct, as the jobs call it.</summary>
        private static T ByteToStruct<T>(byte[] bytes)
        {
            var method = typeof(MainWindowViewModel).GetMethod("ByteToStruct", BindingFlags.NonPublic | BindingFlags.Static);
            return (T)method.Invoke(null, new object[] { bytes, typeof(T) });
        }

        [Fact]
        public void HeaderlessRecordGivesTheValuesWritten()
        {
            // Midu is given with a leading space, so the expected "1.95" shows the reader trims
            // it.
            var record = Record<ChuliZongbiaoStruct>(("GongchengBianhao", "P1"), ("TuyangBianhao", "ZK2-12"), ("ZuankongBianhao", "ZK2"),
                ("Hanshuilv", "25.1"), ("Midu", " 1.95"), ("ZizhongYali", "120"),
                ("KefenLijingHanliang", Entries20("～20:1.5:", "20～2:3.0:")), ("YasuoMoliang", Entries20("Po～Po+0.1:5.2:", "Po～Po+0.2:6.1:")));

            var zongbiao = ChuliZongbiaoClass.GetObject(ByteToStruct<ChuliZongbiaoStruct>(TestSetup.ToBytes(record)));

            Assert.Equal("P1", zongbiao.GongchengBianhao);
            Assert.Equal("25.1", zongbiao.Hanshuilv);
            Assert.Equal("1.95", zongbiao.Midu);
            Assert.Equal("120", zongbiao.ZizhongYali);
            Assert.Equal("", zongbiao.GongchengMingcheng);
            // All 26 slots of KefenLijingHanliang stay in the list, so entries are found by their
            // prefix rather than by index.
            Assert.Equal(26, zongbiao.KefenLijingHanliang.Count);
            Assert.Equal("3.0", zongbiao.KefenLijingHanliang.Find(s => s.StartsWith("20～2:")).Split(':')[1]);
            Assert.Equal("6.1", zongbiao.YasuoMoliang.Find(s => s.StartsWith("Po～Po+0.2:")).Split(':')[1]);
            // KeliZucheng and YuanshiShujuShiyanYali were never set, and they come back as empty
            // lists.
            Assert.Empty(zongbiao.KeliZucheng);
            Assert.Empty(zongbiao.YuanshiShujuShiyanYali);
            // The ids are split into a text prefix and a trailing number: "ZK2" gives ("ZK", 2)
            // and "ZK2-12" gives ("ZK2-", 12).
            Assert.Equal(("ZK", 2, "ZK2-", 12), (zongbiao.ZuankongBianhao_Title, zongbiao.ZuankongBianhao_Num, zongbiao.TuyangBianhao_Title, zongbiao.TuyangBianhao_Number));
        }

        [Fact]
        public void Ver10RecordKeepsEverySlotOfItsLists()
        {
            var record = Record<ChuliZongbiaoStruct_1_0>(("GongchengBianhao", "P1"), ("GuifanMingcheng1", "GB50021"),
                ("KeliZucheng", Entries8(15)), ("GujieYasuoXishu", Entries8(16)), ("GujieYasuoMoliang", Entries8(16)));
            byte[] file = TestSetup.WithHeader("1.0", TestSetup.ToBytes(record));

            var zongbiao = ChuliZongbiaoClass.GetObject(ByteToStruct<ChuliZongbiaoStruct_1_0>(file.Skip(20).ToArray()));

            // 8164 is the 20-byte header plus one 1.0 record of 8144 bytes.
            Assert.Equal(8164, file.Length);
            Assert.Equal("GB50021", zongbiao.GuifanMingcheng1);
            Assert.Equal(Enumerable.Range(0, 15).Select(i => "k" + i), zongbiao.KeliZucheng);
            Assert.Equal(16, zongbiao.GujieYasuoXishu.Count);
            // GujieCv was never set, yet it holds 8 entries.
            Assert.Equal(8, zongbiao.GujieCv.Count);
        }

        [Fact]
        public void Ver20RecordDecodesGb2312TextAndKeepsTheOrderTheFixUpNeeds()
        {
            var record = Record<ChuliZongbiaoStruct_2_0>(("GongchengBianhao", "P2"), ("GongchengMingcheng", "某工程"), ("TuyangDingming1", "粉质黏土"),
                ("Midu", "1.90"), ("KeliZucheng", Entries8(16)), ("GujieYasuoXishu", Entries8(17)), ("GujieYasuoMoliang", Entries8(17)),
                ("YuanshiShujuShiyanYali", Enumerable.Range(0, 26).Select(i => new String8 { Bytes = Text(i < 2 ? (100 * (i + 1)).ToString() : "", 8) }).ToArray()));
            byte[] file = TestSetup.WithHeader("2.0", TestSetup.ToBytes(record));

            var zongbiao = ChuliZongbiaoClass.GetObject(ByteToStruct<ChuliZongbiaoStruct_2_0>(file.Skip(20).ToArray()));

            // 8606 is the 20-byte header plus one 2.0 record of 8586 bytes.
            Assert.Equal(8606, file.Length);
            Assert.Equal("某工程", zongbiao.GongchengMingcheng);
            Assert.Equal("粉质黏土", zongbiao.TuyangDingming1);
            Assert.Equal("1.90", zongbiao.Midu);
            // The job drops the two entries before the last and moves the last of 17 to index 2.
            Assert.Equal(16, zongbiao.KeliZucheng.Count);
            // "k16" is the seventeenth entry written by Entries8(17).
            Assert.Equal("k16", zongbiao.GujieYasuoMoliang.Last());
            Assert.Equal(new[] { "100", "200" }, zongbiao.YuanshiShujuShiyanYali.Take(2));
        }

        [Fact]
        public void RecordShorterThanItsLayoutGivesNull()
        {
            var method = typeof(MainWindowViewModel).GetMethod("ByteToStruct", BindingFlags.NonPublic | BindingFlags.Static);

            // 7215 bytes is less than this layout needs, and ByteToStruct answers with null
            // instead of throwing.
            Assert.Null(method.Invoke(null, new object[] { new byte[7215], typeof(ChuliZongbiaoStruct) }));
        }

        [Theory]
        [InlineData("北勘院接口模板.xls", 1)]
        [InlineData("三航院接口模板.xls", 1)]
        [InlineData("三航院接口模板2.xls", 4)]
        public void EmbeddedTemplatesHoldTheCellsTheJobsRead(string name, int sheets)
        {
            // Resources are named "TORVARIA." followed by the file name.
            using (var stream = typeof(MainWindowViewModel).Assembly.GetManifestResourceStream("TORVARIA." + name))
            {
                var workbook = new HSSFWorkbook(stream);

                Assert.Equal(sheets, workbook.NumberOfSheets);
                var sheet = workbook.GetSheetAt(0);
                // The first template only needs cells 0 and 11 of row 2.
                if (name.StartsWith("北勘院"))
                {
                    Assert.NotNull(sheet.GetRow(2).GetCell(0));
                    Assert.NotNull(sheet.GetRow(2).GetCell(11));
                    return;
                }
                // Rows 0 to 40 of the first sheet must exist, because GetRow returns null for a
                // row the file does not hold.
                Assert.All(Enumerable.Range(0, 41), r => Assert.NotNull(sheet.GetRow(r)));
                Assert.NotNull(sheet.GetRow(5).GetCell(166));
                for (int i = 0; i < sheets; i++)
                {
                    // Every sheet must hold cell 1 in rows 1 and 2.
                    Assert.NotNull(workbook.GetSheetAt(i).GetRow(1).GetCell(1));
                    Assert.NotNull(workbook.GetSheetAt(i).GetRow(2).GetCell(1));
                }
                if (sheets == 4)
                {
                    // The four-sheet template also needs cell 39 of row 5 on its second sheet and
                    // rows 0 to 39 on its fourth.
                    Assert.NotNull(workbook.GetSheetAt(1).GetRow(5).GetCell(39));
                    Assert.All(Enumerable.Range(0, 40), r => Assert.NotNull(workbook.GetSheetAt(3).GetRow(r)));
                }
            }
        }
    }
}

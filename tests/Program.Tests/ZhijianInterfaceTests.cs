/*
 * Builds version 1.0 direct-shear records as ZhijianStruct_1_0 values and marshals them behind a
 * "VER1.0" header. The tests pass the bytes after the header to ByteToStruct and each struct to
 * ZhijianClass.GetObject, then check the fields that come back. They also check that a byte array
 * one byte short of a record yields no records.
 */
extern alias Zhijian;

using System;
using System.Linq;
using Xunit;
using ZhijianClass = Zhijian::TORVARIA.ZhijianClass;
using ZhijianStruct_1_0 = Zhijian::TORVARIA.ZhijianStruct_1_0;

namespace Program.Tests
{
    /// <summary>005 直剪接口: the .dat records that ToInterface1 reads.</summary>
    public class ZhijianInterfaceTests
    {
        /// <summary>
        /// The reading array is always given 55 slots and only the first readings.Length of them
        /// are filled; CaijiShujuShu holds how many readings are real.
        /// </summary>
        private static ZhijianStruct_1_0 Record(string sample, int end, int method, float load, params float[] readings)
        {
            var s = new ZhijianStruct_1_0
            {
                GongchengBianhao = "P1",
                ZuankongBianhao = "ZK1",
                ShiyangBianhao = sample,
                ShiyangBianhaoEnd = end,
                ShiyanFangfa = method,
                ShiyanRiqi = "2019-05-06 07:08:09",
                ChuizhiYali = load,
                LianglihuanXishu = 1.5f,
                JianqieSulv = 0.8f,
                CaijiShijian = 30,
                CaijiShujuShu = readings.Length,
                CaijiShuju = new float[55]
            };
            // The readings are copied into the front of the 55 slots, in the order given.
            readings.CopyTo(s.CaijiShuju, 0);
            return s;
        }

        [Fact]
        public void Ver10FileGivesItsRecordsBack()
        {
            // Methods 2 and 4 are the codes checked below against the enum values 固结快剪 and 反复剪.
            byte[] file = TestSetup.WithHeader("1.0", TestSetup.ToBytes(Record("S3", 1, 2, 100, 0.1f, 0.2f), Record("S4", 2, 4, 200, 0.3f)));

            // Skip(20) removes the header that WithHeader adds, so ByteToStruct sees whole records
            // only.
            var records = Zhijian::TORVARIA.StructToObjectClass<ZhijianStruct_1_0>.ByteToStruct(file.Skip(20).ToArray())
                .Select(ZhijianClass.GetObject).ToList();

            Assert.Equal(2, records.Count);
            Assert.Equal(ZhijianClass.SHIYANFANGFA.固结快剪, records[0].ShiyanFangfa);
            Assert.Equal(ZhijianClass.SHIYANFANGFA.反复剪, records[1].ShiyanFangfa);
            Assert.Equal(new[] { "P1", "P1" }, records.Select(r => r.GongchengBianhao));
            Assert.Equal(new[] { "S3", "S4" }, records.Select(r => r.ShiyangBianhaoReal));
            Assert.Equal(new[] { 1, 2 }, records.Select(r => r.ShiyangBianhaoEnd));
            Assert.Equal(new[] { 100f, 200f }, records.Select(r => r.ChuizhiYali));
            // Only two values come back although 55 slots were written, so GetObject keeps just
            // CaijiShujuShu readings.
            Assert.Equal(new[] { 0.1f, 0.2f }, records[0].CaijiShuju);
            Assert.Equal(new[] { 0.3f }, records[1].CaijiShuju);
            Assert.Equal("ZK1", records[0].ZuankongBianhao);
            // The date text is parsed into a DateTime down to the second.
            Assert.Equal(new DateTime(2019, 5, 6, 7, 8, 9), records[0].ShiyanRiqi);
            Assert.Equal(1.5f, records[0].LianglihuanXishu);
        }

        [Fact]
        public void FileShorterThanOneRecordGivesNoRecord()
        {
            byte[] file = TestSetup.ToBytes(Record("S3", 1, 1, 100, 0.1f));

            // One missing byte drops the whole record rather than padding it.
            Assert.Empty(Zhijian::TORVARIA.StructToObjectClass<ZhijianStruct_1_0>.ByteToStruct(file.Take(file.Length - 1).ToArray()));
        }
    }
}

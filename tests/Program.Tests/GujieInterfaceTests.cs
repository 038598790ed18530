/*
 * Checks that the 003 固结 readers turn fixed-size records back into GujieClass objects, both for
 * the headerless older layout and for the "1.0" layout that has a header. Record fills every field
 * of a record struct by reflection with the same two-step test. TestSetup.ToBytes packs the
 * records into a file, StructToObjectClass.ByteToStruct splits it back into structs, and
 * GujieClass.GetObject converts each one. AssertTest then checks that the arrays are cut to the
 * step count and to each step's reading count, that the codes become enum members, and that the
 * date text and the seconds become DateTime and TimeSpan.
 */
extern alias Gujie;

using System;
using System.Linq;
using Xunit;
using GujieClass = Gujie::TORVARIA.GujieClass;
using GujieStruct_0_0 = Gujie::TORVARIA.GujieStruct_0_0;
using GujieStruct_1_0 = Gujie::TORVARIA.GujieStruct_1_0;

namespace Program.Tests
{
    /// <summary>003 固结接口: the .dat records that ToInterface1 and ToInterface2 read.</summary>
    public class GujieInterfaceTests
    {
        /// <summary>
        /// A test with two load steps: 50 kPa (readings 0.1, 0.2 at 6 s, 60 s; stable) and
        /// 100 kPa (reading 0.3 at 6 s). Both record versions have the same fields.
        /// </summary>
        private static T Record<T>(string sample, int method, int loess) where T : struct
        {
            // The struct is boxed once so that each FieldInfo.SetValue writes into the same
            // object. If the variable were typed T, every SetValue call would change a fresh boxed
            // copy, and the record would come back empty.
            object s = new T();
            bool older = typeof(T) == typeof(GujieStruct_0_0);
            // The older layout holds 12 steps of 20 readings, and the 1.0 layout holds 16 steps of
            // 30, so the arrays must be exactly these sizes to match the structs' fixed fields.
            int steps = older ? 12 : 16;
            int perStep = older ? 20 : 30;
            var yali = new float[steps];
            var readings = new float[steps * perStep];
            var times = new int[steps * perStep];
            var counts = new int[steps];
            yali[0] = 50; yali[1] = 100;
            // Readings and times are flat arrays with perStep slots for each step. Index perStep
            // is therefore the first reading of step 1 (20 in the older layout, 30 in the newer).
            readings[0] = 0.1f; readings[1] = 0.2f; readings[perStep] = 0.3f;
            times[0] = 6; times[1] = 60; times[perStep] = 6;
            // Step 0 has two readings and step 1 has one, so GetObject should give CaijiShuju[0] =
            // {0.1, 0.2} and CaijiShuju[1] = {0.3}.
            counts[0] = 2; counts[1] = 1;
            var values = new (string, object)[]
            {
                ("GongchengBianhao", "ab1"), ("ZuankongBianhao", "ZK1"), ("ShiyangBianhao", sample), ("ShebeiTaihao", 7),
                ("Tongdaohao", 3), ("KaituFangxiang", true), ("ShiyangMianji", false), ("ShiyanFangfa", method),
                ("HuangtuShuangxianTezheng", loess), ("ShiyanRiqi", "2019-05-06 07:08:09"), ("YaliJishu", 2), ("Yali", yali),
                ("YiqiBianxingliang", new float[steps]), ("WendingShuju", Enumerable.Repeat(0.25f, steps).ToArray()),
                ("WendingShujuShijian", Enumerable.Repeat(86400, steps).ToArray()), ("Panwen", new[] { true }.Concat(new bool[steps - 1]).ToArray()),
                ("CaijiShujuShu", counts), ("CaijiShuju", readings), ("CaijiShijian", times)
            };
            // Field names must match the struct exactly; a misspelt name makes GetField return
            // null and the call throw.
            foreach (var (name, value) in values)
                typeof(T).GetField(name).SetValue(s, value);
            return (T)s;
        }

        private static void AssertTest(GujieClass g, string sample, GujieClass.SHIYANFANGFA method, GujieClass.HUANGTUTEZHENG loess)
        {
            Assert.Equal("ab1", g.GongchengBianhao);
            Assert.Equal(sample, g.ShiyangBianhao);
            Assert.Equal("ZK1", g.ZuankongBianhao);
            Assert.Equal(7, g.ShebeiTaihao);
            Assert.Equal(3, g.Tongdaohao);
            Assert.True(g.KaituFangxiang);
            Assert.False(g.ShiyangMianji);
            Assert.Equal(method, g.ShiyanFangfa);
            Assert.Equal(loess, g.HuangtuShuangxianTezheng);
            Assert.Equal(new DateTime(2019, 5, 6, 7, 8, 9), g.ShiyanRiqi);
            // YaliJishu is 2, so the 12- or 16-entry arrays (pressures, stable readings, 判稳 flags,
            // zero corrections) each come back with 2 entries.
            Assert.Equal(new[] { 50f, 100f }, g.Yali);
            Assert.Equal(new[] { 0.1f, 0.2f }, g.CaijiShuju[0]);
            Assert.Equal(new[] { 0.3f }, g.CaijiShuju[1]);
            Assert.Equal(new[] { 6, 60 }, g.CaijiShijian[0]);
            Assert.Equal(new[] { true, false }, g.Panwen);
            // The stored 86400 seconds becomes TimeSpan.FromDays(1).
            Assert.Equal(TimeSpan.FromDays(1), g.WendingShujuShijian[0]);
            Assert.Equal(2, g.YiqiBianxingliang.Count);
            Assert.Equal(new[] { 0.25f, 0.25f }, g.WendingShuju);
        }

        [Fact]
        public void HeaderlessFileGivesItsTestsBack()
        {
            // Method codes 1 and 3 give 标准固结 and 黄土单线, and loess codes 0 and 4 give 非黄土 and 黄双水下.
            byte[] file = TestSetup.ToBytes(Record<GujieStruct_0_0>("S3", 1, 0), Record<GujieStruct_0_0>("S4", 3, 4));

            var tests = Gujie::TORVARIA.StructToObjectClass<GujieStruct_0_0>.ByteToStruct(file).Select(GujieClass.GetObject).ToList();

            Assert.Equal(2, tests.Count);
            AssertTest(tests[0], "S3", GujieClass.SHIYANFANGFA.标准固结, GujieClass.HUANGTUTEZHENG.非黄土);
            AssertTest(tests[1], "S4", GujieClass.SHIYANFANGFA.黄土单线, GujieClass.HUANGTUTEZHENG.黄双水下);
        }

        [Fact]
        public void Ver10FileGivesItsTestsBack()
        {
            byte[] file = TestSetup.WithHeader("1.0", TestSetup.ToBytes(Record<GujieStruct_1_0>("S3", 2, 3), Record<GujieStruct_1_0>("S5", 1, 0)));

            // The reader is handed the bytes after the first 20, which are the header that
            // WithHeader puts before the records. Codes 2 and 3 give 快速固结 and 黄双水上.
            var tests = Gujie::TORVARIA.StructToObjectClass<GujieStruct_1_0>.ByteToStruct(file.Skip(20).ToArray()).Select(GujieClass.GetObject).ToList();

            Assert.Equal(2, tests.Count);
            AssertTest(tests[0], "S3", GujieClass.SHIYANFANGFA.快速固结, GujieClass.HUANGTUTEZHENG.黄双水上);
            AssertTest(tests[1], "S5", GujieClass.SHIYANFANGFA.标准固结, GujieClass.HUANGTUTEZHENG.非黄土);
        }
    }
}

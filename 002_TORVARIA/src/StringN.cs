using System.Runtime.InteropServices;

namespace TORVARIA
{
    // Fixed-size text elements of the ByValArray fields: N bytes of GB2312 text, NUL-padded.
    // ToString gives the text up to the first NUL, trimmed.

    public struct String5
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)] public byte[] Bytes;
        public override string ToString() { return ChuliZongbiaoClass.GetString(Bytes); }
    }

    public struct String6
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public byte[] Bytes;
        public override string ToString() { return ChuliZongbiaoClass.GetString(Bytes); }
    }

    public struct String8
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] public byte[] Bytes;
        public override string ToString() { return ChuliZongbiaoClass.GetString(Bytes); }
    }

    public struct String10
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public byte[] Bytes;
        public override string ToString() { return ChuliZongbiaoClass.GetString(Bytes); }
    }

    public struct String19
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 19)] public byte[] Bytes;
        public override string ToString() { return ChuliZongbiaoClass.GetString(Bytes); }
    }

    public struct String20
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)] public byte[] Bytes;
        public override string ToString() { return ChuliZongbiaoClass.GetString(Bytes); }
    }

    public struct String30
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)] public byte[] Bytes;
        public override string ToString() { return ChuliZongbiaoClass.GetString(Bytes); }
    }
}

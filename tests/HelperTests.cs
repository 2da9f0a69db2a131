/*
 * Checks the byte, crypto, text, network, time, cookie and enum helpers against fixed expected
 * outputs and round trips. The network cases use loopback TCP, ping and the shell commands echo
 * and sh, so the test machine needs those available.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using ns_common;
using ns_zenroDorTool;
using Xunit;

namespace ns_zenroDorTool.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Pack = 1 removes padding, so the struct is 1 + 2 + 4 = 7 bytes in field order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct Frame
        {
            public byte head;
            public ushort id;
            public int value;
        }

        [Fact]
        public void BytesHelpers()
        {
            byte[] hex = bytes_unitls.strToToHexByte("0A 0b FF");
            Assert.Equal(new byte[] { 0x0A, 0x0B, 0xFF }, hex);
            // The three formats are 0x-prefixed and comma-joined, bare and space-joined, or
            // decimal with a trailing space that decStringToBytes accepts back.
            Assert.Equal("0x0A,0x0B,0xFF", bytes_unitls.byteToHexStr(hex));
            Assert.Equal("0A 0B FF", bytes_unitls.byteToHexStr_nox(hex));
            Assert.Equal("10 11 255 ", bytes_unitls.byteToDecString(hex));
            Assert.Equal(hex, bytes_unitls.decStringToBytes("10 11 255"));
            Assert.Equal(hex, bytes_unitls.decStringToBytes(bytes_unitls.byteToDecString(hex)));
            Assert.Empty(bytes_unitls.decStringToBytes(bytes_unitls.byteToDecString(new byte[0])));
            // A lone hex digit is read as its own value, so F gives 0x0F.
            Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0F }, bytes_unitls.strToToHexByte("0A 0B F"));

            // The plain converters are little-endian, so 0x01020304 becomes 4, 3, 2, 1; the BigEnd
            // variants give 1, 2, 3, 4.
            Assert.Equal(new byte[] { 4, 3, 2, 1 }, bytes_unitls.inttobytes(0x01020304));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, bytes_unitls.inttobytesBigEnd(0x01020304));
            Assert.Equal(-123456, bytes_unitls.bytestoint(bytes_unitls.inttobytes(-123456)));
            Assert.Equal(-123456, bytes_unitls.bytestoBigEndint(bytes_unitls.inttobytesBigEnd(-123456)));
            Assert.Equal(new byte[] { 0xFE, 0x01 }, bytes_unitls.ushortToBytes(0x01FE));
            Assert.Equal(0xFE01, bytes_unitls.bytesToUshort(bytes_unitls.ushortToBytes(0xFE01)));
            Assert.Equal(0xFE01, bytes_unitls.bytesToUshortBigEnd(bytes_unitls.ushortToBytesBigEnd(0xFE01)));

            Frame frame = new Frame { head = 0x7E, id = 0x0102, value = -2 };
            byte[] raw = bytes_unitls.StructToBytes(frame);
            // 0x7E comes first, then id 0x0102 low byte first as 2, 1, then -2 in two's complement
            // as FE FF FF FF.
            Assert.Equal(new byte[] { 0x7E, 2, 1, 0xFE, 0xFF, 0xFF, 0xFF }, raw);
            Assert.Equal(frame, (Frame)bytes_unitls.bytesToStruct1(raw, typeof(Frame)));

            byte[] bound = bytes_unitls.bytes_bind(bytes_unitls.bytes_bind(hex, new byte[] { 1, 2 }), (byte)3);
            Assert.Equal(new byte[] { 0x0A, 0x0B, 0xFF, 1, 2, 3 }, bound);
            // bytescut from index 2 with length 2, applied to 0A 0B FF 01 02 03, gives FF 01.
            Assert.Equal(new byte[] { 0xFF, 1 }, bytes_unitls.bytescut(bound, 2, 2));
            Assert.Equal(3, bytes_unitls.bytesfind(bound, new byte[] { 1, 2 }));
            Assert.Equal(-1, bytes_unitls.bytesfind(bound, new byte[] { 2, 1 }));
            Assert.Equal(5, bytes_unitls.bytesfind(bound, (byte)3));
            Assert.Equal(-1, bytes_unitls.bytesfind(bound, (byte)4));
        }

        [Fact]
        public void CryptoAndHashes()
        {
            byte[] raw = { 1, 2, 3 };
            byte[] tea = common.teaEncrypt(raw);
            // TEA output is padded to a multiple of 8: 3 bytes become 8, and 12 become 16.
            Assert.Equal(8, tea.Length);
            // Decryption keeps the padding; here each of the five filler bytes holds 5, the pad
            // count.
            Assert.Equal(new byte[] { 1, 2, 3, 5, 5, 5, 5, 5 }, common.teaDecrypt(tea));
            Assert.Equal(16, common.teaEncrypt(new byte[12]).Length);
            // Input whose length is not a multiple of 8 decrypts to null rather than throwing.
            Assert.Null(common.teaDecrypt(new byte[5]));

            byte[] key = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            // 3 bytes fill one 16-byte AES block, and decryption strips the padding back to 3
            // bytes.
            byte[] aes = common.AES_ECB(key, raw);
            Assert.Equal(16, aes.Length);
            Assert.Equal(raw, common.ECB_Decrypt(aes, key));

            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", common.EncryptWithMD5("abc"));
            // HashEncoding gives a decimal string that is stable for one input and different for a
            // close one.
            Assert.Matches("^[0-9]+$", common.HashEncoding("abc"));
            Assert.Equal(common.HashEncoding("abc"), common.HashEncoding("abc"));
            Assert.NotEqual(common.HashEncoding("abc"), common.HashEncoding("abd"));
            Assert.InRange(int.Parse(common.GetRandomValue()), 1, int.MaxValue - 1);
            Assert.Matches("^[0-9a-f]{32}$", common.GetSecurity());
        }

        [Fact]
        public void TextHelpers()
        {
            // The expectations fit a width where a Chinese character counts 2 and ASCII counts 1.
            // 中文ab is 6 wide, so 6 keeps it whole, 5 keeps 中文a plus ..., and 3 stops after 中.
            Assert.Equal("中...", common.GetSubString("中文ab", 3));
            Assert.Equal("中文a...", common.GetSubString("中文ab", 5));
            Assert.Equal("中文ab", common.GetSubString("中文ab", 6));
            Assert.Equal("", common.GetSubString(null, 3));
            // StringTrim removes every space, tab and line break, not only those at the ends.
            Assert.Equal("abc", common.StringTrim(" a\tb\r\nc "));
            Assert.Equal(new byte[] { 0x61, 0x62 }, common.GetBytes("ab"));
            Assert.Equal("中文ab", common.ConvertEncdoing("中文ab"));
            Assert.Equal("[1,2]", common.ObjectToJSON(new int[] { 1, 2 }));
        }

        [Fact]
        public void NetworkHelpers()
        {
            Assert.True(common.IsIpaddress("127.0.0.1"));
            Assert.False(common.IsIpaddress("127.0.0.256"));
            Assert.False(common.IsIpaddress("127.0.1"));
            Assert.Equal(new byte[] { 127, 0, 0, 1 }, common.ipToLong2("127.0.0.1"));
            Assert.True(common.Ping("127.0.0.1"));
            // RunApp returns the captured standard output with its newline; the sh case shows it
            // waits for output produced after a delay.
            Assert.Equal("hello\n", common.RunApp("echo", "hello", false));
            Assert.Equal("late\n", common.RunApp("sh", "-c \"sleep 0.3; echo late\"", false));

            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, ((IPEndPoint)server.LocalEndpoint).Port);
                using (Socket peer = server.AcceptSocket())
                {
                    peer.Send(new byte[] { 1, 2, 3, 4, 5 });
                    // Shutting the send side lets reads end after the 5 bytes.
                    peer.Shutdown(SocketShutdown.Send);
                    byte[] buffer = new byte[0];
                    // socket_read appends to buffer and returns the count read: asking for 2 gets
                    // 2, then asking for 8 gets only the remaining 3.
                    Assert.Equal(2, common.socket_read(client.Client, ref buffer, 2));
                    Assert.Equal(3, common.socket_read(client.Client, ref buffer, 8));
                    Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, buffer);
                }
            }
            server.Stop();
        }

        [Fact]
        public void TimeAndCallSite()
        {
            DateTime time = new DateTime(2026, 3, 4, 5, 6, 7);
            // ConvertDateTimeInt and GetTime round-trip a whole-second time through its string
            // form.
            Assert.Equal(time, common.GetTime(common.ConvertDateTimeInt(time).ToString()));
            Assert.InRange(common.ConvertDateTimeInt() - common.ConvertDateTimeInt(DateTime.Now), -1, 1);
            Assert.StartsWith("HelperTests:TimeAndCallSite:", common.GetMethodInfo());
        }

        [Fact]
        public void CookiesFromHeader()
        {
            // The comma inside the expires value does not split cookies; only the comma before
            // lang does.
            CookieCollection cookies = common.GetAllCookiesFromHeader(
                "sid=a=b; expires=Wed, 21 Oct 2026 07:28:00 GMT; path=/app,lang=zh; domain=", "127.0.0.1");
            Assert.Equal(2, cookies.Count);
            Assert.Equal("sid", cookies[0].Name);
            // The value is all text after the first =, so it keeps a=b.
            Assert.Equal("a=b", cookies[0].Value);
            Assert.Equal("/app", cookies[0].Path);
            Assert.Equal("127.0.0.1", cookies[0].Domain);
            Assert.Equal("zh", cookies[1].Value);
            // Without a path, the cookie gets /, and an empty or missing domain becomes the host
            // argument.
            Assert.Equal("/", cookies[1].Path);
            Assert.Equal("127.0.0.1", cookies[1].Domain);
        }

        static string Describe(Enum value)
        {
            // Reads the member's DescriptionAttribute; indexing [0] throws if the member has none.
            return ((DescriptionAttribute)value.GetType().GetField(value.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false)[0]).Description;
        }

        [Fact]
        public void DeviceTypeAndEventNames()
        {
            // Pins numeric values and descriptions, so renumbering or renaming these members fails
            // here.
            Assert.Equal(0x0005, (int)ZW_DTYPE.DOOR_LOCK);
            Assert.Equal("门锁", Describe(ZW_DTYPE.DOOR_LOCK));
            Assert.Equal(23, (int)ZW_EVENT.SCENE_4C);
            Assert.Equal("情景4", Describe(ZW_EVENT.SCENE_4C));
        }
    }
}

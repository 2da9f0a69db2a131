/*
 * Static utilities used across the program. They cover a TEA block cipher with eight-byte padding
 * built on bytes_unitls, AES in ECB mode, random tokens made with SHA-512 and MD5, and Unix-time
 * conversions. They also cover gb2312 byte-length truncation, IP checks and lookup, ping, running
 * an external command to capture its output, reading a byte count from a socket, and parsing a
 * Set-Cookie header into a CookieCollection. The only shared state is the static TEA key, which
 * teaEncrypt and teaDecrypt both use, so what one encrypts the other reverses.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Collections;

namespace ns_common
{   
    class common
    {
        /// <summary>
        /// Four 32-bit key words shared by teaEncrypt and teaDecrypt; data encrypted under one key
        /// does not decrypt to the same bytes under another.
        /// </summary>
        private static uint[] teakey = new uint[] { 0x00000000, 0x00000000, 0x00000000, 0x00000000 };
        private static uint delta = 0x9e3779b9;
        /// <summary>
        /// Seconds from 1970-01-01 in local time to now, truncated to int.
        /// </summary>
        public static int ConvertDateTimeInt()
        {
            TimeSpan t1 = TimeZone.CurrentTimeZone.ToLocalTime(DateTime.Now) -
                          TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return (int)t1.TotalSeconds;
        }

        public static string GetMethodInfo()
        {
            string str = "";
            // Frame 0 is this method, so frame 1 is its caller. The result looks like
            // "TypeName:MethodName:42:", with 0 as the line when no symbol file is available.
            StackTrace trace = new StackTrace(true);
            System.Reflection.MethodBase method = trace.GetFrame(1).GetMethod();
            str += method.DeclaringType.Name + ":";
            str += method.Name + ":";
            str += trace.GetFrame(1).GetFileLineNumber() + ":";
            return str;
            
        }

        public static void TEAdecrypt(ref uint[] v, uint[] k)
        {
            // Undoes TEAencrypt's 32 rounds in reverse order. The starting sum 0xC6EF3720 is delta
            // times 32 truncated to 32 bits, the value sum holds when encryption ends. Each round
            // restores v1 before v0 because encryption updates v0 first.
            byte i;
            uint v0=v[0], v1=v[1];
            uint sum=0xC6EF3720, delta=0x9e3779b9;
            uint k0=k[0], k1=k[1], k2=k[2], k3=k[3];
            for (i = 0; i<32; i++) {
                v1 -= ((v0<<4) + k2) ^ (v0 + sum) ^ ((v0>>5) + k3);
                v0 -= ((v1<<4) + k0) ^ (v1 + sum) ^ ((v1>>5) + k1);
                sum -= delta;
            }
            v[0]=v0; v[1]=v1;
        }

        public static byte[] teaDecrypt(byte[] buf)
        {
            // Input must be whole eight-byte blocks, and any other length returns null. An empty
            // array passes this check, skips the loop and also returns null.
            if (buf.Length % 8 != 0) {
                return null;
            }

            int len = buf.Length / 8;
            int i;
            byte[] data = null;
            for (i = 0; i < len; i++) {
                uint[] v = new uint[2];
                // Each block is read as two big-endian 32-bit words and written back big-endian
                // after decryption, matching teaEncrypt's layout. The padding bytes teaEncrypt
                // added stay at the end of the result.
                v[0] = ((uint)buf[i * 8 + 0]) << 24 | ((uint)buf[1 + i * 8]) << 16 | ((uint)buf[2 + i * 8]) << 8 | ((uint)buf[3 + i * 8]);
                v[1] = ((uint)buf[4 + i * 8]) << 24 | ((uint)buf[5 + i * 8]) << 16 | ((uint)buf[6 + i * 8]) << 8 | ((uint)buf[7 + i * 8]);
                TEAdecrypt(ref v, teakey);
                if (data == null) {
                    data = bytes_unitls.inttobytesBigEnd((int)v[0]);
                    data = bytes_unitls.bytes_bind(data, bytes_unitls.inttobytesBigEnd((int)v[1]));
                } else {
                    data = bytes_unitls.bytes_bind(data, bytes_unitls.inttobytesBigEnd((int)v[0]));
                    data = bytes_unitls.bytes_bind(data, bytes_unitls.inttobytesBigEnd((int)v[1]));
                }

            }

            return data;
        }


        public static void TEAencrypt(ref uint[] v, uint[] k)
        {
            byte i;
            // Runs 32 rounds over the two words. Each round adds delta to sum first, then updates
            // v0 from v1, then v1 from the new v0.
            uint v0=v[0], v1=v[1], sum=0, delta=0x9e3779b9;
            uint k0=k[0], k1=k[1], k2=k[2], k3=k[3];
            for (i=0; i < 32; i++) {
                sum += delta;
                v0 += ((v1<<4) + k0) ^ (v1 + sum) ^ ((v1>>5) + k1);
                v1 += ((v0<<4) + k2) ^ (v0 + sum) ^ ((v0>>5) + k3);
            }
            v[0]=v0; v[1]=v1;
        }

        public static string EncryptWithMD5(string source)
        {
            // Hashes the UTF-8 bytes of source and writes the digest as 32 lowercase hex digits.
            byte[] sor = Encoding.UTF8.GetBytes(source);
            MD5 md5 = MD5.Create();
            byte[] result = md5.ComputeHash(sor);
            StringBuilder strbul = new StringBuilder(40);
            for (int i = 0; i < result.Length; i++)
            {
                strbul.Append(result[i].ToString("x2"));
            }
            return strbul.ToString();
        }

        public static string GetSecurity()
        {
            // A random integer string is hashed with SHA-512 and then with MD5, giving a
            // 32-character lowercase hex token.
            return EncryptWithMD5(HashEncoding(GetRandomValue()));
        }

        public static string HashEncoding(string Security)
        {
            byte[] Result;
            // Hashes the UTF-16 little-endian bytes of the text. Each of the 64 digest bytes is
            // appended as its decimal value with no separators, so the result is 64 to 192 digits
            // long.
            UnicodeEncoding Encod = new UnicodeEncoding();
            byte[] ConvertPw = Encod.GetBytes(Security);
            SHA512Managed SHA512 = new SHA512Managed();
            Result = SHA512.ComputeHash(ConvertPw);
            Security = "";
            foreach (byte reVal in Result)
            {
                Security += reVal;
            }
            return Security;
        }

        public static string GetRandomValue()
        {
            byte[] seed = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(seed);
            }
            // Four random bytes read as a uint are reduced modulo 2147483646 and then increased by
            // one, so the result lies in 1 to 2147483646.
            return ((int)(BitConverter.ToUInt32(seed, 0) % (uint)(Int32.MaxValue - 1)) + 1).ToString();
        }

        public static byte[] teaEncrypt(byte[] raw)
        {
            //padding
            int len = 8 - (raw.Length % 8);
            // The padding length is 8 - (length mod 8), giving 1 to 8 bytes that each hold that
            // count. Five input bytes get three bytes of 3, and eight input bytes get a full extra
            // block of eight 8s, so the output is always a non-empty multiple of eight.
            byte[] padding = new byte[len];

            for (int i = 0; i < len; ++i)
            {
                padding[i] = (byte)len;
            }
            raw = bytes_unitls.bytes_bind(raw, padding);

            byte[] data = null;
            // Blocks are packed and unpacked big-endian exactly as teaDecrypt expects.
            for (int i = 0; i < raw.Length / 8; ++i) {
                uint[] v = new uint[2];
                v[0] = ((uint)raw[i * 8 + 0]) << 24 | ((uint)raw[1 + i * 8]) << 16 | ((uint)raw[2 + i * 8]) << 8 | ((uint)raw[3 + i * 8]);
                v[1] = ((uint)raw[4 + i * 8]) << 24 | ((uint)raw[5 + i * 8]) << 16 | ((uint)raw[6 + i * 8]) << 8 | ((uint)raw[7 + i * 8]);
                TEAencrypt(ref v, teakey);
                if (data == null) {
                    data = bytes_unitls.inttobytesBigEnd((int)v[0]);
                    data = bytes_unitls.bytes_bind(data, bytes_unitls.inttobytesBigEnd((int)v[1]));
                } else {
                    data = bytes_unitls.bytes_bind(data, bytes_unitls.inttobytesBigEnd((int)v[0]));
                    data = bytes_unitls.bytes_bind(data, bytes_unitls.inttobytesBigEnd((int)v[1]));
                }                
            }

            return data;
        }

        /// <summary>
        /// 根据指定长度截取字符串(主要兼容汉字 1个汉字=2个字节)
        /// </summary>
        /// <param name="origStr">原字符串</param>
        /// <param name="endIndex">截取几个字节数</param>
        /// <returns>string</returns>
        public static string GetSubString(string origStr, int endIndex)
        {
            // Null, empty or a negative endIndex returns an empty string. A string whose gb2312
            // byte count does not exceed endIndex is returned unchanged.
            if (origStr != null && origStr.Length > 0 && endIndex >= 0)
            {

                int strByteCount = System.Text.Encoding.GetEncoding("gb2312").GetByteCount(origStr);
                if (strByteCount > endIndex)
                {
                    int strByeAddSum = 0;//字符字节数累计计数
                    int beteCrt = 0;//字符字节数

                    // Walks the characters, adding each one's gb2312 byte count (1 for ASCII, 2
                    // for Chinese). For "ab中文" with endIndex 4, the sum reaches 4 at 中 and
                    // "ab中..." is returned. With endIndex 3 the sum jumps from 2 to 4, so the
                    // overflowing character is dropped and "ab..." is returned. The "..." is added
                    // after the cut.
                    for (int i = 0; i < origStr.Length; i++)
                    {
                        beteCrt = System.Text.Encoding.GetEncoding("gb2312").GetByteCount(origStr[i].ToString());
                        strByeAddSum = strByeAddSum + beteCrt;

                        if (strByeAddSum == endIndex)
                        {
                            origStr = origStr.Substring(0, i + 1) + "...";
                            break;
                        }
                        else if (strByeAddSum > endIndex)
                        {
                            origStr = origStr.Substring(0, i) + "...";
                            break;
                        }

                    }
                }
                return origStr;
            }
            return "";


        }

        //去除空白字符
        //空格：\040
        //制表符：\t
        //回车符：\r
        //换行符：\n
        //换页符：\f
        public static string StringTrim(string input)
        {
            // \s also matches other Unicode whitespace, and spaces inside the text are removed
            // too, not only those at the ends.
            return System.Text.RegularExpressions.Regex.Replace(input, @"\s", "");
        }
        public static byte[] GetBytes(string s)
        {
            // Uses Encoding.Default, so the bytes depend on the runtime's default encoding.
            return System.Text.Encoding.Default.GetBytes(s);

        }

        public static bool IsIpaddress(string ipaddress)
        {
            string[] arrIpAddress = ipaddress.Split(new char[] { '.' });
            if (arrIpAddress.Length != 4)
            {
                return false;
            }
            foreach (string ips in arrIpAddress)
            {
                int value;
                if (!int.TryParse(ips, out value) || value < 0 || value > 255)
                {
                    return false;
                }
            }

            return true;
        }


        public static string ObjectToJSON<T>(T obj)
        {
            // Uses the data-contract JSON serializer for typeof(T). It writes to a memory stream
            // and rewinds before reading the text back.
            System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));
            string szJson = string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, obj);
                ms.Position = 0;
                using (StreamReader sr = new StreamReader(ms))
                {
                    szJson = sr.ReadToEnd();
                }
            }
            return szJson;

        }

        public static bool Ping(string ip)
        {
            // Sends one ICMP echo with a 1000 ms timeout and fragmentation disallowed. Only a
            // Success reply returns true; timeouts and other statuses return false.
            System.Net.NetworkInformation.Ping pingSender = new System.Net.NetworkInformation.Ping();
            System.Net.NetworkInformation.PingOptions options = new System.Net.NetworkInformation.PingOptions();
            options.DontFragment = true;
            string data = "Test Data!";
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            int timeout = 1000; // Timeout 时间，单位：毫秒
            System.Net.NetworkInformation.PingReply reply = pingSender.Send(ip, timeout, buffer, options);
            if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 执行程序
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <param name="arguments">参数</param>
        /// <returns></returns>
        public static string RunApp(string filename, string arguments,bool recordLog)
        {
            try
            {
                if (recordLog)
                {
                    Trace.WriteLine(filename + " " + arguments);
                }

                
                // Output is captured through redirected stdout, and redirection requires shell
                // execution to be off.
                var proc = new Process();
                proc.StartInfo.FileName = filename;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.Arguments = arguments;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.UseShellExecute = false;
                proc.Start();
                using (var sr = new StreamReader(proc.StandardOutput.BaseStream, Encoding.Default))
                {
                    // ReadToEnd blocks until the process closes its output. After a 100 ms pause,
                    // a process that is still running is killed.
                    var result = sr.ReadToEnd();
                    Thread.Sleep(100);
                    if (!proc.HasExited)
                    {
                        proc.Kill();
                    }
                    sr.Close();
                    proc.Close();
                    if (recordLog)
                        Trace.WriteLine(result);
                    return result;
                }
            }
            catch (Exception ee)
            {
                // On any failure the exception message is returned in place of program output, so
                // callers get a string in both cases.
                Trace.WriteLine(ee);
                return ee.Message;
            }

        }

        /// <summary>
        /// 获取本机IP
        /// </summary>
        /// <returns></returns>
        public static string GetLocalIP()
        {
            string res = RunApp("route", "print", true);
            Match m = Regex.Match(res, @"0.0.0.0\s+0.0.0.0\s+(\d+.\d+.\d+.\d+)\s+(\d+.\d+.\d+.\d+)");
            if (m.Success)
            {
                return m.Groups[2].Value;
            }
            else
            {
                try
                {
                    // When no route line matches, opening a TCP connection makes the OS pick the
                    // outgoing interface, and its address is read from the local endpoint. Any
                    // failure returns null.
                    System.Net.Sockets.TcpClient c = new System.Net.Sockets.TcpClient();
                    c.Connect("www.baidu.com", 80);
                    string ip = ((System.Net.IPEndPoint)c.Client.LocalEndPoint).Address.ToString();
                    c.Close();
                    return ip;
                }
                catch (Exception)
                {

                    return null;
                }
               
            }
        }

        public static int socket_read(System.Net.Sockets.Socket s, ref byte[] buffer, int length)
        {
            // Loops until length bytes arrive or Receive returns 0 because the peer closed. Each
            // chunk is appended to what buffer already holds. Asking for 10 bytes when the peer
            // sends 6 and then closes appends 6 bytes and returns 6.
            int size = length;
            int ret;
            byte[] data = new byte[length];
            while (size > 0)
            {
                ret = s.Receive(data, size, System.Net.Sockets.SocketFlags.None);
                if (ret < 0)
                {
                    return -1;
                }
                if (ret == 0)
                {
                    break;
                }
                size -= ret;
                buffer = bytes_unitls.bytes_bind(buffer, bytes_unitls.bytescut(data, 0, ret));
            }
            return (length - size);
        }

        public static DateTime GetTime(string timeStamp)
        {
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending seven zeros turns seconds into 100-nanosecond ticks: "10" becomes
            // 100000000 ticks, which is 10 seconds after the epoch.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }

        public static int ConvertDateTimeInt(System.DateTime time)
        {            
            // Inverse of GetTime: whole seconds from the local-time 1970 epoch to time, truncated
            // to int.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (int)(time - startTime).TotalSeconds;
        }

        /// <summary>
        /// 转换编码
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string ConvertEncdoing(string source)
        {
            Encoding gb2312 = Encoding.GetEncoding("gb2312");
            // Round-trips the text through gb2312; characters it cannot represent come back as the
            // encoding's replacement character.
            return gb2312.GetString(Encoding.Convert(System.Text.Encoding.Unicode,gb2312,Encoding.Unicode.GetBytes(source)));
        }

        /// 解析返回的Cookie，将全部Cookie合并成一个CookieCollection 
        public static CookieCollection GetAllCookiesFromHeader(string strHeader, string strHost)
        {
            ArrayList al = new ArrayList();
            CookieCollection ckc = new CookieCollection();
            // An empty header gives an empty collection. Otherwise the header is split into single
            // cookies, and each becomes a Cookie for strHost.
            if (strHeader != string.Empty)
            {
                al = ConvertCookieHeaderToArrayList(strHeader);
                ckc = ConvertCookieArraysToCookieCollection(al, strHost);
            }
            return ckc;
        }

        /// 将Cookie字符串转到ArrayList里，以便逗隔开的Cookie拆开 
        private static ArrayList ConvertCookieHeaderToArrayList(string strCookHeader)
        {
            strCookHeader = strCookHeader.Replace("\r", "");
            strCookHeader = strCookHeader.Replace("\n", "");
            // Cookies in the header are separated by commas, but an expires date also contains a
            // comma after its weekday name. A piece containing "expires=" is therefore rejoined
            // with the next piece, and that next piece is skipped.
            string[] strCookTemp = strCookHeader.Split(',');
            ArrayList al = new ArrayList();
            int i = 0;
            int n = strCookTemp.Length;
            while (i < n)
            {
                if (strCookTemp[i].IndexOf("expires=", StringComparison.OrdinalIgnoreCase) > 0)
                {
                    al.Add(strCookTemp[i] + "," + strCookTemp[i + 1]);
                    i = i + 1;
                }
                else
                {
                    al.Add(strCookTemp[i]);
                }
                i = i + 1;
            }
            return al;
        }

        /// 将CookieArray转成CookieCollection
        private static CookieCollection ConvertCookieArraysToCookieCollection(ArrayList al, string strHost)
        {
            CookieCollection ckc = new CookieCollection();

            int alcount = al.Count;
            string strEachCook;
            string[] strEachCookParts;
            for (int i = 0; i < alcount; i++)
            {
                strEachCook = al[i].ToString();
                strEachCookParts = strEachCook.Split(';');
                int intEachCookPartsCount = strEachCookParts.Length;
                string strCNameAndCValue = string.Empty;
                string strPNameAndPValue = string.Empty;
                string strDNameAndDValue = string.Empty;

                string[] strDNameAndDValueParts;

                Cookie cookTemp = new Cookie();

                for (int j = 0; j < intEachCookPartsCount; j++)
                {
                    if (j == 0)
                    {
                        strCNameAndCValue = strEachCookParts[j];
                        if (strCNameAndCValue != string.Empty)
                        {
                            // The first ;-part is name=value, split at the first equals sign, so
                            // the value may itself contain '='.
                            int firstEqual = strCNameAndCValue.IndexOf("=");
                            string firstName = strCNameAndCValue.Substring(0, firstEqual);
                            string allValue = strCNameAndCValue.Substring(firstEqual + 1, strCNameAndCValue.Length - (firstEqual + 1));
                            cookTemp.Name = firstName;
                            cookTemp.Value = allValue;
                        }
                        continue;
                    }
                    // Any attribute containing "path" or "domain", in any case, sets that field
                    // from the text after its first '='. An empty value falls back to "/" or
                    // strHost.
                    if (strEachCookParts[j].IndexOf("path", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        strPNameAndPValue = strEachCookParts[j];
                        if (strPNameAndPValue != string.Empty)
                        {
                            strDNameAndDValueParts = strPNameAndPValue.Split('=');
                            if (strDNameAndDValueParts[1] != string.Empty)
                            {
                                cookTemp.Path = strDNameAndDValueParts[1];
                            }
                            else
                            {
                                cookTemp.Path = "/";
                            }
                        }
                        continue;
                    }

                    if (strEachCookParts[j].IndexOf("domain", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        strDNameAndDValue = strEachCookParts[j];
                        if (strDNameAndDValue != string.Empty)
                        {
                            strDNameAndDValueParts = strDNameAndDValue.Split('=');
                            if (strDNameAndDValueParts[1] != string.Empty)
                            {
                                cookTemp.Domain = strDNameAndDValueParts[1];
                            }
                            else
                            {
                                cookTemp.Domain = strHost;
                            }
                        }
                        continue;
                    }
                }

                // Cookies without path or domain attributes get "/" and strHost before being
                // added.
                if (cookTemp.Path == string.Empty)
                {
                    cookTemp.Path = "/";
                }
                if (cookTemp.Domain == string.Empty)
                {
                    cookTemp.Domain = strHost;
                }
                ckc.Add(cookTemp);
            }
            return ckc;
        }

        public static byte[] AES_ECB(byte[] key, byte[] input)
        {
            byte[] myKey = key;
            byte[] myencryptStr = input;
            //根据传入参数实例化RijndaelManaged类。
            RijndaelManaged myRijndael = new RijndaelManaged();
            // The key must be a valid AES length (16, 24 or 32 bytes). PKCS7 pads the output to
            // the next 16-byte multiple, so 20 input bytes give 32, and 16 also give 32.
            myRijndael.Key = myKey;
            myRijndael.Mode = CipherMode.ECB;
            myRijndael.Padding = PaddingMode.PKCS7;
            ICryptoTransform encryptor = myRijndael.CreateEncryptor();
            byte[] cipherBytes = encryptor.TransformFinalBlock(myencryptStr, 0, myencryptStr.Length);
            return cipherBytes;
        }


        ///   <summary>     
        ///   ECB解密函数     
        ///   </summary>     
        ///   <param   name="encryptBuf">密文类型的byte[]密文</param>     
        ///   <param   name="key">密钥字符串</param>     
        ///   <returns>返回解密之后的byte[]类型数据</returns>     
        public static byte[] ECB_Decrypt(byte[] encryptBuf, byte[] key)
        {
            byte[] myKey = key;
            byte[] encryptStr = encryptBuf;
            //根据传入参数实例化RijndaelManaged类。
            RijndaelManaged myRijndael = new RijndaelManaged();
            myRijndael.Key = myKey;
            myRijndael.Mode = CipherMode.ECB;
            myRijndael.Padding = PaddingMode.PKCS7;
            // These settings match AES_ECB, so its output decrypts here with the same key, and the
            // PKCS7 padding is removed.
            myRijndael.BlockSize = 128;

            ICryptoTransform decryptor = myRijndael.CreateDecryptor();
            byte[] decryptedBytes = decryptor.TransformFinalBlock(encryptStr, 0, encryptStr.Length);

            return decryptedBytes;
        }

        /// <summary>
        /// 字符串IP地址转字节数组
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static byte[] ipToLong2(string ip)
        {
            return IPAddress.Parse(ip).GetAddressBytes();
            
        }
    }
}

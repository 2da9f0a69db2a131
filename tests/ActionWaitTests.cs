/*
 * Runs the wait dialog against a real renroNex by showing it, starting its progress bar and
 * pumping messages until it closes or a timeout passes. It then checks self-closing, the end of
 * UDP sending, a halted bar and the log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ns_ActionWait;
using ns_common;
using ns_zenroDorTool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ns_zenroDorTool.Tests
{
    public class ActionWaitTests
    {
        /// <summary>
        /// 处理窗体消息，直到窗体关闭或超时，返回所用秒数
        /// </summary>
        static double Pump(Form form, double seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!form.IsDisposed && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
            }
            return watch.Elapsed.TotalSeconds;
        }

        [Fact]
        public void SearchWaitClosesItselfAtMax()
        {
            renroNex tool = new renroNex();
            ActionWait wait = new ActionWait(0, 3, tool);
            wait.Show();
            wait.StartProgressBar();
            Assert.Equal("搜索中...", wait.Text);
            double took = Pump(wait, 10);
            Assert.True(wait.IsDisposed);
            // A maximum of 3 is expected to close within 1.5 to 4 s, about one step a second.
            Assert.InRange(took, 1.5, 4);
            Assert.Equal(ToolWorkModle.ModeIdle, tool.GetWorkMode());
        }

        [Fact]
        public void SendCmdStopsWhenDialogCloses()
        {
            using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // Port 0 lets the OS pick a free port, which is read back here to aim the sender.
                int port = ((IPEndPoint)listener.Client.LocalEndPoint).Port;
                renroNex tool = new renroNex();
                tool.SendCmd("127.0.0.1", port, bytes_unitls.strToToHexByte("0A 0b FF"));
                Assert.Equal(ToolWorkModle.ModeSendCmd, tool.GetWorkMode());
                ActionWait wait = new ActionWait(0, 3, tool, "发送中...");
                wait.FillDisplayLableString("127.0.0.1:" + port);
                wait.Show();
                wait.StartProgressBar();
                Pump(wait, 10);

                Assert.Equal(ToolWorkModle.ModeIdle, tool.GetWorkMode());
                IPEndPoint from = null;
                int count = 0;
                while (listener.Available > 0)
                {
                    Assert.Equal(new byte[] { 0x0A, 0x0B, 0xFF }, listener.Receive(ref from));
                    count++;
                }
                // Sends began in SendCmd and ran until the dialog closed near 3 s, so 2 to 4
                // datagrams fit.
                Assert.InRange(count, 2, 4);
                // Nothing new arriving after another send period shows that closing the dialog
                // stopped the timer.
                System.Threading.Thread.Sleep(1500);
                Assert.Equal(0, listener.Available);
            }
        }

        [Fact]
        public void StopProgressBarKeepsDialogOpenAndIdleCloseLeavesTool()
        {
            renroNex tool = new renroNex();
            ActionWait wait = new ActionWait(0, 2, tool);
            wait.Show();
            wait.StartProgressBar();
            // With the bar halted, the 2.5 s pump must time out with the dialog still open.
            wait.StopProgressBar(0, 2);
            Pump(wait, 2.5);
            Assert.False(wait.IsDisposed);
            wait.Close();
            Assert.True(wait.IsDisposed);
            Assert.Equal(ToolWorkModle.ModeIdle, tool.GetWorkMode());
        }

        [Fact]
        public void FailedTickIsLogged()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
            // File.Delete ignores a missing file, so any lines read later come from this run.
            File.Delete(log);
            ActionWait wait = new ActionWait(0, 1, new renroNex());
            wait.Show();
            wait.StartProgressBar();
            Pump(wait, 1.5);
            wait.Close();
            string[] lines = File.ReadAllLines(log);
            Assert.NotEmpty(lines);
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d \S", lines[0]);
        }
    }
}

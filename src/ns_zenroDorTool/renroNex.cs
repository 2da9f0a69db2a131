/*
 * Sends one command by UDP once a second on a thread-pool timer and tracks whether the tool is
 * idle or sending; SendCmd starts both, and StopSendCmd tears them down.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using ns_mylog;

namespace ns_zenroDorTool
{
    public class renroNex
    {
        ToolWorkModle workMode = ToolWorkModle.ModeIdle;
        UdpClient sendClient;
        Timer sendTimer;

        /// <summary>
        /// 获取工作模式
        /// </summary>
        public ToolWorkModle GetWorkMode()
        {
            return workMode;
        }

        /// <summary>
        /// 每秒向 ip:port 发送一次命令
        /// </summary>
        public void SendCmd(string ip, int port, byte[] cmd)
        {
            workMode = ToolWorkModle.ModeSendCmd;
            sendClient = new UdpClient();
            // A due time of 0 sends at once, then every 1000 ms; errors are logged so none escapes
            // the pool-thread callback.
            sendTimer = new Timer(state =>
            {
                try
                {
                    sendClient.Send(cmd, cmd.Length, ip, port);
                }
                catch (Exception ee)
                {
                    myLog.Write(ee.Message);
                }
            }, null, 0, 1000);
        }

        /// <summary>
        /// 停止发送命令
        /// </summary>
        public void StopSendCmd()
        {
            // Disposing the timer first stops new ticks before the client is closed.
            sendTimer.Dispose();
            sendClient.Close();
            workMode = ToolWorkModle.ModeIdle;
        }
    }
}

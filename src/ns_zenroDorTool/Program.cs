/*
 * Chooses the mode from the arguments. With an address, a port and a hex command, it validates the
 * address and starts sending; otherwise it searches. Either way, a wait dialog that shares the
 * tool runs until it is closed.
 */
using System;
using System.Windows.Forms;
using ns_ActionWait;
using ns_common;

namespace ns_zenroDorTool
{
    static class Program
    {
        /// <summary>
        /// 程序入口：无参数时搜索等待，参数为 ip 端口 命令 时发送命令
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            renroNex tool = new renroNex();
            ActionWait actionWait;
            if (args.Length >= 3)
            {
                if (!common.IsIpaddress(args[0]))
                {
                    MessageBox.Show("IP地址错误: " + args[0]);
                    return;
                }
                // int.Parse throws on a non-numeric port, and sending begins before the dialog is
                // shown.
                tool.SendCmd(args[0], int.Parse(args[1]), bytes_unitls.strToToHexByte(args[2]));
                actionWait = new ActionWait(0, 10, tool, "发送中...");
                actionWait.FillDisplayLableString(args[0] + ":" + args[1]);
            }
            else
            {
                actionWait = new ActionWait(0, 10, tool);
            }
            actionWait.StartProgressBar();
            Application.Run(actionWait);
        }
    }
}

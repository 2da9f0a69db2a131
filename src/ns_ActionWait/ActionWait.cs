/*
 * A small fixed tool window with a progress bar that a WinForms timer advances once per second,
 * plus an optional text line set through FillDisplayLableString. The caller builds it with a range
 * and a renroNex instance, shows it, and calls StartProgressBar. The form closes itself when the
 * bar reaches either end of its range. When it closes, it tells the tool to stop sending commands
 * if the tool reports ModeSendCmd.
 */
using ns_common;
using ns_zenroDorTool;
using ns_mylog;
using System;
using System.Windows.Forms;

namespace ns_ActionWait
{
    public partial class ActionWait : Form
    {
        int progressBarMin;
        int progressBarMax;
        renroNex _Tool;
        string _title;
        public ActionWait()
        {
            InitializeComponent();
        }

        public ActionWait(int min, int max,renroNex tool,string title)
        {
            this.progressBarMin = min;
            this.progressBarMax = max;
            this._Tool = tool;
            InitializeComponent();
            this._title = title;
        }

        public ActionWait(int min, int max, renroNex tool)
        {
            this.progressBarMin = min;
            this.progressBarMax = max;
            this._Tool = tool;
            InitializeComponent();
            this._title = "搜索中...";
        }
        /// <summary>
        /// Value is set to 1 while the bar still has its default range, and setting Minimum and
        /// Maximum afterwards pulls Value into the new range. With min 0 and max 30, the bar starts
        /// at 1 and the form closes after 29 ticks, about 29 seconds.
        /// </summary>
        private void ActionWait_Load(object sender, EventArgs e)
        {
            processBarTimer.Tick += new EventHandler(ProcessBarTimer_tick);
            processBarTimer.Interval = 1000;
            progressBar_actionWait.Value = 1;
            progressBar_actionWait.Minimum = progressBarMin;
            progressBar_actionWait.Maximum = progressBarMax;
            this.Text = _title;

        }

        private void ProcessBarTimer_tick(object sender, EventArgs e)
        {
            try
            {
                // Any exception raised while stepping or closing is written to the log instead of
                // leaving the handler.
                progressBar_actionWait.Value++;

                if (progressBar_actionWait.Value >= progressBar_actionWait.Maximum || progressBar_actionWait.Value <= progressBar_actionWait.Minimum)
                {

                    // The timer is stopped before Close so that no further tick runs against a
                    // closing form.
                    processBarTimer.Stop();
                    Close();

                }
            }
            catch (Exception ee)
            {
                ns_mylog.myLog.Write(ee.Message);
            }
        }

        /// <summary>
        /// 开启进度条
        /// </summary>
        public void StartProgressBar()
        {

            processBarTimer.Start();
        }

        /// <summary>
        /// 停止进度条
        /// </summary>
        public void StopProgressBar(int min, int max)
        {
            processBarTimer.Stop();
        }

        private void ActionWait_FormClosing(object sender, FormClosingEventArgs e)
        {
            processBarTimer.Stop();

        }

        /// <summary>
        /// 显示标签内容
        /// </summary>
        /// <param name="value"></param>
        public void FillDisplayLableString(string value)
        {
            label_display.Text = value;
        }

        /// <summary>
        /// Runs after every close, whether the timer or the user caused it, so a command send that
        /// the tool has started ends when the wait window goes away.
        /// </summary>
        private void ActionWait_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_Tool.GetWorkMode() == ToolWorkModle.ModeSendCmd) {
                _Tool.StopSendCmd();
            }
        }
    }
}

/*
 * Enumerations shared by the tool code: parser and frame-reader states, the tool's current work
 * mode, and the numeric type codes of devices. Each device code carries a Chinese display name in
 * a Description attribute.
 */
using System.ComponentModel;

namespace ns_zenroDorTool
{
    enum PARSE_MODE
    {
        PARSE_MODE_IDLE = 0,
        PARSE_MODE_WORKING,
        
    }

    /// <summary>
    /// States of reading one frame, from idle through start and working to finished.
    /// </summary>
    enum ZWAVE_FRAME_READ_STATE
    {
        Z_STATE_IDLE,
        Z_STATE_START,
        Z_STATE_WORKING,
        Z_STATE_FINISH
    }

    /// <summary>
    /// ActionWait checks for ModeSendCmd when it closes and stops command sending in that mode.
    /// </summary>
    public enum ToolWorkModle
    {
        ModeIdle,
        ModeSearchIp,
        ModeSendCmd
    }
    
    /// <summary>
    /// zenroDor设备开关类型
    /// </summary>
    public enum ZW_DTYPE
    {
        /// <summary>
        /// Values are explicit device codes rather than positions, so gaps such as 0x000F and
        /// 0x0011 have no entry and the list is not in numeric order. The display name comes from
        /// the Description attribute.
        /// </summary>
        [Description("烟感")]
        SMOKE=0x0001, //烟感设备
        [Description("漏水")]
        FLOOD=0x0002, //漏水探测
        [Description("燃气")]
        CO_SENSOR=0x0003, //燃气探测
        [Description("门磁")]
        DOOR_SENSOR=0x0004, //门窗探测
        [Description("门锁")]
        DOOR_LOCK=0x0005,//门锁
        [Description("移动")]
        MOTION_SENSOR=0x0006,//移动探测
        [Description("一通道开关")]
        ONE_CHANEL_SW=0x0007,//单通道继电器
        [Description("二通道开关")]
        TWO_CHANEL_SW=0x0008,//双通道继电器
        [Description("三通道开关")]
        TREE_CHANEL_SW=0x0009,//三通道开关
        [Description("报警器")]
        SIREN=0x000A,//报警器设备
        [Description("移动插座")]
        PLUG_SOCKET=0x000B,//移动插座
        [Description("机械手臂")]
        JX_SHOUBI=0x000C,//机械手臂
        [Description("窗帘电机")]
        CURTAIN_MOTOR=0x000D, //窗帘电机
        [Description("温控器")]
        Thermostat= 0x000E,//温度控制器
        [Description("SOS")]
        SOS= 0x0010,// SOS
        [Description("猫眼")]
        MAOYAN = 0x0012,// 猫眼
        [Description("电子锁芯")]
        LOCKKEY = 0x0013,//电子锁芯
        [Description("调光")]
        DIMER = 0x0014,// 调光
        [Description("KTV")]
        KTV = 0x001E,//KTV
        [Description("背景音乐")]
        B_MUSIC = 0x0027,//背景音乐
        [Description("一键情景")]
        SCENE_1 = 0x0018,//一键情景
        [Description("二键情景")]
        SCENE_2 = 0x0019,//二键情景
        [Description("三键情景")]
        SCENE_3 = 0x001A,//三键情景
        [Description("四键情景")]
        SCENE_4 = 0x001B,//四键情景
        [Description("新风开关")]
        XINFENG = 0x001D,//新风开关
        [Description("一按键一情景")]
        SW1_SCENE_1 = 0x0029,//一按键一情景
        [Description("二按键一情景")]
        SW2_SCENE_1 = 0x002A,//二按键一情景
        [Description("三按键一情景")]
        SW3_SCENE_1 = 0x002B,//三按键一情景

        /// <summary>
        /// Catch-all entry, set apart from the device codes at 0xFF.
        /// </summary>
        [Description("未知")]
        UNKOWN = 0xFF  //无
    }

}

/*
 * Lists the kinds of device events, giving each a Chinese display label through a Description
 * attribute that code can read back by reflection.
 */
using System.ComponentModel;

namespace ns_zenroDorTool
{
    /// <summary>
    /// Members have no explicit values, so they are numbered 0 to 23 in declaration order: TAMPER
    /// is 0 and SCENE_4C is 23. Inserting or reordering a member shifts every later number.
    /// </summary>
    public enum ZW_EVENT
    {
        [Description("防拆告警")]
        TAMPER, 
        [Description("烟雾告警")]
        SMOKE, 
        [Description("燃气告警")]
        CO, 
        [Description("漏水告警")]
        FLOOD, 
        [Description("紧急事件")]
        EMERGNCY, 
        /// <summary>
        /// Each on or open member comes directly before its off or close partner.
        /// </summary>
        [Description("门磁开/人进入")]
        SENSOR_BINARY_ON, 
        [Description("门磁关/人离开")]
        SENSOR_BINARY_OFF,
        [Description("门锁开")]
        DOORLOCK_OPEN, 
        [Description("门锁开自定义")]
        DOORLOCK_OPEN_CUSTOM, 
        [Description("门锁关")]
        DOORLOCK_CLOSE, 
        [Description("窗帘/调光开")]
        SW_MULTILEVEL_OPEN, 
        [Description("窗帘/调光关")]
        SW_MULTILEVEL_CLOSE,
        [Description("一位开关开")]
        SW_1C_SW_ON, 
        [Description("一位开关关")]
        SW_1C_SW_OFF,
        [Description("二位开关开")]
        SW_2C_SW_ON, 
        [Description("二位开关关")]
        SW_2C_SW_OFF,
        [Description("三位开关开")]
        SW_3C_SW_ON,
        [Description("三位开关关")]
        SW_3C_SW_OFF,
        [Description("四位开关开")]
        SW_4C_SW_ON, 
        [Description("四位开关关")]
        SW_4C_SW_OFF,
        [Description("情景1")]
        SCENE_1C, 
        [Description("情景2")]
        SCENE_2C,
        [Description("情景3")]
        SCENE_3C, 
        [Description("情景4")]
        SCENE_4C
    }
}

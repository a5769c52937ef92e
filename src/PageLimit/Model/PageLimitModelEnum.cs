using System.ComponentModel.DataAnnotations;

namespace Mivolix.PrintAdmin.PageLimit.Model
{
    /// <summary>
    /// 限制条件
    /// </summary>
    public enum LimitType
    {
        /// <summary>
        /// 打印总量限制
        /// </summary>
        [Display(Name = "r_LimitationTypeTotal", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        TotalPrint = 0,
        /// <summary>
        /// 彩色打印和黑白打印分别设置限制
        /// </summary>
        [Display(Name = "r_LimitationTypeTotalBW", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        TotalPrintByColorAndBW = 1,
        /// <summary>
        /// 不同工作分别设置不同的限制
        /// </summary>
        [Display(Name = "r_LimitationTypeFunction", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Function = 2,
        /// <summary>
        /// 不同工作同时按照彩色打印和黑白打印分别设置不同的限制
        /// </summary>
        [Display(Name = "r_LimitationTypeFunctionBW", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        FunctionByColorAndBW = 3
    }
    /// <summary>
    /// 限制彩色和黑白打印
    /// </summary>
    public enum LimitTypeOfColor
    {     
        /// <summary>
        /// Being zero, ColorAndBW is the value of an unset LimitTypeOfColor.
        /// </summary>
        ColorAndBW = 0,    //彩色+黑白
        Color = 1,      //彩色
        BW = 2          //黑白
    }
    /// <summary>
    /// 限制适用功能
    /// </summary>
    public enum LimitTypeOfFunction
    {        
        /// <summary>
        /// Equals 0x0F (Print | Copy | MemPrint | ReceiveFax); Scan and SendFax are excluded, so a
        /// total limit covers only these four.
        /// </summary>
        TotalPrint = Print | Copy | MemPrint | ReceiveFax, //适用范围为：全部打印工作
        //引起页面统计的工作内容        
        Print = 0x01,   //适用范围为：打印
        Copy = 0x02,    //适用范围为：复印
        MemPrint = 0x04,//适用范围为：记忆打印
        ReceiveFax = 0x08,
        /// <summary>
        /// Scan and SendFax lie outside the TotalPrint mask, so masking either with TotalPrint
        /// yields zero.
        /// </summary>
        Scan = 0x10,    //适用范围为：扫描
        SendFax = 0x20,
    }
}

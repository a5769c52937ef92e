/*
 * Defines how often a page limit recurs and which weekdays or months it covers. ChargePriodType
 * picks a daily, weekly, monthly or yearly period, while ChargeDayOfWeek and ChargeMonth are bit
 * flags, so several days or months fit in one value. Each named member's Display attribute points
 * to a resource key, so its label comes from the Resources class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Mivolix.PrintAdmin.Common;
using Mivolix.PrintAdmin.Resources;
namespace Mivolix.PrintAdmin.PageLimit.Model
{
    /// <summary>
    /// 限制周期类型
    /// </summary>
    public enum ChargePriodType
    {
        /// <summary>
        /// Day is 0, so an unset ChargePriodType field reads as Day.
        /// </summary>
        [Display(Name = "r_Daily", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Day = 0,
        [Display(Name = "r_Weekly", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Week = 1,
        [Display(Name = "r_Monthly", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Month = 2,
        [Display(Name = "r_Yearly", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Year = 3
    }

    /// <summary>
    /// 限制类型（周）
    /// </summary>
    [Flags]
    public enum ChargeDayOfWeek
    {
        /// <summary>
        /// None has no bits set and is the default value; with no ResourceType, its Display Name is
        /// used as literal text rather than looked up as a resource key.
        /// </summary>
        [Display(Name = "")]
        None = 0x00,
        /// <summary>
        /// Each day owns one bit, from Sunday at 0x01 up to Saturday at 0x40, so all seven together
        /// are 0x7F; for example, Monday | Friday = 0x02 | 0x20 = 0x22.
        /// </summary>
        [Display(Name = "r_DaysSun", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Sunday = 0x01,
        [Display(Name = "r_DaysMon", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Monday = 0x02,
        [Display(Name = "r_DaysTue", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Tuesday = 0x04,
        [Display(Name = "r_DaysWed", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Wednesday = 0x08,
        [Display(Name = "r_DaysThu", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Thursday = 0x10,
        [Display(Name = "r_DaysFri", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Friday = 0x20,
        [Display(Name = "r_DaysSat", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        Saturday = 0x40
    }

    /// <summary>
    /// 限制类型（月）
    /// </summary>
    [Flags]
    public enum ChargeMonth
    {
        /// <summary>
        /// Same as the weekday None: zero bits, default value, and a literal Display name.
        /// </summary>
        [Display(Name = "")]
        None = 0x00,
        /// <summary>
        /// Each month owns one bit, from January at bit 0 up to December at bit 11, so all twelve
        /// are 0x0FFF; for example, March | June = 0x0004 | 0x0020 = 0x0024.
        /// </summary>
        [Display(Name = "r_Mo1", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        January = 0x0001,
        [Display(Name = "r_Mo2", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        February = 0x0002,
        [Display(Name = "r_Mo3", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        March = 0x0004,
        [Display(Name = "r_Mo4", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        April = 0x0008,
        [Display(Name = "r_Mo5", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        May = 0x0010,
        [Display(Name = "r_Mo6", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        June = 0x0020,
        [Display(Name = "r_Mo7", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        July = 0x0040,
        [Display(Name = "r_Mo8", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        August = 0x0080,
        [Display(Name = "r_Mo9", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        September = 0x0100,
        [Display(Name = "r_Mo10", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        October = 0x0200,
        [Display(Name = "r_Mo11", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        November = 0x0400,
        [Display(Name = "r_Mo12", ResourceType = typeof(Mivolix.PrintAdmin.Resources.Resources))]
        December = 0x0800
    }
}

/*
 * Builds a fresh database file, then drives the page-limit API end to end and prints each result
 * to the console: two limits are created, one is edited and saved, limits are assigned to a user
 * and a user group, and assignments are queried, released and removed. All work goes through one
 * PageLimitGroup instance, plus a PageLimit object loaded from it for the edit. The order matters:
 * the database configuration must be set before any context is built, the ids read after creation
 * feed every later call, and the logs are printed last so they hold every operation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.IO;
using System.Linq;
using Mivolix.PrintAdmin.Common;
using Mivolix.PrintAdmin.Common.Logger;
using Mivolix.PrintAdmin.PageLimit;
using Mivolix.PrintAdmin.PageLimit.Model;
using PrintAdminDb;

namespace PageLimitExample
{
    /// <summary>
    /// Runs through the page-limit module as a caller would, against the stand-in database.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The entry point.
        /// </summary>
        public static void Main()
        {
            var databasePath = Path.GetFullPath("PageLimitExample.db");
            // Deleting the old file makes each run start empty; File.Delete does not throw when
            // the file is absent.
            File.Delete(databasePath);
            // Entity Framework takes the DbConfiguration only if it is set before its first use,
            // so this must precede any call on the group.
            DbConfiguration.SetConfiguration(new PrintAdminDbConfiguration(databasePath));

            var group = new PageLimitGroup();
            group.Create(new Mivolix.PrintAdmin.PageLimit.Model.PageLimit
            {
                Name = "Office",
                LimitType = LimitType.FunctionByColorAndBW,
                ScheduledCharge = true,
                ChargePriodType = ChargePriodType.Week,
                ChargeTime = new TimeSpan(8, 30, 0),
                ChargeDayOfWeek = ChargeDayOfWeek.Monday | ChargeDayOfWeek.Thursday,
                PageLimitDetailList = new List<PageLimitDetail>
                {
                    Detail(LimitTypeOfFunction.Print, LimitTypeOfColor.Color, 100),
                    Detail(LimitTypeOfFunction.Print, LimitTypeOfColor.BW, 500),
                    Detail(LimitTypeOfFunction.Copy, LimitTypeOfColor.BW, 200)
                }
            });
            group.Create(new Mivolix.PrintAdmin.PageLimit.Model.PageLimit
            {
                Name = "Guest",
                LimitType = LimitType.TotalPrint,
                PageLimitDetailList = new List<PageLimitDetail> { Detail(LimitTypeOfFunction.TotalPrint, LimitTypeOfColor.ColorAndBW, 20) }
            });
            var created = group.GetPageLimitList();
            // Single throws unless exactly one limit has the name; the deleted database file keeps
            // a second run from creating duplicates.
            var office = created.Single(x => x.Name == "Office");
            var guest = created.Single(x => x.Name == "Guest");
            Console.WriteLine("Created: " + string.Join(", ", created.Select(Describe)));

            // The limit is reloaded by id and saved through its own Update, so its edits and log
            // stay separate from those of the group.
            var changed = group.GetPageLimit(office.Id);
            changed.Name = "Office 2F";
            changed.CarryOver = true;
            changed.PageLimitDetailList.Add(Detail(LimitTypeOfFunction.MemPrint, LimitTypeOfColor.Color, 50));
            changed.Update();
            Console.WriteLine("Updated: " + Describe(group.GetPageLimit(office.Id)));

            // The assignment calls go through the IFunctionGroup interface of the same group
            // object.
            IFunctionGroup functions = group;
            functions.UpdateFunctionIdListToUser("u1", new[] { office.Id }, new int[0]);
            functions.UpdateFunctionIdListToUserGroup(7, new[] { guest.Id });
            Console.WriteLine("User u1: " + Describe(group.GetUsingPageLimitByUserId("u1")));
            Console.WriteLine("Group 7: " + Describe(group.GetUsingPageLimitByUserGroupId(7)));
            Console.WriteLine("Limit types of u1, u2: " + string.Join(", ",
                PageLimitGroup.GetPageLimitTypeListByUserIdList(new[] { "u1", "u2" }).Select(x => x.Key + "=" + x.Value)));
            Console.WriteLine("Limit types of groups 7, 8: " + string.Join(", ",
                PageLimitGroup.GetPageLimitTypeListByUserGroupIdList(new[] { 7, 8 }).Select(x => x.Key + "=" + x.Value)));
            Console.WriteLine("Page limits of u1, u2: " + string.Join(", ",
                PageLimitGroup.GetPageLimitListByUserIdList(new[] { "u1", "u2" }).Select(x => x.Key + "=" + Describe(x.Value))));
            var withUsingInfo = group.GetPageLimitWithUsingInfo(guest.Id);
            Console.WriteLine("Guest is used by users [" + string.Join(", ", withUsingInfo.UsingUserIds.Select(x => x.UserId))
                + "] and groups [" + string.Join(", ", withUsingInfo.UsingUserGroupIds.Select(x => x.UserGroupId)) + "]");
            Console.WriteLine("Display names: " + Display(office.LimitType) + ", " + Display(office.ChargePriodType)
                + ", " + Display(ChargeDayOfWeek.Monday) + ", " + Display(ChargeMonth.April));

            functions.ReleaseFunctionAvailableToUser("u1");
            // After release the lookup may yield null, which Describe prints as "none".
            Console.WriteLine("User u1 after release: " + Describe(group.GetUsingPageLimitByUserId("u1")));
            Console.WriteLine("Removed: " + group.Remove(new[] { guest.Id, 999 }) + "; left: "
                + string.Join(", ", group.GetPageLimitList().Select(Describe))
                + "; group assignments left: " + group.GetAllUsingUserGroupIds().Count);

            Console.WriteLine("Log of the group:");
            // The group and the edited limit each keep their own log, so both are printed.
            PrintLog(group.LogEntry);
            Console.WriteLine("Log of the update:");
            PrintLog(changed.LogEntry);
        }

        /// <summary>
        /// Makes a detail row.
        /// </summary>
        private static PageLimitDetail Detail(LimitTypeOfFunction function, LimitTypeOfColor color, int pages)
        {
            // Every row made here sets Limit to true; the number of pages goes into InitialPage.
            return new PageLimitDetail { LimitTypeOfFunction = function, LimitTypeOfColor = color, Limit = true, InitialPage = pages };
        }

        /// <summary>
        /// Describes a page limit with its details.
        /// </summary>
        private static string Describe(Mivolix.PrintAdmin.PageLimit.Model.PageLimit pageLimit)
        {
            // A null value stands for no limit found, for example a user with no assignment.
            if (pageLimit == null)
            {
                return "none";
            }

            // The charge period prints only when ScheduledCharge is set; Guest never sets it, so
            // it shows "off" while its day and time still print.
            return string.Format(
                "#{0} {1} ({2}, charge {3} {4} at {5}, carry-over {6}; details: {7})",
                pageLimit.Id, pageLimit.Name, pageLimit.LimitType, pageLimit.ScheduledCharge ? pageLimit.ChargePriodType.ToString() : "off",
                pageLimit.ChargeDayOfWeek, pageLimit.ChargeTime, pageLimit.CarryOver,
                string.Join(" | ", pageLimit.PageLimitDetailList.Select(x => x.LimitTypeOfFunction + " " + x.LimitTypeOfColor + " " + x.InitialPage)));
        }

        /// <summary>
        /// Gets the display name of a setting.
        /// </summary>
        private static string Display(Enum value)
        {
            // Finds the enum field by the value's name and reads its DisplayAttribute; Single
            // throws if the field has none. The field is found only for a single named member: a
            // combined flag such as Monday | Thursday names "Monday, Thursday", matches no field,
            // and GetField then returns null.
            return value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false)
                .Cast<DisplayAttribute>().Single().GetName();
        }

        /// <summary>
        /// Prints the entries of a configuration log.
        /// </summary>
        private static void PrintLog(IEnumerable<ConfigurationLogEntry> entries)
        {
            foreach (var entry in entries)
            {
                // Strings count as IEnumerable, so they are kept, while other collections such as
                // the detail list are left out rather than printed as their type names.
                Console.WriteLine("  " + entry.Operation + ": " + string.Join(", ", entry.Values
                    .Where(x => !(x.Value is System.Collections.IEnumerable) || x.Value is string)
                    .Select(x => x.Key + "=" + x.Value)));
            }
        }
    }
}

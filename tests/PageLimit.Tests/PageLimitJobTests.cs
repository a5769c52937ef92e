/*
 * Runs PageLimitGroup and the PageLimit model through create, update, read, remove, name checks,
 * user and group assignment, and the configuration log. The database keeps its data between tests,
 * so each test works only with page limits whose names start with its own topic. This keeps page
 * limits from different tests from colliding on the unique name. ID 99999 stands for a record that
 * no test creates. Assignments go through IFunctionGroup to test the interface as callers reach
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivolix.PrintAdmin.Common;
using Mivolix.PrintAdmin.Common.Exception;
using Mivolix.PrintAdmin.Common.Logger.Enum;
using Mivolix.PrintAdmin.PageLimit.Internal.Entity;
using Mivolix.PrintAdmin.PageLimit.Model;
using Xunit;

namespace Mivolix.PrintAdmin.PageLimit.Tests
{
    /// <summary>
    /// The jobs of the module against the stand-in database.
    /// </summary>
    public class PageLimitJobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this group and its LogEntry start empty
        /// every time; the log test relies on this.
        /// </summary>
        private readonly PageLimitGroup group = new PageLimitGroup();

        [Fact]
        public void CreateStoresThePageLimitWithItsDetailsAndRefusesAUsedName()
        {
            // Creates a page limit with two details whose initial pages are 10 and 20. The
            // database assigns an ID above zero.
            var created = TestDatabase.Create(this.group, "Create", 10, 20);

            Assert.True(created.Id > 0);
            // The details are sorted first, so only their contents are compared, not the order
            // they come back in.
            Assert.Equal(new[] { 10, 20 }, created.PageLimitDetailList.Select(x => x.InitialPage).OrderBy(x => x));
            // Reusing a name is refused even when the details differ.
            Assert.Throws<PrintAdminOverlapNameException>(() => TestDatabase.Create(this.group, "Create", 5));
        }

        [Fact]
        public void UpdateChangesTheSettingsAndReplacesTheDetails()
        {
            var id = TestDatabase.Create(this.group, "Update", 10, 20).Id;
            // Loads a model from the database, changes every setting, then saves it back through
            // the model's own Update.
            var pageLimit = this.group.GetPageLimit(id);
            pageLimit.Name = "Update changed";
            pageLimit.LimitType = LimitType.TotalPrintByColorAndBW;
            pageLimit.ScheduledCharge = true;
            pageLimit.ChargePriodType = ChargePriodType.Year;
            // The TimeSpan is written as text and parsed back when read, so 23:15:30 must come
            // back exactly.
            pageLimit.ChargeTime = new TimeSpan(23, 15, 30);
            pageLimit.ChargeDayOfWeek = ChargeDayOfWeek.Friday;
            pageLimit.ChargeDay = 5;
            // ChargeMonth is combined as flags, so the two months must be stored and read back as
            // one value.
            pageLimit.ChargeMonth = ChargeMonth.March | ChargeMonth.September;
            pageLimit.CarryOver = true;
            // Replacing the list should drop the old details 10 and 20; the assertion at the end
            // expects exactly one detail, at 30.
            pageLimit.PageLimitDetailList = new List<PageLimitDetail> { new PageLimitDetail { InitialPage = 30, Limit = true } };

            pageLimit.Update();

            var stored = this.group.GetPageLimit(id);
            Assert.Equal("Update changed", stored.Name);
            Assert.Equal(LimitType.TotalPrintByColorAndBW, stored.LimitType);
            Assert.True(stored.ScheduledCharge && stored.CarryOver);
            Assert.Equal(ChargePriodType.Year, stored.ChargePriodType);
            Assert.Equal(new TimeSpan(23, 15, 30), stored.ChargeTime);
            Assert.Equal(ChargeDayOfWeek.Friday, stored.ChargeDayOfWeek);
            Assert.Equal(5, stored.ChargeDay);
            Assert.Equal(ChargeMonth.March | ChargeMonth.September, stored.ChargeMonth);
            Assert.Equal(30, Assert.Single(stored.PageLimitDetailList).InitialPage);
        }

        [Fact]
        public void UpdateRefusesBadInput()
        {
            TestDatabase.Create(this.group, "Update other", 1);
            // A second page limit whose name the test then switches to the first one's name.
            var pageLimit = this.group.GetPageLimit(TestDatabase.Create(this.group, "Update own", 1).Id);

            pageLimit.Name = "Update other";
            Assert.Throws<PrintAdminOverlapNameException>(() => pageLimit.Update());
            pageLimit.Name = " ";
            Assert.Throws<PrintAdminArgumentException>(() => pageLimit.Update());
            // Restoring its own name, which does not count as a clash, leaves the cleared detail
            // list as the only reason for the next failure.
            pageLimit.Name = "Update own";
            pageLimit.PageLimitDetailList.Clear();
            Assert.Throws<PrintAdminArgumentException>(() => pageLimit.Update());
            // A valid name and one detail, so only the unknown ID can make Update fail.
            var unknown = new Model.PageLimit { Id = 99999, Name = "Update unknown", PageLimitDetailList = new List<PageLimitDetail> { new PageLimitDetail() } };
            Assert.Throws<PrintAdminNotExistException>(() => unknown.Update());
        }

        [Fact]
        public void ReadsReturnTheDetailsAndAssignments()
        {
            var id = TestDatabase.Create(this.group, "Read", 10, 20).Id;
            // Assigns the page limit to one user and to user group 3, so the assignment lists have
            // something to report.
            this.group.UpdateFunctionIdListToUser("readuser", new[] { id }, new int[0]);
            this.group.UpdateFunctionIdListToUserGroup(3, new[] { id });

            // All three read paths must return both details, not just the page limit row.
            Assert.Equal(2, this.group.GetPageLimitList().Single(x => x.Id == id).PageLimitDetailList.Count);
            Assert.Equal(2, this.group.GetPageLimit(id).PageLimitDetailList.Count);
            // Unlike the plain read, this one also lists the users and user groups the page limit
            // is assigned to.
            var withUsingInfo = this.group.GetPageLimitWithUsingInfo(id);
            Assert.Equal(2, withUsingInfo.PageLimitDetailList.Count);
            Assert.Equal("readuser", Assert.Single(withUsingInfo.UsingUserIds).UserId);
            Assert.Equal(3, Assert.Single(withUsingInfo.UsingUserGroupIds).UserGroupId);
            Assert.Throws<PrintAdminNotExistException>(() => this.group.GetPageLimit(99999));
            Assert.Throws<PrintAdminNotExistException>(() => this.group.GetPageLimitWithUsingInfo(99999));
        }

        [Fact]
        public void RemoveCountsWhatItRemovesAndTakesDetailsAndAssignments()
        {
            var first = TestDatabase.Create(this.group, "Remove first", 10).Id;
            var second = TestDatabase.Create(this.group, "Remove second", 10, 20).Id;
            this.group.UpdateFunctionIdListToUser("removeuser", new[] { second }, new int[0]);
            this.group.UpdateFunctionIdListToUserGroup(4, new[] { second });

            // The unknown ID 99999 is skipped rather than thrown on, so the count is 2, not 3.
            Assert.Equal(2, this.group.Remove(new[] { first, second, 99999 }));

            Assert.DoesNotContain(this.group.GetPageLimitList(), x => x.Id == first || x.Id == second);
            Assert.DoesNotContain(this.group.GetAllUsingUserIds(), x => x.UserId == "removeuser");
            Assert.DoesNotContain(this.group.GetAllUsingUserGroupIds(), x => x.UserGroupId == 4);
            // The context is opened directly to check that no detail rows remain. The group's own
            // reads cannot show details of a removed page limit.
            using (var context = PageLimitDbContext.CreateDbContext())
            {
                Assert.False(context.PageLimitDetails.Any(x => x.PageLimitId == second));
            }
        }

        [Fact]
        public void CheckUniquePageLimitName()
        {
            var id = TestDatabase.Create(this.group, "Unique", 1).Id;

            // The second argument is an ID to leave out of the check. With null, any record
            // holding the name counts as a clash.
            Assert.False(this.group.CheckUniquePageLimitName("Unique", null));
            // Another ID, such as id + 1, does not leave this record out, so the name is still
            // taken.
            Assert.False(this.group.CheckUniquePageLimitName("Unique", id + 1));
            // Passing the record's own ID leaves it out, so renaming a page limit to its current
            // name is allowed.
            Assert.True(this.group.CheckUniquePageLimitName("Unique", id));
            Assert.True(this.group.CheckUniquePageLimitName("Unique free", null));
        }

        [Fact]
        public void AssignmentsReplaceAndRelease()
        {
            var first = TestDatabase.Create(this.group, "Assign first", 1).Id;
            var second = TestDatabase.Create(this.group, "Assign second", 1).Id;
            IFunctionGroup functions = this.group;

            functions.UpdateFunctionIdListToUser("assignuser", new[] { first }, new int[0]);
            // A second update replaces the first assignment rather than adding to it, so exactly
            // one row for the user remains, pointing at the second ID.
            functions.UpdateFunctionIdListToUser("assignuser", new[] { second }, new int[0]);
            functions.UpdateFunctionIdListToUserGroup(6, new[] { first });
            functions.UpdateFunctionIdListToUserGroup(6, new[] { second });
            Assert.Equal(second, Assert.Single(this.group.GetAllUsingUserIds(), x => x.UserId == "assignuser").PageLimitId);
            Assert.Equal(second, Assert.Single(this.group.GetAllUsingUserGroupIds(), x => x.UserGroupId == 6).PageLimitId);

            // Releasing removes every assignment of the user or user group.
            functions.ReleaseFunctionAvailableToUser("assignuser");
            functions.ReleaseFunctionAvailableToUserGroup(6);
            Assert.DoesNotContain(this.group.GetAllUsingUserIds(), x => x.UserId == "assignuser");
            Assert.DoesNotContain(this.group.GetAllUsingUserGroupIds(), x => x.UserGroupId == 6);
        }

        [Fact]
        public void AssignmentsRefuseBadInput()
        {
            IFunctionGroup functions = this.group;

            // A blank user ID, a null function list and an empty user ID are all refused before
            // any assignment changes.
            Assert.Throws<PrintAdminArgumentException>(() => functions.UpdateFunctionIdListToUser(" ", new int[0], new int[0]));
            Assert.Throws<PrintAdminArgumentException>(() => functions.UpdateFunctionIdListToUser("assignuser", null, new int[0]));
            Assert.Throws<PrintAdminArgumentException>(() => functions.UpdateFunctionIdListToUserGroup(6, null));
            Assert.Throws<PrintAdminArgumentException>(() => functions.ReleaseFunctionAvailableToUser(""));
            // Assert.Throws requires the exact type, so the failure on an unknown function ID is
            // the base PrintAdminException. The database error that caused it is kept as the inner
            // exception.
            var failure = Assert.Throws<PrintAdminException>(() => functions.UpdateFunctionIdListToUser("assignuser", new[] { 99999 }, new int[0]));
            Assert.NotNull(failure.InnerException);
        }

        [Fact]
        public void LookUpTheUsingPageLimit()
        {
            var id = TestDatabase.Create(this.group, "Using", 10, 20).Id;
            this.group.UpdateFunctionIdListToUser("usinguser", new[] { id }, new int[0]);
            this.group.UpdateFunctionIdListToUserGroup(7, new[] { id });

            // Each lookup returns the assigned page limit with its details.
            Assert.Equal(2, this.group.GetUsingPageLimitByUserId("usinguser").PageLimitDetailList.Count);
            Assert.Equal(2, this.group.GetUsingPageLimitByUserGroupId(7).PageLimitDetailList.Count);
            // A user or group with no assignment gets null, not an exception.
            Assert.Null(this.group.GetUsingPageLimitByUserId("usingnobody"));
            Assert.Null(this.group.GetUsingPageLimitByUserGroupId(70));
            Assert.Contains(this.group.GetAllUsingUserIds(), x => x.UserId == "usinguser" && x.PageLimitId == id);
            Assert.Contains(this.group.GetAllUsingUserGroupIds(), x => x.UserGroupId == 7 && x.PageLimitId == id);
            Assert.Throws<PrintAdminArgumentException>(() => this.group.GetUsingPageLimitByUserId(" "));
        }

        [Fact]
        public void LookUpTheLimitsOfManyUsersAndGroups()
        {
            // Created directly with LimitType.Function so the type lookup below has a known value.
            // Its ID is then found by its unique name.
            this.group.Create(new Model.PageLimit
            {
                Name = "Many",
                LimitType = LimitType.Function,
                PageLimitDetailList = new List<PageLimitDetail> { new PageLimitDetail { InitialPage = 10 } }
            });
            var id = this.group.GetPageLimitList().Single(x => x.Name == "Many").Id;
            var second = TestDatabase.Create(this.group, "Many second", 20).Id;
            // The user and the group are each assigned both page limits.
            this.group.UpdateFunctionIdListToUser("manyuser", new[] { id, second }, new int[0]);
            this.group.UpdateFunctionIdListToUserGroup(8, new[] { id, second });

            // Unknown IDs are left out of the returned dictionaries instead of being mapped to
            // null.
            var users = PageLimitGroup.GetPageLimitTypeListByUserIdList(new[] { "manyuser", "manynobody" });
            var groups = PageLimitGroup.GetPageLimitTypeListByUserGroupIdList(new[] { 8, 80 });

            Assert.Equal(LimitType.Function, Assert.Single(users, x => x.Key == "manyuser").Value);
            Assert.DoesNotContain("manynobody", users.Keys);
            Assert.Equal(LimitType.Function, Assert.Single(groups, x => x.Key == 8).Value);
            Assert.DoesNotContain(80, groups.Keys);
            // Each user or group gets one entry. The test expects the page limit named Many, whose
            // single detail starts at 10.
            var userLimit = Assert.Single(PageLimitGroup.GetPageLimitListByUserIdList(new[] { "manyuser", "manynobody" }));
            Assert.Equal("manyuser", userLimit.Key);
            Assert.Equal(10, Assert.Single(userLimit.Value.PageLimitDetailList).InitialPage);
            var groupLimit = Assert.Single(PageLimitGroup.GetPageLimitListByUserGroupIdList(new[] { 8, 80 }));
            Assert.Equal(8, groupLimit.Key);
            Assert.Equal(10, Assert.Single(groupLimit.Value.PageLimitDetailList).InitialPage);
            // The group ID version treats null and empty input like the user ID version.
            Assert.Throws<PrintAdminArgumentException>(() => PageLimitGroup.GetPageLimitTypeListByUserGroupIdList(null));
            Assert.Empty(PageLimitGroup.GetPageLimitTypeListByUserGroupIdList(new int[0]));
        }

        [Fact]
        public void ConfigurationLogHoldsTheOperationsAndValues()
        {
            var id = TestDatabase.Create(this.group, "Log", 1).Id;
            var pageLimit = this.group.GetPageLimit(id);
            pageLimit.Name = "Log changed";
            // The model's Update writes to the model's own log, not to the group's.
            pageLimit.Update();
            this.group.Remove(new[] { id });

            // The group records Add when TestDatabase.Create runs and Remove when the page limit
            // is removed.
            Assert.Equal(new[] { OperationType.Add, OperationType.Remove }, this.group.LogEntry.Select(x => x.Operation));
            Assert.Equal("Log", this.group.LogEntry[0].Values["Name"]);
            // The Remove entry captures the removed target's properties, including its ID.
            Assert.Equal(id, this.group.LogEntry[1].Values["Id"]);
            // Update logs the record as it was before the change (Write), then as it was saved
            // (Save).
            Assert.Equal(new[] { OperationType.Write, OperationType.Save }, pageLimit.LogEntry.Select(x => x.Operation));
            Assert.Equal("Log", pageLimit.LogEntry[0].Values["Name"]);
            Assert.Equal("Log changed", pageLimit.LogEntry[1].Values["Name"]);
            // Store records each readable, non-indexed public property without
            // IgnoreLoggingAttribute, so this checks that the model's LogEntry is not captured
            // into its own log.
            Assert.DoesNotContain("LogEntry", pageLimit.LogEntry[0].Values.Keys);
        }
    }
}

/*
 * Checks that PageLimitGroup rejects missing input with PrintAdminArgumentException. Create
 * refuses a null page limit, a blank name, and a detail list that is empty or unset. The user ID
 * lookup throws on a null array but returns an empty result for an empty one.
 */
using System.Collections.Generic;
using Mivolix.PrintAdmin.Common.Exception;
using Mivolix.PrintAdmin.PageLimit.Model;
using Xunit;

namespace Mivolix.PrintAdmin.PageLimit.Tests
{
    /// <summary>
    /// The argument checks that stop before the database.
    /// </summary>
    public class ArgumentTests
    {
        [Fact]
        public void CreateRefusesMissingArguments()
        {
            var group = new PageLimitGroup();
            var details = new List<PageLimitDetail> { new PageLimitDetail() };

            // A null page limit is refused outright.
            Assert.Throws<PrintAdminArgumentException>(() => group.Create(null));
            // A whitespace-only name counts as missing, even with a valid detail list.
            Assert.Throws<PrintAdminArgumentException>(
                () => group.Create(new Model.PageLimit { Name = " ", PageLimitDetailList = details }));
            // A valid name with an empty detail list is refused.
            Assert.Throws<PrintAdminArgumentException>(
                () => group.Create(new Model.PageLimit { Name = "a", PageLimitDetailList = new List<PageLimitDetail>() }));
            // A detail list that was never set is refused in the same way.
            Assert.Throws<PrintAdminArgumentException>(() => group.Create(new Model.PageLimit { Name = "a" }));
        }

        [Fact]
        public void LimitTypeListByUserIdList()
        {
            // Only null throws here: an empty array gives an empty result.
            Assert.Throws<PrintAdminArgumentException>(() => PageLimitGroup.GetPageLimitTypeListByUserIdList(null));
            Assert.Empty(PageLimitGroup.GetPageLimitTypeListByUserIdList(new string[0]));
        }
    }
}

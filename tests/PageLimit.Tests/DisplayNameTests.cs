/*
 * For each enum, collects the DisplayAttribute of each member that names a resource type. It
 * checks that the count matches the expected one and that each name resolves to non-blank text
 * from the resource.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Mivolix.PrintAdmin.PageLimit.Model;
using Xunit;

namespace Mivolix.PrintAdmin.PageLimit.Tests
{
    /// <summary>
    /// The display names of the settings.
    /// </summary>
    public class DisplayNameTests
    {
        [Theory]
        [InlineData(typeof(LimitType), 4)]
        [InlineData(typeof(ChargePriodType), 4)]
        [InlineData(typeof(ChargeDayOfWeek), 7)]
        [InlineData(typeof(ChargeMonth), 12)]
        public void EachDisplayNameResolvesToItsText(Type enumType, int count)
        {
            // GetFields with Public and Static returns only the enum's members, because the
            // backing value field is an instance field.
            var attributes = enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(x => x.GetCustomAttribute<DisplayAttribute>())
                .Where(x => x.ResourceType != null)
                .ToList();

            // For example, all seven ChargeDayOfWeek members must carry a resource-backed display
            // name.
            Assert.Equal(count, attributes.Count);
            Assert.All(attributes, x => Assert.False(string.IsNullOrWhiteSpace(x.GetName())));
            // GetName reads the resource entry named by Name, so text equal to the key would mean
            // nothing was translated.
            Assert.All(attributes, x => Assert.NotEqual(x.Name, x.GetName()));
        }
    }
}

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Mivolix.PrintAdmin.PageLimit.Model
{
    /// <summary>
    /// One row of a page limit, distinguished by LimitType, function and color. Update in PageLimit
    /// deletes and re-inserts every detail of a limit, so a detail's Id does not stay the same
    /// across updates.
    /// </summary>
    public class PageLimitDetail
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the page limit type of option of device.
        /// </summary>
        public LimitType LimitType { get; set; }

        /// <summary>
        /// Gets or sets the limit type of function.
        /// </summary>
        public LimitTypeOfFunction LimitTypeOfFunction { get; set; }

        /// <summary>
        /// Gets or sets the limit type of color.
        /// </summary>
        public LimitTypeOfColor LimitTypeOfColor { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether can do over limit or not.
        /// </summary>
        public bool Limit { get; set; }

        /// <summary>
        /// Gets or sets the initial page number.
        /// </summary>
        public int InitialPage { get; set; }

        /// <summary>
        /// Gets or sets the ID of PageLimit.
        /// </summary>
        public int PageLimitId { get; set; }

        /// <summary>
        /// Gets or sets the page limit.
        /// </summary>
        [ForeignKey("PageLimitId")]
        public virtual PageLimit PageLimit { get; set; }
    }
}

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Mivolix.PrintAdmin.PageLimit.Model
{
    /// <summary>
    /// Links a user group to a page limit through PageLimitId. It maps to the table
    /// PageLimitUsingUserGroupIds instead of the name derived from the class.
    /// </summary>
    [Table("PageLimitUsingUserGroupIds")]
    public class UsingUserGroupId
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the user group id.
        /// </summary>
        /// <value>The user group id.</value>
        public int UserGroupId { get; set; }

        /// <summary>
        /// Gets or sets the page limit Id.
        /// </summary>
        /// <value>The page limit Id.</value>
        public int PageLimitId { get; set; }

        /// <summary>
        /// Gets or sets the page limit.
        /// </summary>
        /// <value>The page limit.</value>
        [ForeignKey("PageLimitId")]
        public virtual PageLimit PageLimit { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Transactions;

using Mivolix.PrintAdmin.Common.Exception;
using Mivolix.PrintAdmin.Common.Logger;
using Mivolix.PrintAdmin.Common.Logger.Enum;
using Mivolix.PrintAdmin.PageLimit.Internal.Entity;

namespace Mivolix.PrintAdmin.PageLimit.Model
{
    /// <summary>
    /// This model is used to store page limit (copy/print only) information.
    /// </summary>
    public class PageLimit : IConfigurationLoggable
    {
        /// <summary>
        /// Max length of Name.
        /// </summary>
        private const int StrMaxLen = 50;

        /// <summary>
        /// The log entry container.
        /// </summary>
        private readonly ConfigurationLogContainer logs = new ConfigurationLogContainer();

        /// <summary>
        /// Gets the configuration log entries.
        /// </summary>
        /// <value>The configuration log entries.</value>
        [NotMapped]
        [IgnoreLogging]
        public IList<ConfigurationLogEntry> LogEntry
        {
            get
            {
                // Filled by Update: one entry holds the stored values before the changes and one
                // follows a successful save.
                return this.logs.LogEntry;
            }
        }

        /// <summary>
        /// Gets or sets ID of the page limit.
        /// </summary>
        /// <value>The ID of the page limit.</value>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the Name of the page limit.
        /// </summary>
        /// <value>The Name of the page limit.</value>
        [StringLength(StrMaxLen)]
        [Index(IsUnique = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the limit type.
        /// </summary>
        /// <value>The limit type of the page limit.</value>
        public LimitType LimitType { get; set; }

        /// <summary>
        /// Gets or sets the detail list of the page limit.
        /// </summary>
        /// <value>The detail list of the page limit.</value>
        public ICollection<PageLimitDetail> PageLimitDetailList { get; set; }

        /// <summary>
        /// Gets or sets the use or not use settings for schedule charge.
        /// </summary>
        public bool ScheduledCharge { get; set; }

        public ChargePriodType ChargePriodType { get; set; }

        public TimeSpan ChargeTime { get; set; }

        public ChargeDayOfWeek ChargeDayOfWeek { get; set; }

        public int ChargeDay { get; set; }

        public ChargeMonth ChargeMonth { get; set; }

        /// <summary>
        /// Gets or sets whether the remainder is carried over after the charge timing or not.
        /// </summary>
        public bool CarryOver { get; set; }

        /// <summary>
        /// Gets or sets the used user group Id list.
        /// </summary>
        public ICollection<UsingUserGroupId> UsingUserGroupIds { get; set; }

        /// <summary>
        /// Gets or sets the used user Id list.
        /// </summary>
        public ICollection<UsingUserId> UsingUserIds { get; set; }

        /// <summary>
        /// Updates the page limit.
        /// </summary>
        /// <exception>
        /// PrintAdminArgumentException:Argument is not specified.
        /// PrintAdminOverLapNameException:The specified name already exist.
        /// PrintAdminNotExistException:The page limit does not exist.
        /// PrintAdminException:Other errors.
        /// </exception>
        public void Update()
        {
            DebugLog.Write();
            // Validation runs before any transaction or context is opened, so a request with no
            // details or a blank name never reaches the database.
            if (this.PageLimitDetailList == null 
                || this.PageLimitDetailList.Count() == 0
                || string.IsNullOrWhiteSpace(this.Name))
            {
                var ex = new PrintAdminArgumentException(string.Empty);
                DebugLog.Write<PrintAdminArgumentException>(ex);
                throw ex;
            }

            try
            {
                // Nothing commits unless Complete is reached. Any exception below rolls back both
                // the deletion of old details and the insertion of new ones.
                using (var t = new TransactionScope(TransactionScopeOption.Required))
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    // The name check runs before the target is loaded, so a name clash is reported
                    // even when no record has this Id.
                    if (!new PageLimitGroup().CheckUniquePageLimitName(this.Name, this.Id))
                    {
                        var ex = new PrintAdminOverlapNameException(string.Empty);
                        DebugLog.Write<PrintAdminOverlapNameException>(ex);
                        throw ex;
                    }

                    // Details are loaded eagerly so the stored ones can be marked for deletion
                    // below.
                    var target = context.PageLimits.Include("PageLimitDetailList").Where(x => x.Id == this.Id).FirstOrDefault();
                    if (target == null)
                    {
                        var ex = new PrintAdminNotExistException(string.Empty);
                        DebugLog.Write<PrintAdminNotExistException>(ex);
                        throw ex;
                    }

                    // Snapshot of the stored values, taken before they are overwritten.
                    this.logs.Store(OperationType.Write, target);

                    // Only scalar fields and details are copied. UsingUserGroupIds and
                    // UsingUserIds on the stored record are left as they are.
                    target.Id = this.Id;
                    target.Name = this.Name;
                    target.LimitType = this.LimitType;
                    target.ScheduledCharge = this.ScheduledCharge;
                    target.ChargePriodType = this.ChargePriodType;
                    target.ChargeTime = this.ChargeTime;
                    target.ChargeDayOfWeek = this.ChargeDayOfWeek;
                    target.ChargeDay = this.ChargeDay;
                    target.ChargeMonth = this.ChargeMonth;
                    target.CarryOver = this.CarryOver;

                    // This iterates over a copy, because marking entries deleted can change the
                    // navigation collection while it is being walked.
                    target.PageLimitDetailList.ToList().ForEach(x => context.Entry(x).State = System.Data.Entity.EntityState.Deleted);

                    target.PageLimitDetailList = new List<PageLimitDetail>();
                    foreach (var detail in this.PageLimitDetailList)
                    {
                        // Id and foreign key are reset so each incoming detail is inserted as a
                        // new row linked to target, and the old rows are deleted rather than
                        // updated. The caller's detail objects are modified and attached to this
                        // context.
                        detail.Id = 0;
                        detail.PageLimitId = 0;
                        detail.PageLimit = null;
                        target.PageLimitDetailList.Add(detail);
                    }

                    context.SaveChanges();
                    t.Complete();

                    // The after-save snapshot is recorded only when SaveChanges and Complete
                    // succeeded.
                    this.logs.Store(OperationType.Save, target);
                }
            }
            catch (PrintAdminException)
            {
                // PrintAdmin exceptions from the checks above are rethrown unchanged. Any other
                // failure is wrapped in a PrintAdminException that keeps the original as its inner
                // exception.
                DebugLog.Write();
                throw;
            }
            catch (Exception ex)
            {
                DebugLog.Write<Exception>(ex);
                throw new PrintAdminException(null, ex);
            }

            DebugLog.Write();
        }
    }
}

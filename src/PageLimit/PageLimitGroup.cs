/*
 * Reads and maintains page-limit records and the link rows that bind user IDs and user-group IDs
 * to them. Each public method that touches data creates its own PageLimitDbContext and disposes it
 * before returning. Four static methods turn a list of user or group IDs into a dictionary holding
 * each ID's limit type or full limit. The instance methods fetch limits, create and remove them,
 * and replace or clear an ID's links, with every write inside a TransactionScope where SaveChanges
 * runs before Complete so that a failure rolls the change back. Create and Remove record each
 * affected limit in the shared logs container, which LogEntry exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivolix.PrintAdmin.Common;
using Mivolix.PrintAdmin.Common.Exception;
using Mivolix.PrintAdmin.Common.Logger;
using Mivolix.PrintAdmin.Common.Logger.Enum;
using Mivolix.PrintAdmin.PageLimit.Internal.Entity;
using Mivolix.PrintAdmin.PageLimit.Model;
using System.Transactions;
using LimitType = Mivolix.PrintAdmin.PageLimit.Model.LimitType;

namespace Mivolix.PrintAdmin.PageLimit
{
    using PageLimit = Mivolix.PrintAdmin.PageLimit.Model.PageLimit;

    /// <summary>
    ///     “ú—ÝŽžŠÔ‚ÉŠÖ‚·‚é‹@”\ŒQ’ñ‹Ÿƒ‰ƒCƒuƒ‰ƒŠB
    /// </summary>
    public class PageLimitGroup : IConfigurationLoggable, IFunctionGroup
    {
        /// <summary>
        ///     “ú—ÝŽžŠÔ‚ÉŠÖ‚·‚éƒƒO
        /// </summary>
        private readonly ConfigurationLogContainer logs =
            new ConfigurationLogContainer();

        /// <summary>
        ///     “ú—ÝŽžŠÔ§ŒÀƒO―Ù‚ÌŽæ“¾B
        /// </summary>
        public IList<ConfigurationLogEntry> LogEntry
        {
            // Returns the container's own list, so entries stored later by Create or Remove show
            // up in it; those are the only two methods in this class that store entries.
            get { return this.logs.LogEntry; }
        }

        /// <summary>
        ///     Žw’è—˜—pŽÒŽw‚Í—˜—pŽÒ—˜—pƒOƒ‹[ƒv–¼EID‘Îž “ú—ÝŽžŠÔ§ŒÀ§–¾§ŠÔ–¼‚Ì–¼Ì‚ðŽæ“¾B
        /// </summary>
        /// <param name="userIdList">—˜—pŽÒID‚ÌƒŠƒXƒg</param>
        /// <returns>“ú—ÝŽžŠÔ§ŒÀ‚Ìƒ^ƒCƒvƒŠƒXƒg</returns>
        public static Dictionary<string, LimitType>
            GetPageLimitTypeListByUserIdList(IReadOnlyList<string> userIdList)
        {
            DebugLog.Write().Invoke(userIdList);
            // The null check sits outside the try, so callers get PrintAdminArgumentException
            // itself rather than a wrapped PrintAdminException.
            if (userIdList == null)
            {
                throw new PrintAdminArgumentException();
            }
            var result =
                new Dictionary<string, LimitType>();
            // An empty list returns an empty dictionary without opening a database context.
            if (userIdList.Count == 0)
            {
                DebugLog.Write().Invoke(result);
                return result;
            }
            try
            {
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    //—LŒø“ú—ÝŽžŠÔ§ŒÀƒtƒ‰ƒO¨“ú—ÝŽžŠÔŽæ“¾
                    var usigUserIdData = context.UsingUserIds.Where(
                        x => userIdList.Contains(x.UserId));
                    // Both this and the next line are deferred LINQ queries; nothing is read until
                    // the loop below enumerates the link rows.
                    var pageLimitIdList = usigUserIdData
                        .Select(x => x.PageLimitId).Distinct();
                    var pageLimitData = context.PageLimits.Where(
                        x => pageLimitIdList.Contains(x.Id));

                    // For each link row, the matching limit is looked up by id. No ordering is
                    // applied, so a user with several link rows keeps whichever row is returned
                    // first, and links to a limit that no longer exists are skipped. Users with no
                    // link row are absent from the result. Example: rows (u1→3), (u1→5), (u2→9)
                    // with limit 9 missing may give {u1: type of limit 3}.
                    foreach (var item in usigUserIdData)
                    {
                        var data =
                            pageLimitData.Where(x => x.Id == item.PageLimitId)
                                .FirstOrDefault();
                        if (data != null && !result.ContainsKey(item.UserId))
                        {
                            result.Add(item.UserId, data.LimitType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                // Any failure while reading is wrapped with an empty message, and the original
                // exception becomes the inner exception.
                throw new PrintAdminException(string.Empty, ex);
            }
            DebugLog.Write().Invoke(result);
            return result;
        }

        /// <summary>
        ///     Žw’è—˜—pŽÒŽw‚Í—˜—pŽÒ—˜—pƒOƒ‹[ƒvID‘Îž “ú—ÝŽžŠÔ§ŒÀ§–¾§ŠÔ–¼‚Ì–¼Ì‚ðŽæ“¾B
        /// </summary>
        /// <param name="userGroupIdList">—˜—pŽÒID‚ÌƒŠƒXƒg</param>
        /// <returns>“ú—ÝŽžŠÔ§ŒÀ‚Ìƒ^ƒCƒvƒŠƒXƒg</returns>
        public static Dictionary<int, LimitType>
            GetPageLimitTypeListByUserGroupIdList(
            IReadOnlyList<int> userGroupIdList)
        {
            DebugLog.Write().Invoke(userGroupIdList);
            // Same checks as the user-ID version: null throws unwrapped, and an empty list returns
            // an empty dictionary without touching the database.
            if (userGroupIdList == null)
            {
                throw new PrintAdminArgumentException();
            }
            var result =
                new Dictionary<int, LimitType>();
            if (userGroupIdList.Count == 0)
            {
                DebugLog.Write().Invoke(result);
                return result;
            }
            try
            {
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    //—LŒø“ú—ÝŽžŠÔ§ŒÀƒtƒ‰ƒO¨“ú—ÝŽžŠÔŽæ“¾
                    var usigUserGroupIdData = context.UsingUserGroupIds.Where(
                        x => userGroupIdList.Contains(x.UserGroupId));
                    // Deferred like the user-ID queries; the group link rows are read only when
                    // the loop runs.
                    var pageLimitIdList = usigUserGroupIdData.Select(
                        x => x.PageLimitId).Distinct();
                    var pageLimitData = context.PageLimits.Where(
                        x => pageLimitIdList.Contains(x.Id));

                    // The first link row returned for each group wins. Groups with no link row, or
                    // whose linked limit is missing, are left out of the result.
                    foreach (var item in usigUserGroupIdData)
                    {
                        var data =
                            pageLimitData.Where(x => x.Id == item.PageLimitId)
                                .FirstOrDefault();
                        if (data != null && !result.ContainsKey(item.UserGroupId))
                        {
                            result.Add(item.UserGroupId, data.LimitType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
            DebugLog.Write().Invoke(result);
            return result;
        }

        /// <summary>
        ///     Žw’è—˜—pŽÒŽw‚Í—˜—pŽÒ—˜—pƒOƒ‹[ƒv–¼EID‘Îž “ú—ÝŽžŠÔ§ŒÀ§–¾§ŠÔ–¼‚Ì–¼Ì‚ðŽæ“¾B
        /// </summary>
        /// <param name="userIdList">—˜—pŽÒID‚ÌƒŠƒXƒg</param>
        /// <returns>“ú—ÝŽžŠÔ§ŒÀ‚Ìƒ^ƒCƒvƒŠƒXƒg</returns>
        public static Dictionary<string, PageLimit>
            GetPageLimitListByUserIdList(IReadOnlyList<string> userIdList)
        {
            DebugLog.Write().Invoke(userIdList);
            if (userIdList == null)
            {
                throw new PrintAdminArgumentException();
            }
            var result =
                new Dictionary<string, PageLimit>();
            // An empty list short-circuits to an empty dictionary, as in the type-only lookups.
            if (userIdList.Count == 0)
            {
                DebugLog.Write().Invoke(result);
                return result;
            }
            try
            {
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    //—LŒø“ú—ÝŽžŠÔ§ŒÀƒtƒ‰ƒO¨“ú—ÝŽžŠÔŽæ“¾
                    var usigUserIdData =
                        context.UsingUserIds
                            .Where(x => userIdList.Contains(x.UserId));
                    var pageLimitIdList = usigUserIdData
                        .Select(x => x.PageLimitId).Distinct();
                    // Include loads each limit's PageLimitDetailList in the same query, so the
                    // returned PageLimit objects carry their details after the context is
                    // disposed.
                    var pageLimitData = context.PageLimits.Include("PageLimitDetailList").Where(
                        x => pageLimitIdList.Contains(x.Id));

                    // As in the type lookup, the first link row per user decides the limit. The
                    // whole PageLimit object is stored, not just its LimitType.
                    foreach (var item in usigUserIdData)
                    {
                        var data =
                            pageLimitData.Where(x => x.Id == item.PageLimitId)
                                .FirstOrDefault();
                        if (data != null && !result.ContainsKey(item.UserId))
                        {
                            result.Add(item.UserId, data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
            DebugLog.Write().Invoke(result);
            return result;
        }

        /// <summary>
        ///     Žw’è—˜—pŽÒŽw‚Í—˜—pŽÒ—˜—pƒOƒ‹[ƒvID‘Îž “ú—ÝŽžŠÔ§ŒÀ§–¾§ŠÔ–¼‚Ì–¼Ì‚ðŽæ“¾B
        /// </summary>
        /// <param name="userGroupIdList">—˜—pŽÒƒOƒ‹[ƒvID‚ÌƒŠƒXƒg</param>
        /// <returns>“ú—ÝŽžŠÔ§ŒÀ‚Ìƒ^ƒCƒvƒŠƒXƒg</returns>
        public static Dictionary<int, PageLimit>
            GetPageLimitListByUserGroupIdList(IReadOnlyList<int> userGroupIdList)
        {
            DebugLog.Write().Invoke(userGroupIdList);
            if (userGroupIdList == null)
            {
                throw new PrintAdminArgumentException();
            }
            var result =
                new Dictionary<int, PageLimit>();
            // An empty list returns an empty dictionary without opening a context.
            if (userGroupIdList.Count == 0)
            {
                DebugLog.Write().Invoke(result);
                return result;
            }
            try
            {
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    //—LŒø“ú—ÝŽžŠÔ§ŒÀƒtƒ‰ƒO¨“ú—ÝŽžŠÔŽæ“¾
                    var usigUserGroupIdData =
                        context.UsingUserGroupIds
                            .Where(x => userGroupIdList.Contains(x.UserGroupId));
                    var pageLimitIdList = usigUserGroupIdData.Select(
                        x => x.PageLimitId).Distinct();
                    // Details are eagerly loaded so the limits stay usable once this method's
                    // context is gone.
                    var pageLimitData = context.PageLimits.Include("PageLimitDetailList").Where(
                        x => pageLimitIdList.Contains(x.Id));

                    // Duplicate group IDs among the link rows keep only the first limit returned,
                    // and links to missing limits are skipped.
                    foreach (var item in usigUserGroupIdData)
                    {
                        var data =
                            pageLimitData.Where(x => x.Id == item.PageLimitId)
                                .FirstOrDefault();
                        if (data != null && !result.ContainsKey(item.UserGroupId))
                        {
                            result.Add(item.UserGroupId, data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
            DebugLog.Write().Invoke(result);
            return result;
        }

        /// <summary>
        ///     Žw’èƒ†[ƒU[‚Ì‹@”\§ŒÀî•ñ‚ðíœ‚µB
        /// </summary>
        public void ReleaseFunctionAvailableToUser(string userId)
        {
            DebugLog.Write().Invoke(userId);
            // Blank or whitespace-only IDs are rejected before any transaction is opened.
            if (string.IsNullOrWhiteSpace(userId))
            {
                var ex = new PrintAdminArgumentException(string.Empty);
                DebugLog.Write().Invoke(ex);
                throw ex;
            }
            try
            {
                // If anything throws before Complete, disposing the scope without Complete rolls
                // back the deletion.
                using (var scp = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (var context = PageLimitDbContext.CreateDbContext())
                    {
                        // This only marks the user's link rows for deletion; SaveChanges issues
                        // the deletes, and a user with no links saves nothing.
                        this.RemoveUsingUserIdByUserId(context, userId);
                        context.SaveChanges();
                        scp.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
            DebugLog.Write().Invoke();
        }

        /// <summary>
        ///     Žw’èƒ†[ƒU[‚Ì‹@”\§ŒÀî•ñ‚ðíœ‚µB
        /// </summary>
        public void ReleaseFunctionAvailableToUserGroup(int userGroupId)
        {
            // There is no argument check: any group ID is accepted, and one with no link rows
            // simply saves nothing.
            DebugLog.Write().Invoke(userGroupId);
            try
            {
                using (var scp = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (var context = PageLimitDbContext.CreateDbContext())
                    {
                        // This marks the group's link rows on this context, and they are deleted
                        // by the SaveChanges that follows.
                        this.RemoveUsingUserGroupIdByUserGroupId(context, userGroupId);
                        context.SaveChanges();
                        scp.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
            DebugLog.Write().Invoke();
        }

        /// <summary>
        ///     Žw’èƒ†[ƒU[‚Ì‹@”\§ŒÀî•ñ‚ðXV‚·‚éB
        /// </summary>
        /// <param name="userId">—˜—pŽÒID</param>
        /// <param name="functionIdList">‹@”\§ŒÀID‚ÌƒŠƒXƒg</param>
        /// <param name="disableFunctionIdList">–³Œø‰»‚·‚é‹@”\§ŒÀID‚ÌƒŠƒXƒg</param>
        public void UpdateFunctionIdListToUser(
            string userId, int[] functionIdList, int[] disableFunctionIdList)
        {
            DebugLog.Write().Invoke(userId, functionIdList, disableFunctionIdList);
            // functionIdList may be empty, which leaves the user with no links, but it must not be
            // null. Only userId and functionIdList are checked here.
            if (string.IsNullOrWhiteSpace(userId) || functionIdList == null)
            {
                var ex = new PrintAdminArgumentException(string.Empty);
                DebugLog.Write().Invoke(ex);
                throw ex;
            }
            try
            {
                using (var scp = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (var context = PageLimitDbContext.CreateDbContext())
                    {
                        // Removal and inserts go through one SaveChanges under one transaction, so
                        // the user's links are replaced as a whole. Old rows {3, 5} with
                        // functionIdList {2, 7} end as exactly (userId,2) and (userId,7), or stay
                        // unchanged if the save fails.
                        this.RemoveUsingUserIdByUserId(context, userId);
                        foreach (var functionId in functionIdList)
                        {
                            var usingUserId = new UsingUserId();
                            usingUserId.UserId = userId;
                            // Each id becomes the PageLimitId of a new link row, with the value
                            // taken as given.
                            usingUserId.PageLimitId = functionId;
                            context.UsingUserIds.Add(usingUserId);
                        }
                        context.SaveChanges();
                        scp.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
            DebugLog.Write().Invoke();
        }

        /// <summary>
        ///     Žw’è—˜—pŽÒŽw‚Í—˜—pŽÒƒOƒ‹[ƒv‚Ì‹@”\§ŒÀî•ñ‚ðXV‚·‚éB
        /// </summary>
        /// <param name="userGroupId">—˜—pŽÒƒOƒ‹[ƒvID</param>
        /// <param name="functionIdList">‹@”\§ŒÀID‚ÌƒŠƒXƒg</param>
        public void UpdateFunctionIdListToUserGroup(
            int userGroupId,
            int[] functionIdList)
        {
            DebugLog.Write().Invoke(userGroupId, functionIdList);
            // Only a null list is rejected; an empty array clears every link for the group.
            if (functionIdList == null)
            {
                var ex = new PrintAdminArgumentException(string.Empty);
                DebugLog.Write().Invoke(ex);
                throw ex;
            }
            try
            {
                using (var scp = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (var context = PageLimitDbContext.CreateDbContext())
                    {
                        // Existing group links are marked for deletion first, and the new rows are
                        // added to the same context, so one SaveChanges swaps them.
                        this.RemoveUsingUserGroupIdByUserGroupId(context, userGroupId);
                        foreach (var functionId in functionIdList)
                        {
                            var usingUserGroupId = new UsingUserGroupId();
                            usingUserGroupId.UserGroupId = userGroupId;
                            usingUserGroupId.PageLimitId = functionId;
                            context.UsingUserGroupIds.Add(usingUserGroupId);
                        }
                        context.SaveChanges();
                        scp.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
            DebugLog.Write().Invoke();
        }

        /// <summary>
        ///     “ú—ÝŽžŠÔ§ŒÀ‚Ìˆê——‚ðŽæ“¾B
        /// </summary>
        /// <returns>“ú—ÝŽžŠÔ§ŒÀ‚ÌŒŸõŒ‹‰Ê</returns>
        public IReadOnlyList<PageLimit> GetPageLimitList()
        {
            DebugLog.Write().Invoke();
            IReadOnlyList<PageLimit> result = null;
            try
            {
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    // ToList reads the limits and their details while the context is still open.
                    // AsReadOnly wraps that list so callers cannot add or remove items.
                    result = context.PageLimits.Include("PageLimitDetailList")
                        .ToList()
                        .AsReadOnly();
                }
            }
            catch (PrintAdminNotExistException ex)
            {
                // A PrintAdminNotExistException is rethrown unchanged; the general handler below
                // wraps everything else with a null message.
                DebugLog.Write().Invoke(ex);
                throw;
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(null, ex);
            }
            DebugLog.Write().Invoke(result);
            return result;
        }

        /// <summary>
        ///     “ú—ÝŽžŠÔ§ŒÀ‚ÌŽæ“¾B
        /// </summary>
        /// <param name="pageLimitId">“ú—ÝŽžŠÔ§ŒÀID</param>
        /// <returns>“ú—ÝŽžŠÔ§ŒÀ</returns>
        public PageLimit GetPageLimit(int pageLimitId)
        {
            DebugLog.Write().Invoke(pageLimitId);
            try
            {
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    //“ú—ÝŽžŠÔ§ŒÀ§–¾§ŠÔŽæ“¾
                    var result = context.PageLimits.Include("PageLimitDetailList")
                        .Where(x => x.Id == pageLimitId).FirstOrDefault();
                    // A missing id is signalled by PrintAdminNotExistException instead of a null
                    // return. The catch for that type comes before the general one, so it reaches
                    // the caller unwrapped.
                    if (result == null)
                    {
                        throw new PrintAdminNotExistException();
                    }
                    // Returning inside the using block still disposes the context; the detail list
                    // is already loaded by Include.
                    return result;
                }
            }
            catch (PrintAdminNotExistException)
            {
                DebugLog.Write().Invoke();
                throw;
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(null, ex);
            }
        }

        /// <summary>
        ///     “ú—ÝŽžŠÔ§ŒÀ‚ÌŽæ“¾(—˜—p’†—˜—pŽÒ–Ú˜^E—˜—pƒOƒ‹[ƒv–Ú˜^‚Ì—˜—pó‹µ•t‚«)
        /// </summary>
        /// <param name="pageLimitId">“ú—ÝŽžŠÔ§ŒÀID</param>
        /// <returns>“ú—ÝŽžŠÔ§ŒÀ</returns>
        public PageLimit GetPageLimitWithUsingInfo(int pageLimitId)
        {
            DebugLog.Write().Invoke(pageLimitId);
            try
            {
                // Besides the details, both link collections are loaded so the caller can see
                // which users and groups use this limit.
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    //“ú—ÝŽžŠÔ§ŒÀ§–¾§ŠÔŽæ“¾
                    var result = context.PageLimits.Include("PageLimitDetailList").Include(
                        "UsingUserIds").Include("UsingUserGroupIds")
                        .Where(x => x.Id == pageLimitId).FirstOrDefault();
                    if (result == null)
                    {
                        // As in GetPageLimit, not-found is an exception that passes through
                        // unwrapped.
                        throw new PrintAdminNotExistException();
                    }
                    return result;
                }
            }
            catch (PrintAdminNotExistException)
            {
                DebugLog.Write().Invoke();
                throw;
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(null, ex);
            }
        }

        /// <summary>
        ///     “ú—ÝŽžŠÔ§ŒÀ‚Ì’Ç‰Á
        /// </summary>
        /// <param name="pageLimit">“ú—ÝŽžŠÔ§ŒÀ</param>
        public void Create(PageLimit pageLimit)
        {
            DebugLog.Write().Invoke(pageLimit);
            // A limit needs a non-null, non-empty detail list and a non-blank name. Any failure
            // throws before the transaction starts.
            if (pageLimit == null ||
                pageLimit.PageLimitDetailList == null ||
                pageLimit.PageLimitDetailList.Count() == 0 ||
                string.IsNullOrWhiteSpace(pageLimit.Name))
            {
                var ex = new PrintAdminArgumentException(string.Empty);
                DebugLog.Write().Invoke(ex);
                throw ex;
            }
            try
            {
                using (var scp = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (var context = PageLimitDbContext.CreateDbContext())
                    {
                        //“ú—ÝŽžŠÔ§ŒÀ–¼¡‚¢©‚Á‚æ
                        if (!this.CheckUniquePageLimitName(
                            pageLimit.Name, null))
                        {
                            // Passing null as id asks whether any existing limit at all has this
                            // name. A clash is thrown as PrintAdminOverlapNameException, which the
                            // first catch rethrows unwrapped.
                            var ex = new PrintAdminOverlapNameException(
                                string.Empty);
                            DebugLog.Write().Invoke(ex);
                            throw ex;
                        }
                        // Adding the limit also adds the new detail entities reachable through
                        // PageLimitDetailList, so one SaveChanges inserts both.
                        context.PageLimits.Add(pageLimit);
                        context.SaveChanges();
                        // The entry is stored only after SaveChanges succeeds, so a failed insert
                        // adds nothing to logs.
                        this.logs.Store(OperationType.Add, pageLimit);
                        scp.Complete();
                    }
                }
            }
            catch (PrintAdminOverlapNameException)
            {
                DebugLog.Write().Invoke();
                throw;
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(null, ex);
            }
            DebugLog.Write().Invoke();
        }

        /// <summary>
        ///     “ú—ÝŽžŠÔ§ŒÀ‚ÌíœB
        /// </summary>
        /// <param name="pageLimitIds">“ú—ÝŽžŠÔ§ŒÀ‚Ì—ñ</param>
        /// <returns>íœŒ““</returns>
        public int Remove(IReadOnlyList<int> pageLimitIds)
        {
            DebugLog.Write().Invoke(pageLimitIds);
            var result = 0;
            try
            {
                using (var scp = new TransactionScope(TransactionScopeOption.Required))
                {
                    using (var context = PageLimitDbContext.CreateDbContext())
                    {
                        //“ú—ÝŽžŠÔ§ŒÀŽæ“¾
                        var query =
                            context.PageLimits.Where(x => pageLimitIds.Contains(x.Id));
                        // The count is taken before deletion, so the result is the number of
                        // requested ids that matched existing limits. Ids {1, 4, 9} with only 1
                        // and 9 present return 2; an empty list returns 0 and removes nothing.
                        result = query.Count();
                        // RemoveRange only marks the matched limits; the rows stay in the database
                        // until SaveChanges.
                        context.PageLimits.RemoveRange(query);
                        // Enumerating query reads the rows again, and still finds them because
                        // SaveChanges has not run yet. Each removed limit is recorded in logs.
                        foreach (var item in query)
                        {
                            logs.Store(OperationType.Remove, item);
                        }
                        // Deletes are issued here, and the transaction commits only if this
                        // succeeds and Complete is reached.
                        context.SaveChanges();
                        scp.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
            DebugLog.Write().Invoke(result);
            return result;
        }

        /// <summary>
        ///     “ú—ÝŽžŠÔ§ŒÀ–¼¡‚¢©‚Á‚æ.
        ///     ‘Ç‰Ái”¼‰p‚Å‚àƒf[ƒ^‚ª‚È‚¯‚ê‚Î‚¯‚ð–¼Ì‚É‚Å‚«‚éj
        /// </summary>
        /// <param name="name">“ú—ÝŽžŠÔŠÔ–¼</param>
        /// <param name="id">“ú—ÝŽžŠÔID</param>
        /// <returns></returns>
        public bool CheckUniquePageLimitName(string name, int? id)
        {
            DebugLog.Write().Invoke(name, id);
            // The default is true, so a name counts as unique unless a matching row is found.
            var result = true;
            try
            {
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    // Without an id (new limit), any row with the same name is a clash. With an id
                    // (update), the limit's own row is excluded, so renaming limit 4 to the name
                    // it already has returns true, while a name used by limit 6 returns false.
                    if (!id.HasValue)
                    {
                        //—V‹KŽž
                        if (context.PageLimits.Any(p => p.Name == name))
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        //XVŽž
                        if (context.PageLimits.Any(
                            p => p.Name == name && p.Id != id))
                        {
                            result = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(null, ex);
            }
            DebugLog.Write().Invoke(result);
            return result;
        }
        /// <summary>
        ///     Žw’è‚³‚ê‚½—˜—pŽÒID‚ÉŠÖ˜A•t‚¯‚ç‚ê‚½“ú—ÝŽžŠÔ§ŒÀID‚ðŽæ“¾
        /// </summary>
        /// <param name="userId">—˜—pŽÒID</param>
        /// <returns>“ú—ÝŽžŠÔ§ŒÀID</returns>
        public PageLimit GetUsingPageLimitByUserId(string userId)
        {
            DebugLog.Write().Invoke(userId);
            PageLimit result = null;
            // Blank IDs throw PrintAdminArgumentException before the database is opened.
            if (string.IsNullOrWhiteSpace(userId))
            {
                var ex = new PrintAdminArgumentException(string.Empty);
                DebugLog.Write().Invoke(ex);
                throw ex;
            }
            try
            {
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    //“ú—ÝŽžŠÔ§ŒÀID
                    var usigUserIdData = context.UsingUserIds.FirstOrDefault(
                        x => x.UserId == userId);
                    // Only the first link row found for the user is used. No link, or a link to a
                    // missing limit, yields null rather than an exception.
                    if (usigUserIdData != null)
                    {
                        result =
                            context.PageLimits.Include("PageLimitDetailList")
                                .Where(x => x.Id == usigUserIdData.PageLimitId)
                                .FirstOrDefault();
                    }
                    //“ú—ÝŽžŠÔ§ŒÀ§–¾.‰´‚·‚éd—l‚É.
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
            return result;
        }

        /// <summary>
        ///     Žw’è‚³‚ê‚½—˜—pŽÒƒOƒ‹[ƒvID‚ÉŠÖ˜A•t‚¯‚ç‚ê‚½“ú—ÝŽžŠÔ§ŒÀID‚ðŽæ“¾
        /// </summary>
        /// <param name="userGroupId">—˜—pŽÒƒOƒ‹[ƒvID</param>
        /// <returns>“ú—ÝŽžŠÔ§ŒÀID</returns>
        public PageLimit GetUsingPageLimitByUserGroupId(int userGroupId)
        {
            DebugLog.Write().Invoke(userGroupId);
            PageLimit result = null;
            // There is no argument check here; any group ID is looked up.
            try
            {
                using (var context = PageLimitDbContext.CreateDbContext())
                {
                    //—˜—pŽÒ‚ÌŠÖŒW•t‚¯ƒf[ƒ^
                    var usigUserGroupIdData = context.UsingUserGroupIds.FirstOrDefault(
                        x => x.UserGroupId == userGroupId);
                    // The first link row found decides the limit. No link, or one to a missing
                    // limit, leaves result null.
                    if (usigUserGroupIdData != null)
                    {
                        result =
                            context.PageLimits.Include("PageLimitDetailList")
                                .Where(
                                    x =>
                                        x.Id == usigUserGroupIdData.PageLimitId)
                                .FirstOrDefault();
                    }
                    //“ú—ÝŽžŠÔ§ŒÀ§–¾.‰´‚·‚éd—l‚É.
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
            DebugLog.Write().Invoke(result);
            return result;
        }
        /// <summary>
        ///     ‘S“ú—ÝŽžŠÔ§ŒÀ‚Ì—˜—p’†—˜—pŽÒ–Ú˜^î•ñ‚ðŽæ“¾.
        /// </summary>
        /// <returns>—˜—p’†—˜—pŽÒ–Ú˜^ƒŠƒXƒg</returns>
        public IReadOnlyList<UsingUserId> GetAllUsingUserIds()
        {
            DebugLog.Write().Invoke();
            try
            {
                using (var context =
                    PageLimitDbContext.CreateDbContext())
                {
                    // ToList reads every user link row, unfiltered, before the context is
                    // disposed.
                    var result = context.UsingUserIds.ToList().AsReadOnly();
                    DebugLog.Write().Invoke(result);
                    return result;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
        }
        /// <summary>
        ///     ‘S“ú—ÝŽžŠÔ§ŒÀ‚Ì—˜—pŽÒƒOƒ‹[ƒv–Ú˜^î•ñ‚ðŽæ“¾.
        /// </summary>
        /// <returns>—˜—pŽÒƒOƒ‹[ƒv–Ú˜^ƒŠƒXƒg</returns>
        public IReadOnlyList<UsingUserGroupId> GetAllUsingUserGroupIds()
        {
            DebugLog.Write().Invoke();
            try
            {
                using (var context =
                    PageLimitDbContext.CreateDbContext())
                {
                    // Every group link row is read into memory before the context is disposed.
                    var result = context.UsingUserGroupIds.ToList().AsReadOnly();
                    DebugLog.Write().Invoke(result);
                    return result;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Write().Invoke(ex);
                throw new PrintAdminException(string.Empty, ex);
            }
        }
        /// <summary>
        ///     Žw’è‚³‚ê‚½—˜—pŽÒID‚É‘Î‚·‚é—LŒø“ú—ÝŽžŠÔˆê——‚ðíœ.
        /// </summary>
        /// <param name="context">DB</param>
        /// <param name="userId">—˜—pŽÒID</param>
        private void RemoveUsingUserIdByUserId(PageLimitDbContext context,
            string userId)
        {
            // This only marks the user's link rows for deletion on the given context, and the
            // caller must call SaveChanges on that same context. Rows the caller adds afterwards
            // are new entities and are not affected.
            var query = context.UsingUserIds.Where(tbl => tbl.UserId == userId);
            context.UsingUserIds.RemoveRange(query);
        }

        /// <summary>
        ///     Žw’è‚³‚ê‚½—˜—pŽÒƒOƒ‹[ƒvID‚É‘Î‚·‚é—LŒø“ú—ÝŽžŠÔˆê——‚ðíœ.
        /// </summary>
        /// <param name="context">DB</param>
        /// <param name="userGroupId">—˜—pŽÒƒOƒ‹[ƒvID</param>
        private void RemoveUsingUserGroupIdByUserGroupId(PageLimitDbContext context,
            int userGroupId)
        {
            // Same contract as the user version: this marks the group's rows on the caller's
            // context, and the caller saves.
            var query =
                context.UsingUserGroupIds.Where(tbl => tbl.UserGroupId == userGroupId);
            context.UsingUserGroupIds.RemoveRange(query);
        }
    }
}

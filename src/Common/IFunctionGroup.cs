namespace Mivolix.PrintAdmin.Common
{
    /// <summary>
    /// A group of functions that the user and user group management assigns and releases.
    /// </summary>
    public interface IFunctionGroup
    {
        /// <summary>
        /// Releases the functions assigned to the user.
        /// </summary>
        /// <param name="userId">The user ID.</param>
        void ReleaseFunctionAvailableToUser(string userId);

        /// <summary>
        /// Releases the functions assigned to the user group.
        /// </summary>
        /// <param name="userGroupId">The user group ID.</param>
        void ReleaseFunctionAvailableToUserGroup(int userGroupId);

        /// <summary>
        /// Replaces the functions assigned to the user.
        /// </summary>
        /// <param name="userId">The user ID.</param>
        /// <param name="functionIdList">The IDs of the functions to assign.</param>
        /// <param name="disableFunctionIdList">The IDs of the functions to disable.</param>
        void UpdateFunctionIdListToUser(string userId, int[] functionIdList, int[] disableFunctionIdList);

        /// <summary>
        /// Replaces the functions assigned to the user group.
        /// </summary>
        /// <param name="userGroupId">The user group ID.</param>
        /// <param name="functionIdList">The IDs of the functions to assign.</param>
        void UpdateFunctionIdListToUserGroup(int userGroupId, int[] functionIdList);
    }
}

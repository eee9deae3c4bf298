namespace Saas.Share
{
    /// <summary>
    /// 审核状态
    /// </summary>
    public enum ApproveState
    {
        /// <summary>
        /// 草稿
        /// </summary>
        Draft = 0,

        /// <summary>
        /// 已审核
        /// </summary>
        Approved = 1
    }
}

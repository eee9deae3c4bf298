using Saas.Share;

namespace Saas.Auditing
{
    /// <summary>
    /// 可审核
    /// </summary>
    public interface IApproved
    {
        /// <summary>
        /// 审核状态
        /// </summary>
        ApproveState State { get; set; }
    }

    /// <summary>
    /// 全审计
    /// </summary>
    public interface IFullAudited : Abp.Domain.Entities.Auditing.IFullAudited
    {
    }
}

using Abp.Domain.Entities.Auditing;
using Saas.Auditing;
using Saas.Share;

namespace Saas.Domain.Entities.Auditing
{
    /// <summary>
    /// 可审核的全审计实体
    /// </summary>
    public class ApproveEntity<TPrimaryKey> : FullAuditedEntity<TPrimaryKey>
        , IApproved
    {
        /// <summary>
        /// 审核状态
        /// </summary>
        public virtual ApproveState State { get; set; }
    }
}

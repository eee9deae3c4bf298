using Saas.Auditing;

namespace Saas.BillPushed.Domain
{
    /// <summary>
    /// 上游单据审核状态
    /// </summary>
    public interface IBillApproved : IApproved
    {
    }
}

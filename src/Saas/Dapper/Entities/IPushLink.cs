using Abp.Domain.Entities;

namespace Saas.Dapper.Entities
{
    /// <summary>
    /// 可有下游关联的单据
    /// </summary>
    public interface IPushLink : IEntity<int>
    {
        /// <summary>
        /// 单据类型
        /// </summary>
        string BillType();
    }

    /// <summary>
    /// 可由上游单据下推的单据
    /// </summary>
    public interface IMayHavePush : IPushLink
        , IMustHaveTenant
    {
        /// <summary>
        /// 上游单据Id,0为非下推
        /// </summary>
        int FSourceId { get; set; }

        /// <summary>
        /// 上游单据名称
        /// </summary>
        string FSourceName { get; set; }
    }
}

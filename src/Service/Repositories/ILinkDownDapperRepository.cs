using Abp.Dependency;
using Abp.Domain.Repositories;
using Mirero.Saas.BillPushed.Domain;
using Saas.BillPushed.Domain;
using Saas.BillPushed.Service.Domain;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Saas.BillPushed.Service.Repositories
{
    /// <summary>
    /// 关联仓储
    /// </summary>
    public interface ILinkDownDapperRepository
    {
        /// <summary>
        /// 获取单据下李表关联
        /// </summary>
        /// <param name="billType"></param>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        Task<List<ILinkDown>> GetAllLinkDwonAsync(string billType, int sourceId);


        /// <summary>
        /// Same name as the two-argument overload, but it also filters by the downstream bill type
        /// and returns concrete rows.
        /// </summary>
        Task<List<LinkDownBase>> GetAllLinkDwonAsync(string upBillType, int sourceId, string dwonBillType);
        /// <summary>
        /// 获取上游单据关联
        /// </summary>
        /// <param name="upBillType"></param>
        /// <param name="dwonBillType"></param>
        /// <param name="targetId"></param>
        /// <returns></returns>
        Task<List<LinkUpBase>> GetAllLinkUpAsync(string upBillType, string dwonBillType, int targetId);


        /// <summary>
        /// Null means no source row with this Id exists in that table.
        /// </summary>
        Task<IBillApproved> GetSourceApproveStatusAsync(string billTableName, int fSourceId);
    }
}

/*
 * Contract for recording, removing and reading the link between a pushed downstream bill and its
 * upstream bill. mustSourceApprove decides whether loading first requires the upstream bill to be
 * approved.
 */
using Abp.Dependency;
using Mirero.Saas.BillPushed.Domain;
using Saas.BillPushed.Domain;
using Saas.Dapper.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Saas.BillPushed
{
    public interface IPushedLinkDown
    {



        /// <summary>
        /// 加载下游单据关联
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="mustSourceApprove"></param>
        /// <returns></returns>
        IMayHavePush LoadLinkDown(object entity, bool mustSourceApprove = true);

        Task<IMayHavePush> LoadLinkDownAsync(object entity, bool mustSourceApprove = true);

        /// <summary>
        /// Counterpart of LoadLinkDown that deletes the recorded link instead of saving it.
        /// </summary>
        IMayHavePush RemoveLinkDown(object entity);

        Task<IMayHavePush> RemoveLinkDownAsync(object entity);


        Task<List<ILinkDown>> GetDownAssociatedAsync(object entity);

    }
}

/*
 * Contract for writing downstream-link rows, with saving and removing both scoped by the upstream
 * bill type.
 */
using Abp.Dependency;
using Saas.BillPushed.Domain;
using System.Threading.Tasks;

namespace Saas.BillPushed.Service
{
    public interface IPushTargetDapperRepository : ITransientDependency
    {

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sourceType"></param>
        /// <param name="linkDown"></param>
        /// <returns></returns>
        Task<ILinkDown> SaveLinkDownAsync(string sourceType, ILinkDown linkDown);

        /// <summary>
        /// The manager passes the downstream entity's Id as id.
        /// </summary>
        Task RemoveLinkDownAsync(string sourceType, int id);
    }
}

/*
 * Reads an entity's downstream links through the link repository, and offers a null-object variant
 * that returns an empty list. The real class handles only entities implementing IPushLink and
 * queries the repository by the entity's bill type and Id.
 */
using Abp.Dependency;
using Saas.BillPushed.Domain;
using Saas.BillPushed.Service.Repositories;
using Saas.Dapper.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Saas.BillPushed
{
    /// <summary>
    /// base nash功能给实体返回关联下游表
    /// </summary>
    public class LinkDownBills : ILinkDownBills
        , ITransientDependency
    {


        protected readonly ILinkDownDapperRepository _linkDownDapperRepository;
        #region ctro
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="linkDownDapperRepository"></param>
        public LinkDownBills(ILinkDownDapperRepository linkDownDapperRepository)
        {
            _linkDownDapperRepository = linkDownDapperRepository;
        }

        #endregion ctor

        public List<ILinkDown> GetDownAssociated(object entity)
        {

            // Blocks on the async call; GetResult rethrows the original exception instead of an
            // AggregateException.
            return GetDownAssociatedAsync(entity).GetAwaiter().GetResult();
        }

        public async Task<List<ILinkDown>> GetDownAssociatedAsync(object entity)
        {
            if (!(entity is IPushLink link))
            {
                // A non-IPushLink entity yields null here, not an empty list, so callers must
                // handle both null and empty results.
                return null;
            }
            return await _linkDownDapperRepository.GetAllLinkDwonAsync(link.BillType(), link.Id);
        }

    }

    /// <summary>
    /// 空对象
    /// </summary>
    public sealed class NullLinkDownBills : ILinkDownBills
        , ITransientDependency
    {

        /// <summary>
        /// One shared instance is enough because the class holds no state.
        /// </summary>
        public static NullLinkDownBills Instance { get; } = new NullLinkDownBills();


        public List<ILinkDown> GetDownAssociated(object entity)
        {
            // A new list on each call, so a caller that changes it does not affect other callers.
            return new List<ILinkDown>();
        }

        public Task<List<ILinkDown>> GetDownAssociatedAsync(object entity)
        {
            return Task.FromResult( new List<ILinkDown>());
        }
    }
}

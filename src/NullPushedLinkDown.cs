/*
 * Null-object IPushedLinkDown: loading or removing a link does nothing and returns null, and
 * reading downstream links returns a new empty list. Instance can be used wherever no real link
 * handling is wired.
 */
using Abp.Dependency;
using Saas.BillPushed.Domain;
using Saas.Dapper.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Saas.BillPushed
{
    /// <summary>
    /// 空对象
    /// </summary>
    public sealed class NullPushedLinkDown : IPushedLinkDown
    {

        public static NullPushedLinkDown Instance { get; } = new NullPushedLinkDown();


        /// <summary>
        /// Returns an empty list rather than null, unlike PushedLinkDown for a non-IPushLink
        /// entity.
        /// </summary>
        public Task<List<ILinkDown>> GetDownAssociatedAsync(object entity)
        {
            return Task.FromResult(new List<ILinkDown>());
        }

        public IMayHavePush LoadLinkDown(object entity, bool mustSourceApprove = true)
        {
            return null;
        }

        public Task<IMayHavePush> LoadLinkDownAsync(object entity, bool mustSourceApprove = true)
        {
            return Task.FromResult<IMayHavePush>(null);
        }

        public IMayHavePush RemoveLinkDown(object entity)
        {
            return null;
        }

        public Task<IMayHavePush> RemoveLinkDownAsync(object entity)
        {
            return Task.FromResult<IMayHavePush>(null);
        }


    }
}

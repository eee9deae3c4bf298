/*
 * Contract for reading the downstream links recorded for an entity, in synchronous and
 * asynchronous form.
 */
using Abp.Dependency;
using Saas.BillPushed.Domain;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Saas.BillPushed
{
    public interface ILinkDownBills : ITransientDependency
    {

        Task<List<ILinkDown>> GetDownAssociatedAsync(object entity);

        List<ILinkDown> GetDownAssociated(object entity);

    }
}

/*
 * An int-keyed approvable entity, fully audited, with no members of its own.
 */
using Abp.Domain.Entities.Auditing;
using Saas.Auditing;
using Saas.Domain.Entities.Auditing;
using Saas.Share;

namespace Saas.BillPushed.Domain
{
    public class BillApproved : ApproveEntity<int>
        , IBillApproved
        , Saas.Auditing.IFullAudited
    {

    }
}

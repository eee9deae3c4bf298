/*
 * Carries a pushed bill's link together with its upstream and downstream bill descriptions through
 * the push flow, and builds from them the downstream-link row that gets saved.
 */
using Abp.Domain.Entities;
using Saas.Dapper.Entities;
using Saas.InnerData;

namespace Saas.BillPushed.Domain.Do
{
    public class TargetEntityDo
    {
        public virtual IMayHavePush Link { get; set; }
        public virtual IBillInfo SourceInfo { get; set; }
        public virtual IBillInfo TargetInfo { get; set; }

        public LinkDownBase ToLinkDown()
        {

            // Link and TargetInfo must be set before this call; SourceInfo is not read. SourceId
            // is the upstream bill's Id and TargetId is the pushed entity's own Id.
            return new LinkDownBase()
            {
                SourceId = Link.FSourceId,
                TargetName = TargetInfo.BillName,
                TargetTitle = TargetInfo.BillTitle,
                TargetTableName = TargetInfo.BillTableName,
                TargetId = Link.Id,
                TenantId = Link.TenantId
            };
        }
    }

}

/*
 * Defines a tenant-scoped entity that pairs an upstream bill's type, title and table with a
 * downstream bill's type, title and table.
 */
using Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Saas.BillPushed.Service.Domain
{
    public interface IPushTarget
    {
        string BillType { get; set; }
        string BillTitle { get; set; }
        string BillTableName { get; set; }
        string TargetType { get; set; }
        string TargetTitile { get; set; }
        string TargetTableName { get; set; }
    }

    /// <summary>
    /// 下游单据承载基
    /// 用于保存所谓的上游表头信息
    /// </summary>
    public class PushTargetBase : Entity<int>
            , IPushTarget
            , IMustHaveTenant
    {
        /// <summary>
        /// Bill* members describe the upstream bill and Target* members describe the downstream
        /// bill it is pushed to.
        /// </summary>
        public virtual string BillType { get; set; }

        public virtual string BillTitle { get; set; }

        public virtual string BillTableName { get; set; }

        public virtual string TargetType { get; set; }

        public virtual string TargetTitile { get; set; }

        public virtual string TargetTableName { get; set; }

        /// <summary>
        /// Required by IMustHaveTenant, so ABP's tenant filter limits queries to the current
        /// tenant.
        /// </summary>
        public virtual int TenantId { get; set; }
    }
}

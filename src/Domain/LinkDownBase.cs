/*
 * Defines the downstream-link record, which ties an upstream bill's Id to a downstream bill's
 * type, title, table and Id within one tenant; ToLinkDown in TargetEntityDo builds these rows.
 */
using Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace Saas.BillPushed.Domain
{
    public interface ILinkDown : IEntity<int>, IMustHaveTenant
    {
        int SourceId { get; set; }
        string TargetName { get; set; }
        string TargetTitle { get; set; }
        string TargetTableName { get; set; }
        int TargetId { get; set; }
    }

    /// <summary>
    /// 下游关联
    /// </summary>
    public class LinkDownBase : Entity<int>
        , ILinkDown
    {
        /// <summary>
        /// 系统来源Id
        /// </summary>
        public virtual int SourceId { get; set; }


        /// <summary>
        /// 下游单据类型
        /// </summary>
        public virtual string TargetName { get; set; }


        /// <summary>
        /// 下游单据表头名称
        /// </summary>
        public virtual string TargetTitle { get; set; }

        /// <summary>
        /// Table of the downstream bill, copied from its bill info when the link is built.
        /// </summary>
        public virtual string TargetTableName { get; set; }


        /// <summary>
        /// 具体实体Id或src单ID
        /// </summary>
        public virtual int TargetId { get; set; }

        /// <summary>
        /// TargetBillNo is not part of ILinkDown, and ToLinkDown does not set it, so rows built
        /// there leave it null.
        /// </summary>
        public virtual string TargetBillNo { get; set; }

        public virtual int TenantId { get; set; }
    }


}

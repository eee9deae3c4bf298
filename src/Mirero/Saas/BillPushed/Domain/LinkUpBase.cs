using Saas.InnerData;

namespace Mirero.Saas.BillPushed.Domain
{
    /// <summary>
    /// 上游关联
    /// </summary>
    public class LinkUpBase
    {
        /// <summary>
        /// 上游Id
        /// </summary>
        public virtual int SourceId { get; set; }

        /// <summary>
        /// 上游单据编号
        /// </summary>
        public virtual string SourceBillNo { get; set; }

        /// <summary>
        /// 上游单据类型
        /// </summary>
        public virtual string SourceName { get; set; }


        /// <summary>
        /// 上游单据表头名称
        /// </summary>
        public virtual string SourceTitle { get; set; }
    } // end class

} //end namespace

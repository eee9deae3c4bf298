/*
 * Describes one BillInfo row: a short type code such as PO, a bill name such as PurchaseOrder, a
 * display title, and the table that holds those bills.
 */
namespace Saas.InnerData
{
    /// <summary>
    /// 单据信息
    /// </summary>
    public interface IBillInfo
    {
        string BillType { get; }
        string BillName { get; }
        string BillTitle { get; }
        string BillTableName { get; }
    }

    /// <summary>
    /// 单据信息
    /// </summary>
    public class BillInfo : IBillInfo
    {
        public virtual string BillType { get; set; }

        public virtual string BillName { get; set; }

        public virtual string BillTitle { get; set; }

        public virtual string BillTableName { get; set; }
    }
}

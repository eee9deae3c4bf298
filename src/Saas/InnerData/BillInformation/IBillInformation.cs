/*
 * Defines the two BillInfo lookups and a null object whose methods return null for any input, so
 * callers handle it like a missing row.
 */
namespace Saas.InnerData.BillInformation
{
    /// <summary>
    /// 单据信息查询
    /// </summary>
    public interface IBillInformation
    {
        /// <summary>
        /// 按单据名称获取,无则为null
        /// </summary>
        IBillInfo GetByBillName(string billName);

        /// <summary>
        /// 按单据类型获取,无则为null
        /// </summary>
        IBillInfo GetByBillType(string billType);
    }

    /// <summary>
    /// 空对象
    /// </summary>
    public sealed class NullBillInformation : IBillInformation
    {
        /// <summary>
        /// One shared instance is enough, since the class holds no state.
        /// </summary>
        public static NullBillInformation Instance { get; } = new NullBillInformation();

        public IBillInfo GetByBillName(string billName)
        {
            return null;
        }

        public IBillInfo GetByBillType(string billType)
        {
            return null;
        }
    }
}

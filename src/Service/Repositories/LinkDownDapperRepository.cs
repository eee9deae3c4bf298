/*
 * Reads the LinkDown table in both directions. From a source bill it lists the downstream links;
 * from a downstream bill it finds the source, with that bill's name and title taken from BillInfo.
 * It also reads the Id and State of one row in a source bill's own table, for the approval check.
 * Each method opens a new SQLite connection on the default connection string.
 */
using Abp.Dependency;
using Abp.Domain.Uow;
using Dapper;
using Microsoft.Data.Sqlite;
using Mirero.Saas.BillPushed.Domain;
using Saas.BillPushed.Domain;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Saas.BillPushed.Service.Repositories
{
    /// <summary>
    /// 关联仓储,读取LinkDown表与上游单据表
    /// </summary>
    public class LinkDownDapperRepository : ILinkDownDapperRepository
        , ITransientDependency
    {
        protected readonly IConnectionStringResolver _connectionStringResolver;

        public LinkDownDapperRepository(IConnectionStringResolver connectionStringResolver)
        {
            _connectionStringResolver = connectionStringResolver;
        }

        /// <summary>
        /// 获取单据下李表关联
        /// </summary>
        /// <param name="billType"></param>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        public virtual async Task<List<ILinkDown>> GetAllLinkDwonAsync(string billType, int sourceId)
        {
            // Delegates with a null downstream type, which the SQL treats as no filter.
            // ToList<ILinkDown> copies the rows into a new list, because a List<LinkDownBase>
            // can't be cast to List<ILinkDown>.
            return (await GetAllLinkDwonAsync(billType, sourceId, null)).ToList<ILinkDown>();
        }

        /// <summary>
        /// 获取单据下李表关联,dwonBillType为null时不按下游单据类型过滤
        /// </summary>
        /// <param name="upBillType"></param>
        /// <param name="sourceId"></param>
        /// <param name="dwonBillType"></param>
        /// <returns></returns>
        public virtual async Task<List<LinkDownBase>> GetAllLinkDwonAsync(string upBillType, int sourceId, string dwonBillType)
        {
            using (var connection = CreateConnection())
            {
                // SourceType is only filtered on, not selected. With upBillType PO, sourceId 1 and
                // dwonBillType GoodsReceipt, only rows whose TargetName is GoodsReceipt come back;
                // passing null drops that condition.
                return (await connection.QueryAsync<LinkDownBase>(
                    "SELECT Id, SourceId, TargetName, TargetTitle, TargetTableName, TargetId, TenantId FROM LinkDown"
                    + " WHERE SourceType = @upBillType AND SourceId = @sourceId AND (@dwonBillType IS NULL OR TargetName = @dwonBillType)"
                    , new { upBillType, sourceId, dwonBillType })).ToList();
            }
        }

        /// <summary>
        /// 获取上游单据关联
        /// </summary>
        /// <param name="upBillType"></param>
        /// <param name="dwonBillType"></param>
        /// <param name="targetId"></param>
        /// <returns></returns>
        public virtual async Task<List<LinkUpBase>> GetAllLinkUpAsync(string upBillType, string dwonBillType, int targetId)
        {
            using (var connection = CreateConnection())
            {
                // LEFT JOIN keeps a link whose source type has no BillInfo row, with null
                // SourceName and SourceTitle. For PO, GoodsReceipt and 40, the seeded data yields
                // SourceId 1, PurchaseOrder and its title.
                return (await connection.QueryAsync<LinkUpBase>(
                    "SELECT l.SourceId, b.BillName AS SourceName, b.BillTitle AS SourceTitle FROM LinkDown l"
                    + " LEFT JOIN BillInfo b ON b.BillType = l.SourceType"
                    + " WHERE l.SourceType = @upBillType AND l.TargetName = @dwonBillType AND l.TargetId = @targetId"
                    , new { upBillType, dwonBillType, targetId })).ToList();
            }
        }

        /// <summary>
        /// 获取上游单据审核状态,单据不存在为null
        /// </summary>
        /// <param name="billTableName"></param>
        /// <param name="fSourceId"></param>
        /// <returns></returns>
        public virtual async Task<IBillApproved> GetSourceApproveStatusAsync(string billTableName, int fSourceId)
        {
            using (var connection = CreateConnection())
            {
                // The table name is spliced into the text because SQL parameters can carry only
                // values. The State integer maps onto ApproveState, and an Id with no row gives
                // null.
                return await connection.QueryFirstOrDefaultAsync<BillApproved>(
                    $"SELECT Id, State FROM {billTableName} WHERE Id = @fSourceId", new { fSourceId });
            }
        }

        protected virtual SqliteConnection CreateConnection()
        {
            return new SqliteConnection(_connectionStringResolver.GetNameOrConnectionString(new ConnectionStringResolveArgs()));
        }
    }
}

/*
 * Looks up BillInfo rows by bill name or by bill type, opening a new SQLite connection on the
 * default connection string for each call.
 */
using Abp.Dependency;
using Abp.Domain.Uow;
using Dapper;
using Microsoft.Data.Sqlite;

namespace Saas.InnerData.BillInformation
{
    /// <summary>
    /// 单据信息查询,读取BillInfo表
    /// </summary>
    public class DapperBillInformation : IBillInformation
        , ITransientDependency
    {
        protected readonly IConnectionStringResolver _connectionStringResolver;

        public DapperBillInformation(IConnectionStringResolver connectionStringResolver)
        {
            _connectionStringResolver = connectionStringResolver;
        }

        public virtual IBillInfo GetByBillName(string billName)
        {
            using (var connection = CreateConnection())
            {
                // QueryFirstOrDefault gives null when no row matches, as IBillInformation
                // promises; if several rows share a name, whichever SQLite returns first wins.
                return connection.QueryFirstOrDefault<BillInfo>(
                    "SELECT BillType, BillName, BillTitle, BillTableName FROM BillInfo WHERE BillName = @billName", new { billName });
            }
        }

        public virtual IBillInfo GetByBillType(string billType)
        {
            using (var connection = CreateConnection())
            {
                return connection.QueryFirstOrDefault<BillInfo>(
                    "SELECT BillType, BillName, BillTitle, BillTableName FROM BillInfo WHERE BillType = @billType", new { billType });
            }
        }

        protected virtual SqliteConnection CreateConnection()
        {
            // Empty resolve args yield the default connection string, which the startup module
            // sets in PreInitialize; Dapper opens the connection itself.
            return new SqliteConnection(_connectionStringResolver.GetNameOrConnectionString(new ConnectionStringResolveArgs()));
        }
    }
}

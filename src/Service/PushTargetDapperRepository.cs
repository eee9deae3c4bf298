/*
 * Writes and deletes rows of the LinkDown table; each row ties a source bill type and source Id to
 * one downstream bill. Every call opens its own SQLite connection on the default connection
 * string.
 */
using Abp.Dependency;
using Abp.Domain.Uow;
using Dapper;
using Microsoft.Data.Sqlite;
using Saas.BillPushed.Domain;
using System.Threading.Tasks;

namespace Saas.BillPushed.Service
{
    /// <summary>
    /// 下游关联仓储,关联保存在LinkDown表
    /// </summary>
    public class PushTargetDapperRepository : IPushTargetDapperRepository
        , ITransientDependency
    {
        protected readonly IConnectionStringResolver _connectionStringResolver;

        public PushTargetDapperRepository(IConnectionStringResolver connectionStringResolver)
        {
            _connectionStringResolver = connectionStringResolver;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sourceType"></param>
        /// <param name="linkDown"></param>
        /// <returns></returns>
        public virtual async Task<ILinkDown> SaveLinkDownAsync(string sourceType, ILinkDown linkDown)
        {
            // Placeholders other than SourceType are filled from linkDown's properties of the same
            // names; the source type is added by hand because it arrives as a separate argument.
            var parameters = new DynamicParameters(linkDown);
            parameters.Add("SourceType", sourceType);

            using (var connection = CreateConnection())
            {
                // RETURNING Id hands back the key SQLite assigned to the new row, and it is
                // written into the same linkDown instance that is returned.
                linkDown.Id = await connection.ExecuteScalarAsync<int>(
                    "INSERT INTO LinkDown (SourceType, SourceId, TargetName, TargetTitle, TargetTableName, TargetId, TenantId)"
                    + " VALUES (@SourceType, @SourceId, @TargetName, @TargetTitle, @TargetTableName, @TargetId, @TenantId) RETURNING Id"
                    , parameters);
            }
            return linkDown;
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="sourceType"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public virtual async Task RemoveLinkDownAsync(string sourceType, int id)
        {
            using (var connection = CreateConnection())
            {
                // Matches only source type and target Id, so every link with that target Id under
                // the source type is deleted, whatever its TargetName. No match deletes nothing
                // and raises no error.
                await connection.ExecuteAsync("DELETE FROM LinkDown WHERE SourceType = @sourceType AND TargetId = @id"
                    , new { sourceType, id });
            }
        }

        protected virtual SqliteConnection CreateConnection()
        {
            return new SqliteConnection(_connectionStringResolver.GetNameOrConnectionString(new ConnectionStringResolveArgs()));
        }
    }
}

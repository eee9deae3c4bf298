/*
 * Supplies the host-side bill classes, a test module that points ABP at a new SQLite file for each
 * bootstrapper, and a base class that seeds that file and deletes it after each test.
 */
using Abp;
using Abp.Configuration.Startup;
using Abp.Dependency;
using Abp.Domain.Entities;
using Abp.Modules;
using Dapper;
using Microsoft.Data.Sqlite;
using Saas.Dapper.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Saas.BillPushed.Tests
{
    /// <summary>
    /// The host application's part: its bill classes, its startup module and its database.
    /// </summary>
    public class PurchaseOrder : Entity<int>, IPushLink
    {
        public string BillType() => "PO";
    }

    public class GoodsReceipt : Entity<int>, IMayHavePush
    {
        public int FSourceId { get; set; }
        /// <summary>
        /// Defaults to the seeded PurchaseOrder bill name, so tests need to set only FSourceId.
        /// </summary>
        public string FSourceName { get; set; } = "PurchaseOrder";
        public int TenantId { get; set; }
        public string BillType() => "GR";
    }

    [DependsOn(typeof(SaasBillPushedModule))]
    public class TestModule : AbpModule
    {
        public override void PreInitialize()
        {
            // A GUID file name gives each test its own database file in the temp folder.
            Configuration.DefaultNameOrConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        }
    }

    /// <summary>
    /// Boots the module on a new SQLite file with the shipped schema, two bill types, an approved
    /// purchase order (Id 1) and a draft one (Id 2).
    /// </summary>
    public abstract class HostTestBase : IDisposable
    {
        /// <summary>
        /// A new IocManager per instance keeps each test's container separate; xUnit creates a new
        /// class instance for each test.
        /// </summary>
        protected readonly AbpBootstrapper _bootstrapper = AbpBootstrapper.Create<TestModule>(o => o.IocManager = new IocManager());

        protected HostTestBase()
        {
            // Initialize must run first: Execute reads the connection string through the
            // container, and the module sets it in PreInitialize.
            _bootstrapper.Initialize();
            Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"))
                + "CREATE TABLE PurchaseOrder (Id INTEGER PRIMARY KEY, State INTEGER NOT NULL);"
                + "INSERT INTO PurchaseOrder VALUES (1, 1), (2, 0);"
                + "INSERT INTO BillInfo VALUES ('PO', 'PurchaseOrder', '采购订单', 'PurchaseOrder'), ('GR', 'GoodsReceipt', '入库单', 'GoodsReceipt');");
        }

        protected T Resolve<T>() => _bootstrapper.IocManager.Resolve<T>();

        protected void Execute(string sql)
        {
            using var connection = new SqliteConnection(Resolve<IAbpStartupConfiguration>().DefaultNameOrConnectionString);
            connection.Execute(sql);
        }

        /// <summary>
        /// Every link row as "SourceType|SourceId|TargetName|TargetId|TenantId".
        /// </summary>
        protected List<string> LinkRows()
        {
            using var connection = new SqliteConnection(Resolve<IAbpStartupConfiguration>().DefaultNameOrConnectionString);
            // ORDER BY Id lists rows in insertion order, matching the arrays the tests compare
            // against.
            return connection.Query<string>("SELECT SourceType || '|' || SourceId || '|' || TargetName || '|' || TargetId || '|' || TenantId FROM LinkDown ORDER BY Id").ToList();
        }

        public void Dispose()
        {
            // The path is read before disposal, since Resolve needs the container alive.
            var file = new SqliteConnectionStringBuilder(Resolve<IAbpStartupConfiguration>().DefaultNameOrConnectionString).DataSource;
            _bootstrapper.Dispose();
            // Pooled connections keep the file open; clearing the pools lets File.Delete remove
            // it.
            SqliteConnection.ClearAllPools();
            File.Delete(file);
        }
    }
}

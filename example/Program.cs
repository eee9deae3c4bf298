/*
 * Seeds a fresh SQLite file with the schema, two bill types and two purchase orders, then boots
 * the ABP module tree. It pushes a goods receipt down from order 1 and prints the resulting link
 * from both ends. It then shows that a push from the draft order 2 fails with an exception, and
 * that removing the receipt's link leaves order 1 with none. The seeding connection and the module
 * both read ConnectionString, so they work on the same example.db.
 */
using Abp;
using Abp.Domain.Entities;
using Abp.Modules;
using Dapper;
using Microsoft.Data.Sqlite;
using Saas.BillPushed;
using Saas.BillPushed.Service.Repositories;
using Saas.Dapper.Entities;
using System;
using System.IO;

// The host application's part: a startup module, its database and its two bill classes.
File.Delete("example.db");
using (var connection = new SqliteConnection(ExampleModule.ConnectionString))
{
    // BillInfo columns run BillType, BillName, BillTitle, BillTableName. The State values follow
    // ApproveState, where 1 is Approved and 0 is Draft.
    connection.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"))
        + "INSERT INTO BillInfo VALUES ('PO', 'PurchaseOrder', '采购订单', 'PurchaseOrder'), ('GR', 'GoodsReceipt', '入库单', 'GoodsReceipt');"
        + "CREATE TABLE PurchaseOrder (Id INTEGER PRIMARY KEY, State INTEGER NOT NULL);"
        + "INSERT INTO PurchaseOrder VALUES (1, 1), (2, 0);"); // 1 approved, 2 draft
}

using var bootstrapper = AbpBootstrapper.Create<ExampleModule>();
bootstrapper.Initialize();
var pushed = bootstrapper.IocManager.Resolve<IPushedLinkDown>();

// FSourceName is matched against BillName, so the link is stored under the source type PO together
// with the receipt's bill name.
var receipt = new GoodsReceipt { Id = 40, FSourceId = 1, FSourceName = "PurchaseOrder" };
pushed.LoadLinkDown(receipt);
foreach (var link in bootstrapper.IocManager.Resolve<ILinkDownBills>().GetDownAssociated(new PurchaseOrder { Id = 1 }))
{
    Console.WriteLine($"PurchaseOrder 1 -> {link.TargetName} {link.TargetId} ({link.TargetTitle})");
}
foreach (var link in await bootstrapper.IocManager.Resolve<ILinkDownDapperRepository>().GetAllLinkUpAsync("PO", "GoodsReceipt", 40))
{
    Console.WriteLine($"GoodsReceipt 40 <- {link.SourceName} {link.SourceId} ({link.SourceTitle})");
}

try
{
    pushed.LoadLinkDown(new GoodsReceipt { Id = 41, FSourceId = 2, FSourceName = "PurchaseOrder" });
}
catch (Exception e)
{
    Console.WriteLine($"GoodsReceipt 41 from the draft order: {e.Message}");
}

// Deletes by source type and receipt Id, so the count printed below is 0.
pushed.RemoveLinkDown(receipt);
Console.WriteLine($"Links left after removal: {bootstrapper.IocManager.Resolve<ILinkDownBills>().GetDownAssociated(new PurchaseOrder { Id = 1 }).Count}");

[DependsOn(typeof(SaasBillPushedModule))]
public class ExampleModule : AbpModule
{
    public const string ConnectionString = "Data Source=example.db";

    public override void PreInitialize()
    {
        Configuration.DefaultNameOrConnectionString = ConnectionString;
    }
}

public class PurchaseOrder : Entity<int>, IPushLink
{
    public string BillType() => "PO";
}

public class GoodsReceipt : Entity<int>, IMayHavePush
{
    public int FSourceId { get; set; }
    public string FSourceName { get; set; }
    public int TenantId { get; set; }
    public string BillType() => "GR";
}

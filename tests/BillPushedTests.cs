/*
 * Boots the module on a fresh database for each test and checks, against the seeded rows, how
 * pushing a bill down records, lists, reads back and removes LinkDown rows. The cases cover the
 * registered implementations, the null objects, bills with no source, missing bill information and
 * the source approval check. LinkRows shows exactly what was written, or that nothing was.
 */
using Saas.BillPushed.Service;
using Saas.BillPushed.Service.Domain;
using Saas.BillPushed.Service.Repositories;
using Saas.InnerData.BillInformation;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Saas.BillPushed.Tests
{
    public class BillPushedTests : HostTestBase
    {
        [Fact]
        public void Module_boots_with_the_real_services()
        {
            var pushed = Assert.IsType<PushedLinkDown>(Resolve<IPushedLinkDown>());
            // The push service must carry the Dapper lookup rather than NullBillInformation, or
            // every bill info lookup would come back null.
            Assert.IsType<DapperBillInformation>(pushed.BillInformation);
            Assert.IsType<LinkDownBills>(Resolve<ILinkDownBills>());
            Assert.IsType<PushedLinkDownManagerment>(Resolve<IPushedLinkDownManagerment>());
            Assert.IsType<LinkDownDapperRepository>(Resolve<ILinkDownDapperRepository>());
            Assert.IsType<PushTargetDapperRepository>(Resolve<IPushTargetDapperRepository>());
        }

        [Fact]
        public void LoadLinkDown_saves_one_link_under_the_source_bill_type()
        {
            // FSourceName defaults to PurchaseOrder, so the link is stored under type PO with the
            // receipt's bill name, its Id and TenantId 7.
            var receipt = new GoodsReceipt { Id = 40, FSourceId = 1, TenantId = 7 };

            Assert.Same(receipt, Resolve<IPushedLinkDown>().LoadLinkDown(receipt));
            Assert.Equal(new[] { "PO|1|GoodsReceipt|40|7" }, LinkRows());
        }

        [Fact]
        public void RemoveLinkDown_deletes_the_entitys_links_without_an_approval_check()
        {
            var pushed = Resolve<IPushedLinkDown>();
            pushed.LoadLinkDown(new GoodsReceipt { Id = 40, FSourceId = 1 });
            var fromDraft = new GoodsReceipt { Id = 41, FSourceId = 2 };
            // Order 2 is a draft, so this push succeeds only with the approval check turned off.
            pushed.LoadLinkDown(fromDraft, mustSourceApprove: false);

            Assert.Same(fromDraft, pushed.RemoveLinkDown(fromDraft));
            // Only the removed receipt's link goes; the remaining row shows TenantId left at its
            // default of 0.
            Assert.Equal(new[] { "PO|1|GoodsReceipt|40|0" }, LinkRows());
        }

        [Fact]
        public async Task Downstream_links_are_listed_for_the_source_bill()
        {
            var pushed = Resolve<IPushedLinkDown>();
            pushed.LoadLinkDown(new GoodsReceipt { Id = 40, FSourceId = 1 });
            pushed.LoadLinkDown(new GoodsReceipt { Id = 41, FSourceId = 1 });
            // Pushed from order 2 with the check off, so it must not appear among order 1's links
            // below.
            pushed.LoadLinkDown(new GoodsReceipt { Id = 42, FSourceId = 2 }, false);
            var order = new PurchaseOrder { Id = 1 };

            Assert.Equal(new[] { 40, 41 }, Resolve<ILinkDownBills>().GetDownAssociated(order).Select(l => l.TargetId));
            Assert.Equal(new[] { 40, 41 }, (await pushed.GetDownAssociatedAsync(order)).Select(l => l.TargetId));
            // An object that is not a bill gives null here rather than an empty list.
            Assert.Null(Resolve<ILinkDownBills>().GetDownAssociated(new object()));

            var repository = Resolve<ILinkDownDapperRepository>();
            Assert.Equal(2, (await repository.GetAllLinkDwonAsync("PO", 1, "GoodsReceipt")).Count);
            // A downstream type with no links filters every row out.
            Assert.Empty(await repository.GetAllLinkDwonAsync("PO", 1, "SalesReturn"));
        }

        [Fact]
        public async Task Upstream_links_carry_the_source_bill_info()
        {
            Resolve<IPushedLinkDown>().LoadLinkDown(new GoodsReceipt { Id = 40, FSourceId = 1 });

            var up = Assert.Single(await Resolve<ILinkDownDapperRepository>().GetAllLinkUpAsync("PO", "GoodsReceipt", 40));
            // The source name and title come from the BillInfo join, not from the link row.
            Assert.Equal((1, "PurchaseOrder", "采购订单"), (up.SourceId, up.SourceName, up.SourceTitle));
        }

        [Fact]
        public async Task Null_stand_ins_do_nothing()
        {
            var receipt = new GoodsReceipt { Id = 40, FSourceId = 1 };
            // The null object returns null from every load and remove, and empty lists from the
            // lookups.
            var pushed = NullPushedLinkDown.Instance;

            Assert.Null(pushed.LoadLinkDown(receipt));
            Assert.Null(await pushed.LoadLinkDownAsync(receipt));
            Assert.Null(pushed.RemoveLinkDown(receipt));
            Assert.Null(await pushed.RemoveLinkDownAsync(receipt));
            Assert.Empty(await pushed.GetDownAssociatedAsync(receipt));
            Assert.Empty(NullLinkDownBills.Instance.GetDownAssociated(receipt));
            Assert.Empty(await NullLinkDownBills.Instance.GetDownAssociatedAsync(receipt));
        }

        [Fact]
        public async Task Entities_without_a_source_are_skipped_and_incomplete_ones_throw()
        {
            var pushed = Resolve<IPushedLinkDown>();

            Assert.Null(await pushed.LoadLinkDownAsync(new PurchaseOrder { Id = 1 }));
            // A bill that isn't IMayHavePush and one with FSourceId 0 are both skipped and return
            // null rather than an error.
            Assert.Null(await pushed.LoadLinkDownAsync(new GoodsReceipt { Id = 40 }));
            Assert.Null(await pushed.RemoveLinkDownAsync(new GoodsReceipt { Id = 40 }));
            // A blank source name or a zero downstream Id throws instead.
            Assert.Contains("上游单据类型不能为空",
                (await Assert.ThrowsAsync<Exception>(() => pushed.LoadLinkDownAsync(new GoodsReceipt { Id = 40, FSourceId = 1, FSourceName = " " }))).Message);
            Assert.Contains("下游单据Id不能为'0'",
                (await Assert.ThrowsAsync<Exception>(() => pushed.LoadLinkDownAsync(new GoodsReceipt { FSourceId = 1 }))).Message);
            Assert.Empty(LinkRows());
        }

        [Fact]
        public async Task Missing_bill_info_throws_before_writing()
        {
            var pushed = Resolve<IPushedLinkDown>();

            // SalesOrder has no BillInfo row, so the source lookup fails.
            Assert.Contains("上游单据信息不存在",
                (await Assert.ThrowsAsync<Exception>(() => pushed.LoadLinkDownAsync(new GoodsReceipt { Id = 40, FSourceId = 1, FSourceName = "SalesOrder" }))).Message);
            // Removing the GR row makes the downstream lookup fail next, with a different message.
            Execute("DELETE FROM BillInfo WHERE BillType = 'GR'");
            Assert.Contains("下游单据信息不存在",
                (await Assert.ThrowsAsync<Exception>(() => pushed.LoadLinkDownAsync(new GoodsReceipt { Id = 40, FSourceId = 1 }))).Message);
            Assert.Empty(LinkRows());
        }

        [Fact]
        public async Task Source_bill_must_exist_and_be_approved_unless_skipped()
        {
            var pushed = Resolve<IPushedLinkDown>();

            // Order 99 doesn't exist and order 2 is a draft; each case throws and leaves LinkDown
            // empty.
            Assert.Contains("上游单据不存在",
                (await Assert.ThrowsAsync<Exception>(() => pushed.LoadLinkDownAsync(new GoodsReceipt { Id = 40, FSourceId = 99 }))).Message);
            Assert.Contains("上游单据未审核",
                (await Assert.ThrowsAsync<Exception>(() => pushed.LoadLinkDownAsync(new GoodsReceipt { Id = 40, FSourceId = 2 }))).Message);
            Assert.Empty(LinkRows());

            // Turning the check off skips even the existence test, so a link to the missing order
            // 99 is saved.
            Assert.NotNull(await pushed.LoadLinkDownAsync(new GoodsReceipt { Id = 40, FSourceId = 99 }, mustSourceApprove: false));
            Assert.Equal(new[] { "PO|99|GoodsReceipt|40|0" }, LinkRows());
        }
    }
}

/*
 * Checks document rules without a device: how a document totals its lines, when a blind count is
 * accepted, and which menu actions the item context menu offers from a menu tree.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.ContextMenu;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using Xunit;

namespace Tests.Domain
{
    public class DocumentTests
    {
        private static DocumentLine Line(decimal qty, decimal enteredQty)
        {
            return new DocumentLine("1") { Qty = qty, EnteredQty = enteredQty };
        }

        [Fact]
        public void BlindCount_IsValidOnlyWhenCountsMatch_UntilTheRecountsAreUsedUp()
        {
            var document = new Document("D1") { BlindTotalNumberOfRecounts = 1 };
            // The first line counts 4 of 5, the second was added with Qty 0 and 2 entered, and the
            // third is voided with Qty 3 and nothing entered.
            document.DocumentLines.AddRange(new List<DocumentLine> { Line(5, 4), Line(0, 2), new DocumentLine("3") { Qty = 3, Voided = true } });

            // The expected 6 is 4 + 2 entered, and 7 is 5 + 2, so the voided line's 3 is left out
            // of both.
            Assert.Equal(6m, document.NumberOfItems);
            Assert.Equal(7m, document.TotalQtyWithAddedLines);
            Assert.True(document.HasChanges());
            // Counting 4 against 5 fails validation while a recount remains. Using up the one
            // allowed recount makes the same entries valid.
            Assert.False(document.ValidateDocumentLineEntries());

            document.IncreaseBlindRecountCounter();
            Assert.True(document.ValidateDocumentLineEntries());

            document.ClearDocument();
            Assert.False(document.HasChanges());
        }

        [Fact]
        public void ItemContextMenu_OffersTheItemDocumentActionsOfTheWholeTree()
        {
            // Nodes without an action only group others. The blind item pick sits one level down
            // beside the all-list pick, with WhoAmI at the top.
            var root = new TreeNode(null, null);
            var pick = new TreeNode(null, root);
            root.Children.Add(pick);
            root.Children.Add(new TreeNode(new WhoAmI(), root));
            pick.Children.Add(new TreeNode(new PickSalesOrderAllList("W1"), pick));
            pick.Children.Add(new TreeNode(new PickSalesOrderItemBlind("W1"), pick));

            var nodes = ContextMenu.GetAvailableNodes(ContextMenu.ContextMenuType.Item, new MenuTree { Root = root });

            // Only the blind item pick comes back, so neither the list pick nor WhoAmI is offered
            // for an item.
            Assert.IsType<PickSalesOrderItemBlind>(Assert.Single(nodes).ActionItem);
        }
    }
}

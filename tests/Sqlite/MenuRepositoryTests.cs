/*
 * Builds a menu tree from replicated headers and lines saved in two rounds, checking that the
 * second round keeps the first. GetMenuTree turns each line into a submenu or an action. A line of
 * type 0 names another menu by its code and becomes a child carrying that menu's caption. Type 1
 * lines become action items chosen by their code. The test expects children ordered by line id, 20
 * before 100, and the line with status 1 left out.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Inventory.Replication;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Menus;
using Xunit;

namespace Tests.Sqlite
{
    public class MenuRepositoryTests : SqliteTest
    {
        private static ReplInvMenuLine Line(string menuId, int lineId, string lineType, string code, string status)
        {
            // Text starts out equal to the code. MaskType "1" on every line is what makes the
            // WORKLIST action a counting mask list.
            return new ReplInvMenuLine { MenuId = menuId, LineId = lineId, Text = code, LineType = lineType, Code = code, Status = status, MaskType = "1" };
        }

        [Fact]
        public void GetMenuTree_BuildsSubmenusAndActionsFromEveryPage()
        {
            var headers = new MenuHeadersImportRepository();
            var lines = new MenuLinesImportRepository();
            // Two pages of one replication run: the second must not remove the first.
            headers.Save(new List<ReplInvMenu> { new ReplInvMenu { Code = "MAIN", Text = "Anna's menu" } });
            lines.Save(new List<ReplInvMenuLine> { Line("MAIN", 100, "1", "ITEMCARD", "0"), Line("MAIN", 20, "0", "C'NT", "0"), Line("MAIN", 30, "1", "WHOAMI", "1") }, false);
            headers.Save(new List<ReplInvMenu> { new ReplInvMenu { Code = "C'NT", Text = "Counting" } });
            var worklistLine = Line("C'NT", 10, "1", "WORKLIST", "0");
            // Overriding Text shows that the action's caption comes from the line text, not from
            // the code.
            worklistLine.Text = "Anna's list";
            lines.Save(new List<ReplInvMenuLine> { worklistLine }, false);

            var root = new MenuRepository().GetMenuTree("MAIN").Root;

            Assert.Equal("Anna's menu", root.Caption);
            Assert.Equal(2, root.Children.Count);
            Assert.Equal("Counting", root.Children[0].Caption);
            Assert.Equal("Anna's list", Assert.Single(root.Children[0].Children).Caption);
            var worklist = Assert.IsType<MaskList>(root.Children[0].Children[0].ActionItem);
            Assert.Equal(MaskType.CountingMask, worklist.MaskType);
            // The ITEMCARD line yields an ItemLookup action, while WHOAMI, whose status is 1, adds
            // no child.
            Assert.IsType<ItemLookup>(root.Children[1].ActionItem);
        }
    }
}

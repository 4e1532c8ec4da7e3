/*
 * Builds the menu tree shown to the user from two SQLite tables. A menu header gives a menu's
 * title and bitmap, and its active menu lines become that menu's children. GetMenuTree starts at
 * one menu id and GetNode recurses from there: a line of code type "1" becomes a leaf that holds
 * the ActionItem CodeToActionItem picks from the line's code, and a line of code type "0" names
 * another menu id, which is loaded the same way as a child subtree. Each node visited costs two
 * separate queries, each on its own connection, and any database failure surfaces as an
 * InventoryException.
 */
using System;
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.SpecialCase;
using MelriVik.Omni.Domain.Services.Inventory.Menus;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Menus
{
    public class MenuRepository : IMenuRepository
    {
        /// <summary>
        /// MenuHeaderGetById uses only the first row this returns.
        /// </summary>
        private static readonly string getMenuHeaderCommandText =
            @"Select * From MenuHeaderTable where MenuId=@MenuId";

        /// <summary>
        /// Lines with any STATUS other than '0' are never loaded, so they never appear in the tree.
        /// Ordering by lineid fixes the order of each node's children.
        /// </summary>
        private static readonly string getMenuLinesCommandText =
            @"Select * From MenuLineTable where MenuId=@MenuId and STATUS='0' order by lineid";

        /// <summary>
        /// The root has no parent. If menuId has no header, the tree is a single node with no
        /// caption and no children.
        /// </summary>
        public MenuTree GetMenuTree(string menuId)
        {
            return new MenuTree {Root = GetNode(menuId, null)};
        }

        /// <summary>
        /// Returns the node for menuId attached to parent. Menu ids reached through code-type "0"
        /// lines are followed with no record of ids already visited, so the menu data must not
        /// contain a menu that leads back to itself or to an ancestor.
        /// </summary>
        private TreeNode GetNode(string menuId, TreeNode parent)
        {
            // The node is created before the header lookup, so a missing header still yields a
            // node, with a null action and no caption, which the caller adds to its children.
            var treeNode = new TreeNode(null, parent);
            var menuHeader = MenuHeaderGetById(menuId);

            if (menuHeader == null)
                return treeNode;

            // Lines are loaded only after a header is found. A header with no active lines gives a
            // node with an empty Children list.
            List<MenuLine> menuLines = MenuLinesByMenuId(menuId);

            // A submenu takes its caption from its own header Title, not from the Text of the menu
            // line that points to it.
            treeNode.Caption = menuHeader.Title;
            treeNode.Bitmap = menuHeader.Bitmap;

            foreach (MenuLine menuLine in menuLines)
            {
                TreeNode subNode = null;

                // For code type "1", the line's Code selects the action and the line itself
                // supplies the caption and bitmap.
                if (menuLine.CodeType == "1") // Action Item
                {
                    subNode = new TreeNode(CodeToActionItem(menuLine), treeNode);
                    subNode.Caption = menuLine.Text;
                    subNode.Bitmap = menuLine.Bitmap;
                    
                    treeNode.Children.Add(subNode);
                }
                else if (menuLine.CodeType == "0" && !string.IsNullOrEmpty(menuLine.Code)) // Menu
                {
                    // For code type "0" with a non-empty Code, Code is the child's menu id, and
                    // the whole child subtree is built before the next line is handled. Lines with
                    // any other code type, or type "0" with an empty Code, are skipped and get no
                    // node.
                    subNode = GetNode(menuLine.Code, treeNode);
                    treeNode.Children.Add(subNode);
                }
            }
            return treeNode;
        }

        /// <summary>
        /// Maps a menu line's Code to an ActionItem. Matching ignores letter case because the code
        /// is upper-cased first. A code that is not listed, including an empty one, falls to the
        /// default and gives an UnknownActionItem instead of an error.
        /// </summary>
        private ActionItem CodeToActionItem(MenuLine line)
        {
            string itemType = line.Code.ToUpper();

            switch (itemType)
            {
                // A work list needs a mask type and, optionally, a mask group. MaskType is
                // converted to an integer and cast to the enum, so a stored 2 becomes (MaskType)2;
                // the cast does not check that the value is a defined member. An empty MaskGroupId
                // leaves the group null.
                case "WORKLIST":
                    MaskGroup maskGroup = null;
                    if (!string.IsNullOrEmpty(line.MaskGroupId))
                    {
                        maskGroup = new MaskGroup(line.MaskGroupId);
                    }

                    return new MaskList((MaskType) Convert.ToInt32(line.MaskType), maskGroup, line.Text);
                // A worksheet opens the single mask named by the line's MaskId.
                case "WORKSHEET":
                    return new MaskProcess(line.MaskId);
                // The three card lookups receive line.Code as stored, not the upper-cased copy
                // used for matching, together with the card view and the item, customer or vendor
                // key.
                case "ITEMCARD":
                    return new ItemLookup(line.Code, line.CardView, line.ItemNo, line.LocationCode);
                case "CUSTOMERCARD":
                    return new CustomerLookup(line.Code, line.CardView, line.CustomerId);
                case "VENDORCARD":
                    return new VendorLookup(line.Code, line.CardView, line.VendorId);
                case "CHANGESTORE":
                    return new ChangeStore();
                // The four data-update codes share two classes and differ only in DataUpdateType:
                // the UPD codes ask for OnlyNew and the FULL codes ask for Full.
                case "UPDMASTER":
                    return new MasterDataUpdate(DataUpdateType.OnlyNew);
                case "FULLMASTER":
                    return new MasterDataUpdate(DataUpdateType.Full);
                case "UPDCUSTVENDOR":
                    return new CustomerVendorDataUpdate(DataUpdateType.OnlyNew);
                case "FULLCUSTVENDOR":
                    return new CustomerVendorDataUpdate(DataUpdateType.Full);
                // WHOAMI, UNSENTDOCS, UNSENTWORKSHEETS and MAINTAINDB take nothing from the line.
                case "WHOAMI":
                    return new WhoAmI();
                case "UNSENTDOCS":
                    return new UnsentDocuments();
                case "UNSENTWORKSHEETS":
                    return new UnsentWorksheets();
                // Both codes produce the same DataRetrieval action with no arguments.
                case "DATARETRIEVAL":
                case "VIEWDATARETRIEVED":
                    return new DataRetrieval();
                case "MAINTAINDB":
                    return new MaintainDb();
                // From here to the default, each action is built from the line's LocationCode
                // alone, and all other fields of the line are ignored.
                case "DOCUMENTSEARCH":
                    return new DocumentSearch(line.LocationCode);
                case "DOCUMENTSEARCHBLIND":
                    return new DocumentSearchBlind(line.LocationCode);
                // The PICK codes combine a document kind (TO, SO or PRO) with a scope (ALL,
                // ACTIVE, LOCAL or ITEM) and a mode (CREATE, BLIND or LIST), and each combination
                // maps to its own class. Each kind has CREATE codes only for ALL, ACTIVE and
                // LOCAL. A new combination needs both its class and a case label equal to the
                // stored code in upper case.
                case "PICKTOALLCREATE":
                    return new PickTransferOrderCreateAll(line.LocationCode);
                case "PICKTOACTIVECREATE":
                    return new PickTransferOrderCreateActive(line.LocationCode);
                case "PICKTOLOCALCREATE":
                    return new PickTransferOrderCreateLocal(line.LocationCode);
                case "PICKSOALLCREATE":
                    return new PickSalesOrderCreateAll(line.LocationCode);
                case "PICKSOACTIVECREATE":
                    return new PickSalesOrderCreateActive(line.LocationCode);
                case "PICKSOLOCALCREATE":
                    return new PickSalesOrderCreateLocal(line.LocationCode);
                case "PICKPROALLCREATE":
                    return new PickPurchaseReturnOrderCreateAll(line.LocationCode);
                case "PICKPROACTIVECREATE":
                    return new PickPurchaseReturnOrderCreateActive(line.LocationCode);
                case "PICKPROLOCALCREATE":
                    return new PickPurchaseReturnOrderCreateLocal(line.LocationCode);
                case "PICKPROACTIVEBLIND":
                    return new PickPurchaseReturnOrderActiveBlind(line.LocationCode);
                case "PICKPROACTIVELIST":
                    return new PickPurchaseReturnOrderActiveList(line.LocationCode);
                case "PICKPROALLBLIND":
                    return new PickPurchaseReturnOrderAllBlind(line.LocationCode);
                case "PICKPROALLLIST":
                    return new PickPurchaseReturnOrderAllList(line.LocationCode);
                case "PICKPROITEMBLIND":
                    return new PickPurchaseReturnOrderItemBlind(line.LocationCode);
                case "PICKPROITEMLIST":
                    return new PickPurchaseReturnOrderItemList(line.LocationCode);
                case "PICKPROLOCALBLIND":
                    return new PickPurchaseReturnOrderLocalBlind(line.LocationCode);
                case "PICKPROLOCALLIST":
                    return new PickPurchaseReturnOrderLocalList(line.LocationCode);
                case "PICKSOACTIVEBLIND":
                    return new PickSalesOrderActiveBlind(line.LocationCode);
                case "PICKSOACTIVELIST":
                    return new PickSalesOrderActiveList(line.LocationCode);
                case "PICKSOALLBLIND":
                    return new PickSalesOrderAllBlind(line.LocationCode);
                case "PICKSOALLLIST":
                    return new PickSalesOrderAllList(line.LocationCode);
                case "PICKSOITEMBLIND":
                    return new PickSalesOrderItemBlind(line.LocationCode);
                case "PICKSOITEMLIST":
                    return new PickSalesOrderItemList(line.LocationCode);
                case "PICKSOLOCALBLIND":
                    return new PickSalesOrderLocalBlind(line.LocationCode);
                case "PICKSOLOCALLIST":
                    return new PickSalesOrderLocalList(line.LocationCode);
                case "PICKTOACTIVEBLIND":
                    return new PickTransferOrderActiveBlind(line.LocationCode);
                case "PICKTOACTIVELIST":
                    return new PickTransferOrderActiveList(line.LocationCode);
                case "PICKTOALLBLIND":
                    return new PickTransferOrderAllBlind(line.LocationCode);
                case "PICKTOALLLIST":
                    return new PickTransferOrderAllList(line.LocationCode);
                case "PICKTOITEMBLIND":
                    return new PickTransferOrderItemBlind(line.LocationCode);
                case "PICKTOITEMLIST":
                    return new PickTransferOrderItemList(line.LocationCode);
                case "PICKTOLOCALBLIND":
                    return new PickTransferOrderLocalBlind(line.LocationCode);
                case "PICKTOLOCALLIST":
                    return new PickTransferOrderLocalList(line.LocationCode);
                // Receive codes cover purchase orders, sales return orders and transfer orders,
                // and only the purchase-order family has CREATE codes. Labels are compared as
                // whole strings, so a stored code must match one of them exactly once upper-cased.
                case "RECEIVEPOALLCREATE":
                    return new ReceivePurchaseOrderCreateAll(line.LocationCode);
                case "RECEIVEPOACTIVCREATE":
                    return new ReceivePurchaseOrderCreateActive(line.LocationCode);
                case "RECEIVEPOLOCALCREATE":
                    return new ReceivePurchaseOrderCreateLocal(line.LocationCode);
                case "RECEIVEPOACTIVEBLIND":
                    return new ReceivePurchaseOrderActiveBlind(line.LocationCode);
                case "RECEIVEPOACTIVELIST":
                    return new ReceivePurchaseOrderActiveList(line.LocationCode);
                case "RECEIVEPOALLBLIND":
                    return new ReceivePurchaseOrderAllBlind(line.LocationCode);
                case "RECEIVEPOALLLIST":
                    return new ReceivePurchaseOrderAllList(line.LocationCode);
                case "RECEIVEPOITEMBLIND":
                    return new ReceivePurchaseOrderItemBlind(line.LocationCode);
                case "RECEIVEPOITEMLIST":
                    return new ReceivePurchaseOrderItemList(line.LocationCode);
                case "RECEIVEPOLOCALBLIND":
                    return new ReceivePurchaseOrderLocalBlind(line.LocationCode);
                case "RECEIVEPOLOCALLIST":
                    return new ReceivePurchaseOrderLocalList(line.LocationCode);
                case "RECEIVESROACTIVEBLIN":
                    return new ReceiveSalesReturnOrderActiveBlind(line.LocationCode);
                case "RECEIVESROACTIVELIST":
                    return new ReceiveSalesReturnOrderActiveList(line.LocationCode);
                case "RECEIVESROALLBLIND":
                    return new ReceiveSalesReturnOrderAllBlind(line.LocationCode);
                case "RECEIVESROALLLIST":
                    return new ReceiveSalesReturnOrderAllList(line.LocationCode);
                case "RECEIVESROITEMBLIND":
                    return new ReceiveSalesReturnOrderItemBlind(line.LocationCode);
                case "RECEIVESROITEMLIST":
                    return new ReceiveSalesReturnOrderItemList(line.LocationCode);
                case "RECEIVESROLOCALBLIND":
                    return new ReceiveSalesReturnOrderLocalBlind(line.LocationCode);
                case "RECEIVESROLOCALLIST":
                    return new ReceiveSalesReturnOrderLocalList(line.LocationCode);
                // Like the sales-return family, the transfer-order receive family has only BLIND
                // and LIST codes.
                case "RECEIVETOACTIVEBLIND":
                    return new ReceiveTransferOrderActiveBlind(line.LocationCode);
                case "RECEIVETOACTIVELIST":
                    return new ReceiveTransferOrderActiveList(line.LocationCode);
                case "RECEIVETOALLBLIND":
                    return new ReceiveTransferOrderAllBlind(line.LocationCode);
                case "RECEIVETOALLLIST":
                    return new ReceiveTransferOrderAllList(line.LocationCode);
                case "RECEIVETOITEMBLIND":
                    return new ReceiveTransferOrderItemBlind(line.LocationCode);
                case "RECEIVETOITEMLIST":
                    return new ReceiveTransferOrderItemList(line.LocationCode);
                case "RECEIVETOLOCALBLIND":
                    return new ReceiveTransferOrderLocalBlind(line.LocationCode);
                case "RECEIVETOLOCALLIST":
                    return new ReceiveTransferOrderLocalList(line.LocationCode);
                default:
                    return new UnknownActionItem();
            }
        }

        /// <summary>
        /// Returns null when no header row exists for menuId, and GetNode treats that as an empty
        /// node rather than an error.
        /// </summary>
        private MenuHeader MenuHeaderGetById(string menuId)
        {
            var factory = new MenuHeaderFactory();
            MenuHeader menuHeader = null;

            try
            {
			    using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();

				    using (SqliteCommand cmd = new SqliteCommand(getMenuHeaderCommandText, conn))
                    {
                        cmd.Parameters.Add("@MenuId", System.Data.DbType.String).Value = menuId;

					    using (SqliteDataReader reader = cmd.ExecuteReader())
					    {
						    if (reader.Read())
						    {
							    menuHeader = factory.BuildEntity(reader);
						    }
                            reader.Close();
					    }
				    }
				    conn.Close();
			    }
            }
            catch (Exception e)
            {
                // Header failures carry their own error code, separate from the one used when
                // lines fail to load.
                throw new InventoryException(InventoryErrorCode.MenuHeaderGetById, e);
            }
            return menuHeader;			
        }

        /// <summary>
	    /// Gets from the db the List of active MenuLines of a menu.  
	    /// </summary>
	    /// <param name="menuId"></param>
	    /// <returns></returns>
	    List<MenuLine> MenuLinesByMenuId(string menuId)
        {
            var factory = new MenuLineFactory();
		    // Stays empty when the menu has no active lines, which gives the caller's node no
		    // children.
		    List<MenuLine> lines = new List<MenuLine>();
            try
            {
                using (SqliteConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (SqliteCommand cmd = new SqliteCommand(getMenuLinesCommandText, conn))
                    {
                        cmd.Parameters.Add("@MenuId", System.Data.DbType.String).Value = menuId;

					    using (SqliteDataReader reader = cmd.ExecuteReader())
					    {
						    while (reader.Read())
						    {
							    // Each row becomes a MenuLine through MenuLineFactory. GetNode
							    // later uses CodeType to decide whether the line becomes an
							    // action, a submenu or nothing.
							    MenuLine menuLine = factory.BuildEntity(reader);
                                lines.Add(menuLine);
						    }
                            reader.Close();
					    }
                    }
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                throw new InventoryException(InventoryErrorCode.MenuLinesByMenuId, e);
            }
            return lines;		
	    }


    }


}

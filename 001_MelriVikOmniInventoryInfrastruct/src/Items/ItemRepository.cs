/*
 * Reads inventory data from a SQLite database and turns the rows into domain objects through the
 * factory classes: items, barcodes, vendors, variant registrations, extended variant values and
 * units of measure. Each public method opens its own connection from
 * SqlMobileHelper.ConnectionString and runs its statement. Any failure is wrapped in an
 * InventoryException tagged with an error code. Lookups chain: a barcode lookup reads the barcode
 * row and then calls ItemGetById. ItemGetById in turn calls UOMGetListByItemId. VariantGetById is
 * also called when the barcode names a variant.
 */
namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using MelriVik.Omni.Domain.DataModel.Base.Retail;
    using MelriVik.Omni.Domain.DataModel.Base.Retail.SpecialCase;
    using MelriVik.Omni.Domain.DataModel.Inventory;
    using MelriVik.Omni.Domain.DataModel.Inventory.Items;
    using MelriVik.Omni.Domain.DataModel.Inventory.Items.SpecialCase;
    using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;
    using MelriVik.Omni.Domain.Services.Inventory.Items;
    using Mono.Data.Sqlite;
   


    /// <summary>
    /// Holds no fields except static read-only SQL text, so calls share no state beyond the
    /// database itself.
    /// </summary>
    public class ItemRepository : IItemRepository
    {
         #region Constants
         
         static readonly string getItemCommandText = 
            "Select * From ItemTable where ItemId=@ItemId";

        /// <summary>
        /// Both list-all statements stop at 100 rows, so ItemsGetAll and VendorsGetAll return at
        /// most 100 entries.
        /// </summary>
        static readonly string getItemsCommandText =
            "Select * From ItemTable limit 100";

        /// <summary>
        /// Base text for ItemsGetByCriteria, which appends its own WHERE clause and a limit of 100.
        /// </summary>
        static readonly string getItemsByCriteriaCommandText =
            "Select * From ItemTable";

         static readonly string getBarcodeCommandText = 
            "Select * From BarcodeTable where ItemBarcode=@ItemBarcode";

         /// <summary>
         /// SQLite's || concatenation turns the bound value into a prefix pattern: binding 01234
         /// gives the LIKE pattern 01234%.
         /// </summary>
         static readonly string getBarcodeBeginOfCommandText =
            "Select * From BarcodeTable where ItemBarcode like @ItemBarcode || '%' ";		 
         
         static readonly string getVendorCommandText = 
            "Select * From VendorTable where VendorId=@VendorId";

        static readonly string getVendorsCommandText = 
            "Select * From VendorTable limit 100";

        static readonly string getVendorsByCriteriaCommandText =
            "Select * From VendorTable ";

         /// <summary>
         /// Matches on both the variant code and the owning item, so a variant code is looked up
         /// only within one item.
         /// </summary>
         static readonly string getVariantCommandText = 
             "Select * From ItemVariantRegistrationTable " +
             "where Variant=@Variant and ItemId=@ItemId";

         static readonly string getVariantsByIdCommandText =
            "Select * From ItemVariantRegistrationTable " +
            "where ItemId=@ItemId";

         /// <summary>
         /// count(*) always yields exactly one row, with 0 when no registration matches.
         /// </summary>
         static readonly string getVariantCountByIdCommandText =
            "Select count(*) From ItemVariantRegistrationTable " +
            "where ItemId=@ItemId";

         static readonly string getVariantValuesCommandText =
           "Select * From ExtendedVariantValuesTable " +
           "where ItemId=@ItemId";
                  
          /// <summary>
          /// Selects one unit of measure by the item and code pair. The list statement below drops
          /// the code condition.
          /// </summary>
          static readonly string getUnitOfMeasureCommandText = 
             "Select * From ItemUnitOfMeasureTable " +
             "where ItemId=@ItemId and UnitOfMeasureCode=@UnitOfMeasureCode";

        static readonly string getUnitOfMeasureListCommandText =
            "Select * From ItemUnitOfMeasureTable " +
            "where ItemId=@ItemId ";

        /// <summary>
        /// Counts every item row without a limit, unlike the item list statements.
        /// </summary>
        static readonly string getNumberOfItems =
           "select count(*) from ITEMTABLE";

        #endregion

        #region IItemRepository Members

        /// <summary>
        /// Loads one item with details and attaches its full list of units of measure. When no row
        /// matches, it returns an UnknownInventoryItem with an empty id. When several rows match,
        /// only the first is used.
        /// </summary>
        public InventoryItem ItemGetById(string itemId)
        {
            ItemFactory factory = new ItemFactory();
            InventoryItem item =  new UnknownInventoryItem(string.Empty);
            try
            {
                using (SqliteConnection con = 
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getItemCommandText, con))
                    {
                        com.Parameters.Add("@ItemId", System.Data.DbType.String).Value = itemId;

                        SqliteDataReader reader = com.ExecuteReader();
                      if (reader.Read())
                      {
                        // The true argument asks the factory for details. The unit list that
                        // follows is fetched over a second connection while this reader is still
                        // open.
                        item = factory.BuildEntity(reader, true);
						// Uses the requested id rather than item.Id, so the units are found by the
						// same key that found the item row.
						item.ItemUOMs = UOMGetListByItemId(itemId);
                      }
                      reader.Close();
                    }
                    con.Close();
                }
            }
            // design could be reconsidered with regard to the return values since 
            // the notion of an unknown inventory item can be used to represent an
            // exception or even an unknown item
            catch (Exception ex)
            {
                // NOTE: Depending on the role and use of this repository, we might handle 
                // errors here, log and not rethrow any exceptions
                throw new InventoryException(InventoryErrorCode.GetItemFromId, ex);
            }
            return item;
        }      

        /// <summary>
        /// Resolves a barcode row to its item and attaches the barcode. When the barcode carries a
        /// variant id, it also attaches the matching variant registration. A code with no match
        /// returns an UnknownInventoryItem built from the scanned code. A 12-digit code with no
        /// match is retried once with a leading zero: 036000291452 becomes 0036000291452, and its
        /// length of 13 stops any further retry.
        /// </summary>
        public InventoryItem ItemGetByBarcode(string itemBarcode)
        {
            BarcodeFactory barcodeFactory = new BarcodeFactory();
            Barcode barcode = null;
            InventoryItem item = new UnknownInventoryItem (itemBarcode);
            
            try
            {
                using (SqliteConnection con = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getBarcodeCommandText, con))
                    {
                        com.Parameters.Add("@ItemBarcode", System.Data.DbType.String).Value = itemBarcode;

                        SqliteDataReader reader = com.ExecuteReader();
                        if (reader.Read())
                        {
                            barcode = barcodeFactory.BuildEntity(reader);
                        }
                        else
                        {
                            // Reader and connection are closed before the recursive call, so the
                            // retry does not keep this connection open while it opens its own. For
                            // other lengths, control falls through to the Close calls below, and
                            // barcode stays null, so the unknown item is returned.
                            reader.Close();
                            con.Close();
							//handle UPC-A barcodes padded with zero	
                            if(itemBarcode.Length==12)
								return ItemGetByBarcode("0" + itemBarcode) ;
                        }
                        reader.Close();
                    }
                    con.Close();
                }           

                //found a barcode, load the item referenced by the barcode
                if (barcode != null)
                {
                    // An InventoryException raised inside ItemGetById is caught below and wrapped
                    // a second time under GetItemFromBarcode. The barcode is attached even when
                    // the item lookup comes back unknown.
                    item = ItemGetById(barcode.ItemId);
                    item.Barcode = barcode;
                    if ((!string.IsNullOrEmpty(barcode.VariantId)))
                    {
                            // Pairs the barcode's variant id with the id reported by the loaded
                            // item, matching the two-column condition of the variant statement.
                            item.Variant = VariantGetById(barcode.VariantId,item.Id);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.GetItemFromBarcode, ex);
            }

            return item;
        }

        /// <summary>
        /// Finds an item from the first characters of a barcode, taking the first barcode row that
        /// begins with startOfBarcode. fullBarcode only decides the zero-padding retry. When
        /// nothing matches and it is 12 characters long, both strings get a leading zero and the
        /// search runs once more; the padded full code is 13 long, so it stops there. Otherwise the
        /// method returns an UnknownInventoryItem built from the prefix.
        /// </summary>
        public InventoryItem ItemGetByBarcodeStartWith(string startOfBarcode, string fullBarcode)
        {
            BarcodeFactory barcodeFactory = new BarcodeFactory();
            Barcode barcode = null;
            InventoryItem item = new UnknownInventoryItem(startOfBarcode);

            try
            {
                using (SqliteConnection con = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getBarcodeBeginOfCommandText, con))
                    {
                        com.Parameters.Add("@ItemBarcode", System.Data.DbType.String).Value = startOfBarcode;

                        SqliteDataReader reader = com.ExecuteReader();
                        if (reader.Read())
                        {
                            // The statement has no ORDER BY, so when several barcodes share the
                            // prefix, the row that comes first depends on SQLite's row order.
                            barcode = barcodeFactory.BuildEntity(reader);
                        }
                        else
                        {
                            reader.Close();
                            con.Close();
                            //handle UPC-A barcodes padded with zero
                            if (fullBarcode.Length == 12)
                                return ItemGetByBarcodeStartWith("0" + startOfBarcode, "0" + fullBarcode);
                            else
                                return item; // have to return something
                        }
                        reader.Close();
                    }
                    // Control continues past this point only after a match, because the no-match
                    // branch returns in both of its cases. So barcode is set when it is used
                    // below.
                    con.Close();
                }

                //found a barcode, load the item referenced by the barcode
                item = ItemGetById(barcode.ItemId);
                item.Barcode = barcode;
                if ((!string.IsNullOrEmpty(barcode.VariantId)))
                    item.Variant = VariantGetById(barcode.VariantId, item.Id);
            }
            catch (Exception ex)
            {
                // Failures in the nested ItemGetById and VariantGetById calls are also wrapped
                // here, under GetItemFromBarcodeFirstChars.
                throw new InventoryException(InventoryErrorCode.GetItemFromBarcodeFirstChars, ex);
            }

            return item;
        }

        /// <summary>
        /// Returns up to 100 items in the order SQLite yields them. loadDetails is passed to the
        /// factory, but units of measure are attached to every item either way.
        /// </summary>
        public List<InventoryItem> ItemsGetAll(bool loadDetails)
        {
            ItemFactory factory = new ItemFactory();
            List<InventoryItem> itemsList = new List<InventoryItem>();
            try
            {
                using (SqliteConnection con = 
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getItemsCommandText, con))
                    {
                        SqliteDataReader reader = com.ExecuteReader();
                        while (reader.Read())
                        {
                            var item = factory.BuildEntity(reader, loadDetails);
                            // Runs one extra query per item on its own connection while this
                            // reader stays open, so a full page of 100 items costs 101 queries.
                            item.ItemUOMs = UOMGetListByItemId(item.Id);
                            itemsList.Add(item);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.ItemsGetAll, ex);
            }
            return itemsList;
        }

        public List<InventoryItem> ItemsGetByCriteria(Query query, bool loadDetails)
        {

            ItemFactory factory = new ItemFactory();
            List<InventoryItem> itemsList = new List<InventoryItem>();
            try
            {
                StringBuilder sqlQueryCommand = new StringBuilder(getItemsByCriteriaCommandText); // internal procs used in testing did uppercase
                List<SqliteParameter> parameters = new List<SqliteParameter>();

                if (query.Criteria.Count > 0)
                {
                    foreach (Criterion criterion in query.Criteria)
                    {
                         // parameters.Count serves both as the name counter and as the
                         // first-condition test, so skipped criteria leave no gap. For example,
                         // Contains on Description followed by Equal on ItemId gives: Where
                         // Description op '%' || @Value0 || '%' And ItemId op @Value1, where op is
                         // each criterion's OperatorSql.
                         string parameterName = "@Value" + parameters.Count;
                         if (criterion.Operator == CriteriaOperator.Contains)
                         {
                             // The property name is written into the SQL text as given. The value
                             // enters only as a parameter, wrapped in % on both sides.
                             sqlQueryCommand.Append((parameters.Count == 0 ? " Where " : " And ") + criterion.PropertyName + " " + criterion.OperatorSql + " '%' || " + parameterName + " || '%'");
                             // Uppercases with the invariant culture, so a value of bolt is bound
                             // as BOLT regardless of the device culture.
                             parameters.Add(new SqliteParameter(parameterName, criterion.Value.ToString().ToUpper(CultureInfo.InvariantCulture)));
                         }
                         else if (criterion.Operator == CriteriaOperator.Equal)
                         {
                             sqlQueryCommand.Append((parameters.Count == 0 ? " Where " : " And ") + criterion.PropertyName + " " + criterion.OperatorSql + " " + parameterName);
                             parameters.Add(new SqliteParameter(parameterName, criterion.Value.ToString().ToUpper(CultureInfo.InvariantCulture)));
                         }

                    }
                }
                // Appended after all conditions, with a leading space that separates it from the
                // last clause.
                sqlQueryCommand.Append(" limit 100");

                using (SqliteConnection con = 
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(sqlQueryCommand.ToString(), con))
                    {
                        // Parameters are added in the order they were named, matching the
                        // placeholders in the built text.
                        foreach (SqliteParameter parameter in parameters)
                            com.Parameters.Add(parameter);

                        SqliteDataReader reader = com.ExecuteReader();
                        while (reader.Read())
                        {
                            var item = factory.BuildEntity(reader, loadDetails); 
                            // As in ItemsGetAll, each row triggers its own unit-of-measure query
                            // on a separate connection.
                            item.ItemUOMs = UOMGetListByItemId(item.Id);
                            itemsList.Add(item);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.ItemsGetByCriteria, ex);
            }
              return itemsList;
        }


        #endregion

      

        #region IVendorRepository Members

        /// <summary>
        /// Returns the first vendor row with the given id, or an UnknownVendor with an empty id
        /// when none matches.
        /// </summary>
        public Vendor VendorGetById(string vendorId)
        {
            VendorFactory factory = new VendorFactory();
            Vendor vendor = new UnknownVendor(string.Empty);
            try
            {
                using (SqliteConnection con = 
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getVendorCommandText, con))
                    {
                        com.Parameters.Add("@VendorId", System.Data.DbType.String).Value = vendorId;

                        SqliteDataReader reader = com.ExecuteReader();
                        if (reader.Read())
                        {
                            vendor = factory.BuildEntity(reader);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            // design could be reconsidered with regard to the return values since 
            // the notion of an unknown inventory item can be used to represent an
            // exception or even an unknown item
            catch (Exception ex)
            {
                // NOTE: Depending on the role and use of this repository, we might handle 
                // errors here, log and not rethrow any exceptions
                throw new InventoryException(InventoryErrorCode.VendorGetById, ex);
            }
            return vendor;
        }

        /// <summary>
        /// Returns up to 100 vendors. Unlike the item lists, no further query runs per row.
        /// </summary>
        public List<Vendor> VendorsGetAll()
        {
            VendorFactory vendorFactory = new VendorFactory();
            List<Vendor> vendorList = new List<Vendor>();
            try
            {
                using (SqliteConnection con =
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getVendorsCommandText, con))
                    {
                        SqliteDataReader reader = com.ExecuteReader();
                        while (reader.Read())
                        {
                            Vendor vendor = vendorFactory.BuildEntity(reader);
                            vendorList.Add(vendor);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.VendorsGetAll, ex);
            }
            return vendorList;
        }

        public List<Vendor> VendorsGetByCriteria(Query query)
        {
            VendorFactory vendorFactory = new VendorFactory();
            List<Vendor> vendorList = new List<Vendor>();
            try
            {
                StringBuilder sqlQueryCommand = new StringBuilder(getVendorsByCriteriaCommandText); // internal procs used in testing did uppercase
                List<SqliteParameter> parameters = new List<SqliteParameter>();

                if (query.Criteria.Count > 0)
                {
                    // isFirst chooses Where for the first criterion. Each later one is prefixed
                    // with the text of query.Operator instead of a fixed And.
                    bool isFirst = true;
                    foreach (Criterion criterion in query.Criteria)
                    {
                        string parameterName = "@Value" + parameters.Count;
                        if (isFirst)
                        {
                            sqlQueryCommand.Append(" Where " + criterion.PropertyName + " " + criterion.Operator.ToString() + 
                                " '%' || " + parameterName + " || '%'");
                            isFirst = false;
                        }
                        else
                        {
                            sqlQueryCommand.Append(" " + query.Operator.ToString() +
                                " " + criterion.PropertyName + " " + criterion.Operator.ToString() + 
                                " '%' || " + parameterName + " || '%'");
                        }
                        // Every criterion adds exactly one parameter, so names run @Value0,
                        // @Value1 in criterion order.
                        parameters.Add(new SqliteParameter(parameterName, criterion.Value.ToString().ToUpper(CultureInfo.InvariantCulture)));
                    }
                }
                sqlQueryCommand.Append("limit 100 ");

                using (SqliteConnection con =
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(sqlQueryCommand.ToString(), con))
                    {
                        foreach (SqliteParameter parameter in parameters)
                            com.Parameters.Add(parameter);

                        SqliteDataReader reader = com.ExecuteReader();
                        while (reader.Read())
                        {
                            Vendor vendor = vendorFactory.BuildEntity(reader);
                            vendorList.Add(vendor);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.VendorsGetByCriteria, ex);
            }
            return vendorList;
        }


        #endregion


       
        #region IVariantRepository Members

        /// <summary>
        /// Returns the registration that matches both the variant and the item id. When none
        /// matches, it returns a VariantRegistration with an empty id; there is no Unknown subtype
        /// here, so the empty id is the only not-found signal.
        /// </summary>
        public VariantRegistration VariantGetById(string variantId, string itemId)
        {

            VariantFactory factory = new VariantFactory();
            VariantRegistration variant = new VariantRegistration(string.Empty);
     
            try
            {
                using (SqliteConnection con = 
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getVariantCommandText, con))
                    {
                        com.Parameters.Add("@Variant", System.Data.DbType.String).Value = variantId;
                        com.Parameters.Add("@ItemId", System.Data.DbType.String).Value = itemId;

                        SqliteDataReader reader = com.ExecuteReader();
                        if (reader.Read())
                        {
                            variant = factory.BuildEntity(reader);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            // design could be reconsidered with regard to the return values since 
            // the notion of an unknown inventory item can be used to represent an
            // exception or even an unknown item
            catch (Exception ex)
            {
                // NOTE: Depending on the role and use of this repository, we might handle 
                // errors here, log and not rethrow any exceptions
                throw new InventoryException(InventoryErrorCode.VariantsGetById, ex);
            }
            return variant;

        }

        /// <summary>
        /// Lists every registration for one item, with no row limit. An item without variants gives
        /// an empty list.
        /// </summary>
        public List<VariantRegistration> VariantsGetByItemId(string itemId)
        {
            VariantFactory factory = new VariantFactory();
            List<VariantRegistration> variantList = new List<VariantRegistration>();
            try
            {
                using (SqliteConnection con = 
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getVariantsByIdCommandText, con))
                    {
                        com.Parameters.Add("@ItemId", System.Data.DbType.String).Value = itemId;

                        SqliteDataReader reader = com.ExecuteReader();
                        while(reader.Read())
                        {
                            VariantRegistration variant = factory.BuildEntity(reader);
                            variantList.Add(variant);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            // design could be reconsidered with regard to the return values since 
            // the notion of an unknown inventory item can be used to represent an
            // exception or even an unknown item
            catch (Exception ex)
            {
                // NOTE: Depending on the role and use of this repository, we might handle 
                // errors here, log and not rethrow any exceptions
                throw new InventoryException(InventoryErrorCode.VariantsGetByItemId, ex);
            }
            return variantList;
        }

        /// <summary>
        /// Returns the number of registrations for an item. count(*) always produces a row, so the
        /// value is normally returned from inside the read branch, and leaving through the using
        /// blocks disposes the command and connection. The final return 0 is reached only if that
        /// read yields nothing.
        /// </summary>
        public int VariantCountGetByItemId(string itemId)
        {
            try
            {
                using (SqliteConnection con =
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getVariantCountByIdCommandText, con))
                    {
                        com.Parameters.Add("@ItemId", System.Data.DbType.String).Value = itemId;

                        SqliteDataReader reader = com.ExecuteReader();
                        if (reader.Read())
                        {
                            return reader.GetInt32(0);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            // design could be reconsidered with regard to the return values since 
            // the notion of an unknown inventory item can be used to represent an
            // exception or even an unknown item
            catch (Exception ex)
            {
                // NOTE: Depending on the role and use of this repository, we might handle 
                // errors here, log and not rethrow any exceptions
                throw new InventoryException(InventoryErrorCode.VariantsGetByItemId, ex);
            }
            return 0;
        }

        /// <summary>
        /// Returns all extended variant value rows for an item. The statement has no ORDER BY, so
        /// rows arrive in SQLite's order, and each object keeps its LogicalOrder for any caller
        /// that sorts.
        /// </summary>
        public List<ExtendedVariant> VariantGetValues(string itemId)
        {
            VariantValueFactory factory = new VariantValueFactory();
            List<ExtendedVariant> variants = new List<ExtendedVariant>();
     
            try
            {
                using (SqliteConnection con = 
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getVariantValuesCommandText, con))
                    {
                        com.Parameters.Add("@ItemId", System.Data.DbType.String).Value = itemId;

                        SqliteDataReader reader = com.ExecuteReader();
                        while (reader.Read())
                        {
                            var variant = factory.BuildEntity(reader);
                            variants.Add(variant);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            // design could be reconsidered with regard to the return values since 
            // the notion of an unknown inventory item can be used to represent an
            // exception or even an unknown item
            catch (Exception ex)
            {
                // NOTE: Depending on the role and use of this repository, we might handle 
                // errors here, log and not rethrow any exceptions
                throw new InventoryException(InventoryErrorCode.VariantsGetExtendedByItemId, ex);
            }
            return variants;

        }


        #endregion

        #region IUnitOfMeasureRepository Members

        /// <summary>
        /// Returns the unit with the given code for an item, or an UnknownUnitOfMeasure when that
        /// pair has no row.
        /// </summary>
        public UnitOfMeasure UOMGetByItemId(string itemId, string code)
        {

            UnitOfMeasureFactory factory = new UnitOfMeasureFactory();
            UnitOfMeasure unitOfMeasure = new UnknownUnitOfMeasure();
            try
            {
                using (SqliteConnection con = 
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getUnitOfMeasureCommandText, con))
                    {
                        com.Parameters.Add("@ItemId", System.Data.DbType.String).Value = itemId;
                        com.Parameters.Add("@UnitOfMeasureCode", System.Data.DbType.String).Value = code;

                        SqliteDataReader reader = com.ExecuteReader();
                        if (reader.Read())
                        {
                            unitOfMeasure = factory.BuildEntity(reader);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            // design could be reconsidered with regard to the return values since 
            // the notion of an unknown inventory item can be used to represent an
            // exception or even an unknown item
            catch (Exception ex)
            {
                // NOTE: Depending on the role and use of this repository, we might handle 
                // errors here, log and not rethrow any exceptions
                throw new InventoryException(InventoryErrorCode.UOMGetByItemId, ex);
            }
            return unitOfMeasure;

        }

        /// <summary>
        /// Lists every unit of measure row for an item, with no limit, and returns an empty list
        /// when there are none. ItemGetById, ItemsGetAll and ItemsGetByCriteria call it for each
        /// item they build, each time on a new connection.
        /// </summary>
        public List<UnitOfMeasure> UOMGetListByItemId(string itemId)
        {
            List<UnitOfMeasure> unitOfMeasureList = new List<UnitOfMeasure>();

            UnitOfMeasureFactory factory = new UnitOfMeasureFactory();
  
            try
            {
                using (SqliteConnection con = 
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getUnitOfMeasureListCommandText, con))
                    {
                    com.Parameters.Add("@ItemId", System.Data.DbType.String).Value = itemId;

                        SqliteDataReader reader = com.ExecuteReader();
                        while (reader.Read())
                        {
                            UnitOfMeasure unitOfMeasure = factory.BuildEntity(reader);
                            unitOfMeasureList.Add(unitOfMeasure);
                        }
                        reader.Close();
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.UOMGetListByItemId, ex);
            }
            return unitOfMeasureList;
  
            
        }

        #endregion

        /// <summary>
        /// Counts all item rows through ExecuteScalar, and Convert.ToInt32 turns the returned
        /// scalar into an int. Any failure is wrapped as ItemsGetCount.
        /// </summary>
        public int ItemsGetNumberOf()
        { 
            int number = 0;
             try
            {
                using (SqliteConnection con =
                    new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    con.Open();
                    using (SqliteCommand com = new SqliteCommand(getNumberOfItems, con))
                    {
                       number = Convert.ToInt32(com.ExecuteScalar());
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
				 throw new InventoryException(InventoryErrorCode.ItemsGetCount, ex);
            }
            return number;
        } 

    }
}

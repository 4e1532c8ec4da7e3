/*
 * Reads counting masks from the SQLite MaskTable, either as a filtered list or as a single mask by
 * id, and converts the rows with MaskFactory. The list query builds masks without journal lines,
 * while the single-mask lookup asks MaskFactory to load them. Each call opens and closes its own
 * connection, and any failure is wrapped in an InventoryException with an error code specific to
 * the list or the single lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks;
using MelriVik.Omni.Domain.DataModel.Inventory.Masks.SpecialCase;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;
using MelriVik.Omni.Domain.Services.Inventory.Masks;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Masks
{
    public class MaskRepository : IMaskRepository
    {
        private static readonly string getMaskCommandText = "Select * From MaskTable where MaskId=@MaskId";
        private static readonly string getMasksByCriteriaCommandText = "Select * From MaskTable";
        
        public List<Mask> MasksGetAll(Query query)
        {
            MaskFactory factory = new MaskFactory();
            List<Mask> collection = new List<Mask>();

            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();

                    // The WHERE clause is assembled from the query's criteria. Each property name
                    // and operator text go straight into the SQL, while each value is bound as a
                    // numbered parameter @p0, @p1 and so on.
                    StringBuilder sql = new StringBuilder(MaskRepository.getMasksByCriteriaCommandText);
                    List<SqliteParameter> parameters = new List<SqliteParameter>();
                    // With no criteria the statement stays Select * From MaskTable and every mask
                    // is returned.
                    if (query.Criteria.Count > 0)
                    {
                        sql.Append(" Where ");

                        int numCriteria = query.Criteria.Count;
                        int index = 0;

                        foreach (Criterion criterion in query.Criteria)
                        {
                            string parameterName = "@p" + index;
                            // For example, if the operator's text is "=", a criterion on Type with
                            // value 2 appends Type =@p0 and binds "2" to @p0.
                            sql.Append(criterion.PropertyName + " " + criterion.Operator.ToString() + parameterName);
                            // Every value is bound as a string, and a null value binds as an empty
                            // string.
                            parameters.Add(new SqliteParameter(parameterName, Convert.ToString(criterion.Value) ?? string.Empty));

                            // The pre-increment both advances the parameter index and tests
                            // whether another criterion follows. Two criteria therefore give Where
                            // A =@p0 And B =@p1 with no trailing And.
                            if (++index < numCriteria)
                            {
                                sql.Append(" And ");
                            }
                        }
                    }

                    using (SqliteCommand command = new SqliteCommand(sql.ToString(), connection))
                    {
                        foreach (SqliteParameter parameter in parameters)
                        {
                            command.Parameters.Add(parameter);
                        }
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // false is passed so that list results are built without journal
                                // lines.
                                Mask item = factory.BuildEntity(reader, false);
                                collection.Add(item);
                            }
                            reader.Close();
                        }
                    }
                    connection.Close();
                } 
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorRetrievingMasksFromDatabase, x);
            }

            return collection;
        }

        public Mask MaskGetById(string maskId)
        {
            MaskFactory factory = new MaskFactory();
            // Starts as an UnknownMask with id Unknown, which is returned unchanged when no row
            // matches, so a missing id yields an object rather than null.
            Mask entity = new UnknownMask("Unknown");

            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand(getMaskCommandText, connection))
                    {
                        command.Parameters.Add("@MaskId", DbType.String).Value = maskId;
                        SqliteDataReader reader = command.ExecuteReader();
                        if (reader.Read())
                        {
                            // Only the first matching row is used, and for this lookup the journal
                            // lines are loaded.
                            entity = factory.BuildEntity(reader, true);
                        }
                        reader.Close();
                    }
                    connection.Close();
                } 
            }
            catch (Exception x)
            {
                throw new InventoryException(InventoryErrorCode.ErrorRetrievingMaskFromDatabase, x);
            }

            return entity;
        }
    }
}

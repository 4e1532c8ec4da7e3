/*
 * Reads inventory locations from the SQLite table, either every row or only those matching a
 * Query. The criteria path builds a WHERE clause, one condition per criterion. The property name
 * is quoted as an identifier, the operator must belong to a fixed set, and each value is bound as
 * a numbered parameter rather than written into the SQL text. Both paths map rows through
 * LocationFactory and wrap any failure in an InventoryException, each with its own error code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using MelriVik.Omni.Domain.DataModel.Base.Retail;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Locations;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;
using MelriVik.Omni.Domain.Services.Inventory.Locations;
using Mono.Data.Sqlite;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Locations
{
    public class LocationRepository : ILocationRepository
    {
        private static readonly string getLocationsCommandText = "Select * From INVENTORYLOCATIONSTABLE";
        /// <summary>
        /// This is the same base query as the one above; LocationsGetByCriteria appends its WHERE
        /// clause to it.
        /// </summary>
        private static readonly string getLocationsByCriteriaCommandText = "Select * From INVENTORYLOCATIONSTABLE";
        /// <summary>
        /// Matching ignores case, so "like" is accepted. Multi-word operators must match exactly,
        /// with a single space between the words.
        /// </summary>
        private static readonly HashSet<string> comparisonOperators = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "=", "==", "!=", "<>", "<", "<=", ">", ">=", "LIKE", "NOT LIKE", "GLOB", "NOT GLOB", "IS", "IS NOT"
        };

        /// <summary>
        /// The name is wrapped in double quotes with any embedded quote doubled, so a"b becomes
        /// "a""b". A null name becomes "".
        /// </summary>
        private static string QuoteIdentifier(object name)
        {
            return "\"" + Convert.ToString(name).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Only leading and trailing whitespace is trimmed, and the trimmed text is what goes into
        /// the SQL.
        /// </summary>
        private static string CheckOperator(object op)
        {
            string text = Convert.ToString(op).Trim();
            if (!comparisonOperators.Contains(text))
            {
                throw new ArgumentException("Unsupported comparison operator: " + text);
            }
            return text;
        }

        /// <summary>
        /// Every row is mapped in reader order, and an empty table gives an empty list.
        /// </summary>
        public List<Location> LocationsGetAll()
        {
            LocationFactory factory = new LocationFactory();
            List<Location> list = new List<Location>();
            try
            {
                using (IDbConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (IDbCommand command = new SqliteCommand(getLocationsCommandText, (SqliteConnection)conn))
                    {
                        IDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            Location location = factory.BuildEntity(reader);
                            list.Add(location);
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                throw new InventoryException(InventoryErrorCode.GetLocationsFailed, ex);
            }

            return list;
        }

        public List<Location> LocationsGetByCriteria(Query query)
        {
            LocationFactory factory = new LocationFactory();
            List<Location> list = new List<Location>();
            try
            {
                StringBuilder sb = new StringBuilder(getLocationsByCriteriaCommandText);
                List<string> values = new List<string>();
                // With no criteria, the base query runs unchanged and all locations are returned.
                if (query.Criteria.Count > 0)
                {
                    foreach (Criterion criterion in query.Criteria)
                    {
                        // The placeholder index is the count of values added so far. For example,
                        // two criteria using = and LIKE produce Where "Code" = @p0 And "Name" LIKE
                        // @p1.
                        sb.Append((values.Count == 0 ? " Where " : " And ") + QuoteIdentifier(criterion.PropertyName) + " " + CheckOperator(criterion.Operator) + " @p" + values.Count);
                        // A Contains value is wrapped in percent signs, e.g. "A1" becomes "%A1%",
                        // a substring match under LIKE; other operators compare the value as it is.
                        values.Add(criterion.Operator == CriteriaOperator.Contains ? "%" + criterion.Value + "%" : Convert.ToString(criterion.Value));
                    }
                }

                using (IDbConnection conn = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    conn.Open();
                    using (IDbCommand command = new SqliteCommand(sb.ToString(), (SqliteConnection)conn))
                    {
                        // Parameters are created in the same order as the values list, so @p0, @p1
                        // and so on line up with the placeholders appended above. Every value is
                        // bound as a string.
                        for (int i = 0; i < values.Count; i++)
                        {
                            IDbDataParameter parameter = command.CreateParameter();
                            parameter.ParameterName = "@p" + i;
                            parameter.Value = values[i];
                            command.Parameters.Add(parameter);
                        }
                        IDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            Location location = factory.BuildEntity(reader);
                            list.Add(location);
                        }
                        reader.Close();
                    }
                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                // An ArgumentException raised by CheckOperator ends up here as well, wrapped with
                // the criteria error code.
                throw new InventoryException(InventoryErrorCode.GetLocationsByCriteriaFailed, ex);
            }

            return list;
        }
    }
}

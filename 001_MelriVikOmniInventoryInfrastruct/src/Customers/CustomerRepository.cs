using System;
using System.Collections.Generic;
using System.Text;
using MelriVik.Omni.Domain.DataModel.Inventory;
using MelriVik.Omni.Domain.DataModel.Inventory.Customers;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;
using MelriVik.Omni.Domain.Services.Inventory.Customers;
using Mono.Data.Sqlite;
using System.Globalization;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Customers
{
    public class CustomerRepository : ICustomerRepository
    {
        /// <summary>
        /// Returns every row of CustomerTable in reader order; an empty table gives an empty list
        /// rather than an error.
        /// </summary>
        public List<Customer> CustomersGetAll()
        {
            CustomerFactory factory = new CustomerFactory();
            List<Customer> CustomerList = new List<Customer>();

            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand(getCustomersCommandText, connection))
                    {
                        SqliteDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            Customer row = factory.BuildEntity(reader);
                            CustomerList.Add(row);
                        }
                        reader.Close();
                    }
                    connection.Close();
                }
            }
            catch (Exception e)
            {
                // Every exception here, such as a failed open or a factory error, is wrapped with
                // the EntityNotFound code, and the original becomes the inner exception.
                throw new InventoryException(InventoryErrorCode.EntityNotFound, e);
            }

            return CustomerList;
        }

        /// <summary>
        /// Joins all criteria with And; with no criteria the command stays the plain select and
        /// returns all rows, just like CustomersGetAll.
        /// </summary>
        public List<Customer> CustomersGetByCriteria(Query query)
        {
            CustomerFactory factory = new CustomerFactory();
            List<Customer> CustomerList = new List<Customer>();

            try
            {
                using (SqliteConnection connection = new SqliteConnection(SqlMobileHelper.ConnectionString))
                {
                    connection.Open();

                    StringBuilder commandStr = new StringBuilder(getCustomersByCriteriaCommandText);
                    Dictionary<string, string> parameters = new Dictionary<string, string>();
                    // The column lookup runs only when there are criteria, so an unfiltered query
                    // costs one command. A null query or Criteria throws here and is wrapped
                    // below.
                    if (query.Criteria.Count > 0)
                    {
                        HashSet<string> columnNames = GetCustomerColumnNames(connection);
                        foreach (Criterion criterion in query.Criteria)
                        {
                            // Column names cannot be bound as parameters, so each name is matched
                            // against the table's real columns, ignoring case, before it is quoted
                            // into the SQL; a null or unknown name aborts the whole query.
                            if (criterion.PropertyName == null || !columnNames.Contains(criterion.PropertyName))
                            {
                                throw new ArgumentException("Unknown customer property: " + criterion.PropertyName);
                            }
                            // Names follow the parameter count, so three criteria bind @value0,
                            // @value1 and @value2; the first clause gets " Where " and later ones
                            // get " And ".
                            string paramName = "@value" + parameters.Count.ToString(CultureInfo.InvariantCulture);
                            // Doubling any embedded double quote keeps the property name a single
                            // quoted identifier.
                            commandStr.Append((parameters.Count == 0 ? " Where " : " And ") + "\"" + criterion.PropertyName.Replace("\"", "\"\"") + "\"" + " " + criterion.Operator.ToString() + " " + paramName);
                            // Each value is upper-cased in the invariant culture; a Contains value
                            // is also wrapped in % signs, so "ab" binds as "%AB%".
                            string value = criterion.Value.ToString().ToUpper(CultureInfo.InvariantCulture);
                            parameters.Add(paramName, criterion.Operator == CriteriaOperator.Contains ? "%" + value + "%" : value);
                        }
                    }

                    using (SqliteCommand command = new SqliteCommand(commandStr.ToString(), connection))
                    {
                        foreach (KeyValuePair<string, string> parameter in parameters)
                        {
                            command.Parameters.AddWithValue(parameter.Key, parameter.Value);
                        }

                        SqliteDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            Customer row = factory.BuildEntity(reader);
                            CustomerList.Add(row);
                        }
                        reader.Close();
                    }
                    connection.Close();
                }
            }
            catch (Exception e)
            {
                // The ArgumentException for an unknown property is caught here as well, so callers
                // see an InventoryException with the Error code and that exception as the inner
                // one.
                throw new InventoryException(InventoryErrorCode.Error, e);
            }

            return CustomerList;
        }

        private static HashSet<string> GetCustomerColumnNames(SqliteConnection connection)
        {
            HashSet<string> columnNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (SqliteCommand command = new SqliteCommand("PRAGMA table_info(CustomerTable)", connection))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                int nameOrdinal = reader.GetOrdinal("name");
                while (reader.Read())
                {
                    columnNames.Add(reader.GetString(nameOrdinal));
                }
            }
            return columnNames;
        }


        #region commands

        static readonly string getCustomersCommandText = @"Select * From CustomerTable";

        /// <summary>
        /// Filter clauses are appended to this text at run time.
        /// </summary>
        static readonly string getCustomersByCriteriaCommandText = @"Select * From CustomerTable";


        #endregion
    }
}

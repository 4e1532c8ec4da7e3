/*
 * Declares the two reads CustomerService makes on the device's customers.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Inventory.Customers;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;

namespace MelriVik.Omni.Domain.Services.Inventory.Customers
{
    /// <summary>
    /// The customers kept on the device.
    /// </summary>
    public interface ICustomerRepository
    {
        List<Customer> CustomersGetAll();
        /// <summary>
        /// CustomerService passes a query with one Name Contains criterion.
        /// </summary>
        List<Customer> CustomersGetByCriteria(Query query);
    }
}

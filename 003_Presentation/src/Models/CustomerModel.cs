/*
 * Model for customer search that wraps CustomerService and turns any failure into an error dialog
 * plus a null result.
 */
using Android.Content;
using MelriVik.Omni.Domain.DataModel.Inventory.Customers;
using MelriVik.Omni.Domain.Services.Inventory.Customers;
using MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Customers;
using System;
using System.Collections.Generic;

namespace Presentation.Models
{
    public class CustomerModel : BaseModel
    {
        private CustomerService customerService;

        public CustomerModel(Context context) : base(context)
        {
            customerService = new CustomerService(new CustomerRepository());
        }

        /// <summary>
        /// searchString goes to the service unchanged. On failure the list stays null, and the task
        /// completes only after the error dialog closes.
        /// </summary>
        public async System.Threading.Tasks.Task<List<Customer>> CustomerSearch(string searchString)
        {
            List<Customer> customers = null;
            try
            {
                customers = await customerService.CustomerGetListAsync(searchString);
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
            }
            return customers;
        }

    }
}

using System.Collections.Generic;
using System.Threading.Tasks;
using MelriVik.Omni.Domain.DataModel.Inventory.Customers;
using MelriVik.Omni.Domain.DataModel.Inventory.QueryModel;

namespace MelriVik.Omni.Domain.Services.Inventory.Customers
{
    /// <summary>
    /// Searches the customers kept on the device, off the UI thread.
    /// </summary>
    public class CustomerService
    {
        private readonly ICustomerRepository customerRepository;

        public CustomerService(ICustomerRepository customerRepository)
        {
            this.customerRepository = customerRepository;
        }

        /// <summary>
        /// The customers whose name contains search; all of them for an empty search.
        /// </summary>
        public Task<List<Customer>> CustomerGetListAsync(string search)
        {
            if (string.IsNullOrEmpty(search))
            {
                return Task.Run(() => customerRepository.CustomersGetAll());
            }
            Query query = new Query();
            query.Criteria.Add(new Criterion("Name", CriteriaOperator.Contains, search));
            return Task.Run(() => customerRepository.CustomersGetByCriteria(query));
        }
    }
}

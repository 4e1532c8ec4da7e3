/*
 * Holds a customer as an Entity whose id comes from the constructor, plus its name, address, city
 * and phone number as settable strings.
 */
using MelriVik.Omni.Domain.DataModel.Base.Base;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Customers
{
    /// <summary>
    /// A customer goods are picked for.
    /// </summary>
    public class Customer : Entity
    {
        public Customer(string id)
            : base(id)
        {
        }

        public string Name { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string PhoneNumber { get; set; }
    }
}

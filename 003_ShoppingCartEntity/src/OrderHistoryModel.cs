/*
 * Holds one wide row shared by order history, user address and recent-order reads; each read fills
 * only its own subset.
 */
using System;

namespace ShoppingCart.Entity
{
    public class OrderHistoryModel
    {
        public int OrderId { get; set; }
        public DateTime OrderDate { get; set; }
        public decimal TotalAmount { get; set; }
        public string ProductName { get; set; }
        public string ProductImage { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string CityName { get; set; }
        public string StateName { get; set; }
        public string CountryName { get; set; }
        /// <summary>
        /// Zip is an int, not a string, so it holds only digits.
        /// </summary>
        public int Zip { get; set; }
        public string PhoneNumber { get; set; }
    }
}

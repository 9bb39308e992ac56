/*
 * Holds one order header. InsertOrder reads only UserId and TotalAmount from it.
 */
using System;

namespace ShoppingCart.Entity
{
    public class OrderModel
    {
        public int OrderId { get; set; }
        public int UserId { get; set; }
        public decimal TotalAmount { get; set; }
        public DateTime OrderDate { get; set; }
    }
}

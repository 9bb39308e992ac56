/*
 * Holds one product line of an order. OrderId links it to the header created first.
 */
namespace ShoppingCart.Entity
{
    public class ProductOrderModel
    {
        public int OrderId { get; set; }
        public int ProductId { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
    }
}

/*
 * Holds one product with its category's name and image next to CategoryId, so a single object can
 * carry what is needed to show a product with its category. CreatedOn records when the row was
 * created.
 */
using System;

namespace ShoppingCart.Entity
{
    public class ProductModel
    {
        public int ProductId { get; set; }
        public int CategoryId { get; set; }
        public string ProductName { get; set; }
        public string ProductDescription { get; set; }
        public decimal Price { get; set; }
        public string ProductImage { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CategoryName { get; set; }
        public string CategoryImage { get; set; }
    }
}

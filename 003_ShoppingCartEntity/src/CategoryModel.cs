/*
 * Holds one category as mapped by CategoryDAL; CreatedOn is only read back, never sent.
 */
using System;

namespace ShoppingCart.Entity
{
    public class CategoryModel
    {
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryImage { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}

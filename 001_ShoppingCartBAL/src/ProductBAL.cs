/*
 * Passes product reads and writes to a new ProductDAL per call, returning each DAL result
 * unchanged and rethrowing any caught exception object as is. Listing is by category id through
 * GetProduct, while GetRecentProduct takes no filter. No method here checks or changes the data it
 * forwards.
 */
using ShoppingCart.DAL;
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;

namespace ShoppingCart.BAL
{
    public class ProductBAL
    {
        public List<ProductModel> GetProduct(int categoryId)
        {
            try
            {
                return new ProductDAL().GetProduct(categoryId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// InsertProduct and UpdateProduct do not call this, so any duplicate check before a write
        /// is up to the caller.
        /// </summary>
        public bool IsProductPresent(ProductModel productModel)
        {
            try
            {
                return new ProductDAL().IsProductPresent(productModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The int is ProductDAL.InsertProduct's result, returned without change.
        /// </summary>
        public int InsertProduct(ProductModel productModel)
        {
            try
            {
                return new ProductDAL().InsertProduct(productModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        public int UpdateProduct(ProductModel productModel)
        {
            try
            {
                return new ProductDAL().UpdateProduct(productModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public ProductModel GetProductById(int productId)
        {
            try
            {
                return new ProductDAL().GetProductById(productId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Deletes by id alone; the product is not looked up first.
        /// </summary>
        public int DeleteProduct(int productId)
        {
            try
            {
                return new ProductDAL().DeleteProduct(productId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Takes no category or count; what counts as recent is set in ProductDAL.
        /// </summary>
        public List<ProductModel> GetRecentProduct()
        {
            try
            {
                return new ProductDAL().GetRecentProduct();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}

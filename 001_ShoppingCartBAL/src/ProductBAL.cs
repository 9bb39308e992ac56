using ShoppingCart.DAL;
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;

namespace ShoppingCart.BAL
{
    /// <summary>
    /// Each method opens a new ProductDAL and forwards its result unchanged.
    /// </summary>
    public class ProductBAL
    {
        public List<ProductModel> GetProduct(int Id)
        {
            try
            {
                return new ProductDAL().GetProduct(Id);
            }
            catch (Exception ex)
            {
                // "throw ex" resets the stack trace, hiding the DAL frame that failed.
                throw ex;
            }
        }
        /// <summary>
        /// Presence is decided entirely by the DAL; no fields are compared here.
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
        public int InsertProduct(ProductModel ProductModel)
        {
            try
            {
                return new ProductDAL().InsertProduct(ProductModel);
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
        public ProductModel GetProductById(int product)
        {
            try
            {
                return new ProductDAL().GetProductById(product);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public int DeleteProduct(int product)
        {
            try
            {
                return new ProductDAL().DeleteProduct(product);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// No arguments: which products count as recent is decided in the DAL.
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

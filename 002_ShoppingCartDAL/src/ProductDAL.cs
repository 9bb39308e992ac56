/*
 * Reads and writes product rows through SQL Server stored procedures, opening a new SqlConnection
 * for each call from the inherited connection string. Each method binds its arguments as named
 * parameters. It then either maps reader rows onto ProductModel objects or returns the
 * affected-row count from ExecuteNonQuery. No state is kept between calls, so the methods can be
 * called in any order. The duplicate-name check in IsProductPresent is its own query and is not
 * part of InsertProduct. Every method catches any exception and throws it again, so SQL and
 * conversion errors reach the caller and no partial result is returned.
 */
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ShoppingCart.DAL
{
    /// <summary>
    /// Every method passes the inherited connection member to the SqlConnection constructor, so all
    /// product queries go to the one database it names.
    /// </summary>
    public class ProductDAL : DatabaseConnection
    {
        /// <summary>
        /// Get product by category Id
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public List<ProductModel> GetProduct(int categoryId)
        {
            // The catch block throws the exception again instead of handling it, so the caller
            // sees every connection, procedure or column-conversion failure.
            try
            {
                // The using block disposes the connection when the method returns from inside it,
                // which also closes the reader opened on that connection.
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    // The list is created before any row is read, so a category with no products
                    // gives an empty list, not null.
                    List<ProductModel> products = new List<ProductModel>();
                    SqlCommand cmd = new SqlCommand();
                    cn.Open();
                    cmd.Connection = cn;
                    cmd.CommandText = "stp_GetProduct";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@CategoryId", categoryId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Each row returned by stp_GetProduct becomes one ProductModel, in the order
                    // the procedure returns them.
                    while (reader.Read())
                    {
                        ProductModel product = new ProductModel();
                        // Convert.ToInt32, ToBoolean, ToDecimal and ToDateTime throw on a DBNull
                        // column, so the procedure must return non-null values for these columns.
                        product.CategoryId = Convert.ToInt32(reader["CategoryId"]);
                        product.ProductId = Convert.ToInt32(reader["ProductId"]);
                        product.ProductName = reader["ProductName"].ToString();
                        product.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        product.ProductImage = reader["ProductImage"].ToString();
                        product.Price = Convert.ToDecimal(reader["Price"]);
                        product.ProductDescription = reader["ProductDescription"].ToString();
                        product.CreatedOn = Convert.ToDateTime(reader["CreatedOn"]);
                        // The category name and image are read from the same row as the product,
                        // so stp_GetProduct must return these columns beside the product columns;
                        // a missing column name makes the reader indexer throw
                        // IndexOutOfRangeException.
                        product.CategoryName = reader["CategoryName"].ToString();
                        product.CategoryImage = reader["CategoryImage"].ToString();
                        products.Add(product);
                    }
                    return products;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To check product repeatation
        /// </summary>
        /// <param name="productModel"></param>
        /// <returns></returns>
        public bool IsProductPresent(ProductModel productModel)
        {
            // This starts as true and is only set to false when the lookup returns a row.
            bool result = true;
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand();
                    cn.Open();
                    cmd.Connection = cn;
                    cmd.CommandText = "stp_GetProductByName";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Only the name is sent, and all other fields of productModel are ignored by
                    // the check.
                    cmd.Parameters.AddWithValue("@ProductName", productModel.ProductName);

                    // HasRows tests for a match without reading it, so one or many matching rows
                    // give the same result: false when a product with that name was found, true
                    // when none was.
                    if (cmd.ExecuteReader().HasRows)
                    {
                        result = false;
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// To insert the product
        /// </summary>
        /// <param name="productModel"></param>
        /// <returns></returns>
        public int InsertProduct(ProductModel productModel) 
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    // The command is bound to cn in its constructor, and the connection only has
                    // to be open before ExecuteNonQuery runs.
                    SqlCommand cmd = new SqlCommand("stp_InsertProduct", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@ProductName", productModel.ProductName);
                    cmd.Parameters.AddWithValue("@CategoryId", productModel.CategoryId);
                    cmd.Parameters.AddWithValue("@IsActive", productModel.IsActive);
                    cmd.Parameters.AddWithValue("@Price", productModel.Price);
                    cmd.Parameters.AddWithValue("@ProductImage", productModel.ProductImage);
                    cmd.Parameters.AddWithValue("@ProductDescription", productModel.ProductDescription);
                    // The return value is the row count that SQL Server reports for the procedure,
                    // which the caller can use to tell whether the insert took effect.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get product by product Id
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public ProductModel GetProductById(int productId)
        {
            // The model is created before the query, so a product id with no matching row gives an
            // empty ProductModel rather than null.
            ProductModel productModel = new ProductModel();
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_GetProductById", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@ProductId", productId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        // Each row overwrites the same object, so if several rows come back the
                        // last one's values are kept; CreatedOn and CategoryImage are not read
                        // here, unlike in GetProduct.
                        while (reader.Read())
                        {
                            productModel.ProductId = Convert.ToInt32(reader["ProductId"]);
                            productModel.CategoryId = Convert.ToInt32(reader["CategoryId"]);
                            productModel.ProductName = reader["ProductName"].ToString();
                            productModel.ProductImage = reader["ProductImage"].ToString();
                            productModel.IsActive = Convert.ToBoolean(reader["IsActive"]);
                            productModel.Price = Convert.ToDecimal(reader["Price"]);
                            productModel.ProductDescription = reader["ProductDescription"].ToString();
                            productModel.CategoryName = reader["CategoryName"].ToString();
                        }
                        return productModel;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // This is reached only when the reader has no rows, and it returns the empty model
            // created above.
            return productModel;
        }

        /// <summary>
        /// Update product
        /// </summary>
        /// <param name="productModel"></param>
        /// <returns></returns>
        public int UpdateProduct(ProductModel productModel)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    cn.Open();
                    // Here the connection is opened before the command is built; either order
                    // works because the connection only has to be open at execution.
                    SqlCommand cmd = new SqlCommand("stp_UpdateProduct", cn) { CommandType = CommandType.StoredProcedure };
                    // ProductId selects the row to change, and CategoryId is not sent, so this
                    // update cannot move a product to another category.
                    cmd.Parameters.AddWithValue("@ProductId", productModel.ProductId);
                    cmd.Parameters.AddWithValue("@ProductName", productModel.ProductName);
                    cmd.Parameters.AddWithValue("@IsActive", productModel.IsActive);
                    cmd.Parameters.AddWithValue("@ProductImage", productModel.ProductImage);
                    cmd.Parameters.AddWithValue("@Price", productModel.Price);
                    cmd.Parameters.AddWithValue("@ProductDescription", productModel.ProductDescription);
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// To delete product
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public int DeleteProduct(int productId)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_DeleteProduct", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@ProductId", productId);
                    // The affected-row count is returned, so 0 means no product had that id.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To get recently added product
        /// </summary>
        /// <returns></returns>
        public List<ProductModel> GetRecentProduct() 
        {            
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    List<ProductModel> products = new List<ProductModel>();
                    // No parameters are bound, so which products count as recent, and how many, is
                    // decided entirely by stp_GetRecentProduct.
                    SqlCommand cmd = new SqlCommand("stp_GetRecentProduct", cn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        ProductModel product = new ProductModel();
                        // Only five fields are mapped for the recent list; category, activity and
                        // date fields keep their defaults.
                        product.ProductId = Convert.ToInt32(reader["ProductId"]);                        
                        product.ProductName = reader["ProductName"].ToString();
                        product.ProductDescription = reader["ProductDescription"].ToString();
                        product.Price = Convert.ToDecimal(reader["Price"]);
                        product.ProductImage = reader["ProductImage"].ToString();
                        products.Add(product);                        
                    }
                    return products;                    
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
    }
}

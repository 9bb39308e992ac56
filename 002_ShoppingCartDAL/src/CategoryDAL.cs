/*
 * Reads and writes category rows in SQL Server, calling one stored procedure per operation and
 * mapping result rows onto CategoryModel. Each public method opens its own SqlConnection from the
 * inherited connection string inside a using block, so the connection is closed when the method
 * returns or throws. GetCategory and GetCategoryById both map rows through ReadCategory, so the
 * columns it reads must be in the result of both procedures. A caller can run IsCategoryPresent
 * before InsertCategory to catch a repeated name, but nothing here makes it do so. Any exception
 * goes back to the caller unhandled.
 */
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ShoppingCart.DAL
{
    /// <summary>
    /// To manage the category
    /// </summary>
    public class CategoryDAL : DatabaseConnection
    {
        /// <summary>
        /// To get the list of category
        /// </summary>
        /// <returns></returns>
        public List<CategoryModel> GetCategory()
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    List<CategoryModel> categories = new List<CategoryModel>();
                    // The command takes no parameters and the code does not filter on IsActive, so
                    // which categories come back, and in what order, is set by the procedure
                    // alone.
                    SqlCommand cmd = new SqlCommand("stp_GetCategory", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Each row becomes one CategoryModel. An empty result gives an empty list, not
                    // null.
                    while (reader.Read())
                    {
                        categories.Add(ReadCategory(reader));
                    }
                    return categories;
                }
            }
            catch (Exception ex)
            {
                // Failures from opening the connection, running the procedure or converting a
                // column in ReadCategory all reach the caller, and the partly built list is
                // dropped.
                throw ex;
            }
        }

        /// <summary>
        /// To check category repeatation: true when no category has this name
        /// </summary>
        /// <param name="categoryModel"></param>
        /// <returns></returns>
        public bool IsCategoryPresent(CategoryModel categoryModel)
        {
            bool result = true;
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_GetCategoryByName", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // CategoryName must not be null: AddWithValue with a null value leaves the
                    // parameter without a value, and the call to the procedure fails instead of
                    // searching for NULL.
                    cmd.Parameters.AddWithValue("@CategoryName", categoryModel.CategoryName);
                    // HasRows only tells whether the procedure returned at least one row; no
                    // column is read. For example, if a category named "Books" already exists,
                    // checking "Books" turns the result to false.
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
        /// To insert the category
        /// </summary>
        /// <param name="categoryModel"></param>
        /// <returns></returns>
        public int InsertCategory(CategoryModel categoryModel)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_InsertCategory", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@CategoryName", categoryModel.CategoryName);
                    cmd.Parameters.AddWithValue("@CategoryImage", categoryModel.CategoryImage);
                    cmd.Parameters.AddWithValue("@IsActive", categoryModel.IsActive);
                    // Returns the row count reported by the server, which is -1 if the procedure
                    // turns row counts off, so callers should not rely on exactly 1.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update category
        /// </summary>
        /// <param name="categoryModel"></param>
        /// <returns></returns>
        public int UpdateCategory(CategoryModel categoryModel)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_UpdateCategory", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // CategoryId picks the row. Name, image and IsActive are passed on every call,
                    // so the caller sends the whole model and not just the changed field.
                    cmd.Parameters.AddWithValue("@CategoryId", categoryModel.CategoryId);
                    cmd.Parameters.AddWithValue("@CategoryName", categoryModel.CategoryName);
                    cmd.Parameters.AddWithValue("@CategoryImage", categoryModel.CategoryImage);
                    cmd.Parameters.AddWithValue("@IsActive", categoryModel.IsActive);
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get category by category Id
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public CategoryModel GetCategoryById(int categoryId)
        {
            // If no row matches, this blank model is returned: CategoryId 0, null name and image,
            // IsActive false and CreatedOn DateTime.MinValue. A CategoryId of 0 is the sign that
            // nothing was found.
            CategoryModel categoryModel = new CategoryModel();
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_GetCategoryById", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@CategoryId", categoryId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Only the first row is read. Any further rows are ignored.
                    if (reader.Read())
                    {
                        categoryModel = ReadCategory(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return categoryModel;
        }

        /// <summary>
        /// To delete category
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public int DeleteCategory(int categoryId)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_DeleteCategory", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@CategoryId", categoryId);
                    // The count works as in InsertCategory. It can be 0 when no category has that
                    // id.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps the current row by column name. A NULL in CategoryName or CategoryImage becomes an
        /// empty string through ToString. A NULL in CategoryId, IsActive or CreatedOn makes the
        /// Convert call throw InvalidCastException, which ends the whole read.
        /// </summary>
        private static CategoryModel ReadCategory(SqlDataReader reader)
        {
            CategoryModel category = new CategoryModel();
            category.CategoryId = Convert.ToInt32(reader["CategoryId"]);
            category.CategoryName = reader["CategoryName"].ToString();
            category.CategoryImage = reader["CategoryImage"].ToString();
            category.IsActive = Convert.ToBoolean(reader["IsActive"]);
            category.CreatedOn = Convert.ToDateTime(reader["CreatedOn"]);
            return category;
        }
    }
}

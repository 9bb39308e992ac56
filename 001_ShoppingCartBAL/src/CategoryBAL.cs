/*
 * Passes category reads and writes straight through to CategoryDAL, creating a new CategoryDAL for
 * every call, so no connection or state is kept between methods. Each method returns the DAL
 * result unchanged. Each catch block rethrows the caught exception object, so callers receive the
 * same exception type the DAL raised.
 */
using ShoppingCart.DAL;
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;

namespace ShoppingCart.BAL
{
    public class CategoryBAL
    {
        public List<CategoryModel> GetCategory()
        {
            try
            {
                return new CategoryDAL().GetCategory();
            }
            catch (Exception ex) 
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns the DAL's answer as is. InsertCategory and UpdateCategory do not call this, so
        /// any duplicate check before a write is left to the caller.
        /// </summary>
        public bool IsCategoryPresent(CategoryModel categoryModel)
        {
            try
            {
                return new CategoryDAL().IsCategoryPresent(categoryModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The int comes from CategoryDAL.InsertCategory untouched, and its meaning is set there.
        /// </summary>
        public int InsertCategory(CategoryModel categoryModel)
        {
            try
            {
                return new CategoryDAL().InsertCategory(categoryModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public int UpdateCategory(CategoryModel categoryModel)
        {
            try
            {
                return new CategoryDAL().UpdateCategory(categoryModel);
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        public CategoryModel GetCategoryById(int categoryId)
        {
            try
            {
                return new CategoryDAL().GetCategoryById(categoryId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes by id alone; the category is not loaded or checked first.
        /// </summary>
        public int DeleteCategory(int categoryId)
        {
            try
            {
                return new CategoryDAL().DeleteCategory(categoryId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}

/*
 * Forwards user-admin operations to a new UserAdminDAL per call and returns each result unchanged.
 * Most methods rethrow caught exceptions. CheckEmailExist, ChangePassword and GetUserIdByOrderId
 * have no try/catch, so their exceptions come straight from the DAL.
 */
using ShoppingCart.DAL;
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;

namespace ShoppingCart.BAL
{
    public class UserAdminBAL
    {
        public List<UserAdminModel> GetUserAdmin()
        {
            try
            {
                return new UserAdminDAL().GetUserAdmin();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Does not call CheckEmailExist first, so avoiding a duplicate email is up to the caller.
        /// </summary>
        public int InsertUserAdmin(UserAdminModel useradminModel)
        {
            try
            {
                return new UserAdminDAL().InsertUserAdmin(useradminModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public UserAdminModel GetUserAdminById(int id)
        {
            try
            {

                return new UserAdminDAL().GetUserAdminById(id);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public int UpdateUserAdmin(UserAdminModel useradminModel)
        {
            try
            {
                return new UserAdminDAL().UpdateUserAdmin(useradminModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the DAL's bool for the email exactly as passed, with no trimming or case change
        /// here.
        /// </summary>
        public bool CheckEmailExist(string Email)
        {
            return new UserAdminDAL().CheckEmailExist(Email);
        }






        public int DeleteUserAdmin(int id)
        {
            try
            {
                return new UserAdminDAL().DeleteUserAdmin(id);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The password string and user id go to the DAL exactly as received, with no change here;
        /// the int result is the DAL's.
        /// </summary>
        public int ChangePassword(string password, int userId)
        {
            return new UserAdminDAL().ChangePassword(password, userId);
        }

        /// <summary>
        /// Returns the DAL's int for the given order id unchanged.
        /// </summary>
        public int GetUserIdByOrderId(int orderId)
        {
            return new UserAdminDAL().GetUserIdByOrderId(orderId);
        }
    }
}

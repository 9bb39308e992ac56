/*
 * Manages user-admin accounts through stored procedures, with one connection per call.
 * GetUserAdmin lists all accounts with their country, state and city names. GetUserAdminById
 * returns one account, including its address and password columns. The insert, update, delete and
 * password-change methods return the affected-row count from ExecuteNonQuery. CheckEmailExist
 * compares, in memory, the emails that a procedure returns, and GetUserIdByOrderId maps an order
 * to the user id read from its row. All methods except CheckEmailExist catch exceptions and throw
 * them again.
 */
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ShoppingCart.DAL
{
    /// <summary>
    /// Every method builds its SqlConnection from the inherited connection member, so all account
    /// queries go to that one database.
    /// </summary>
    public class UserAdminDAL : DatabaseConnection
    {
        /// <summary>
        /// Method to get Useradmin
        /// </summary>
        /// <returns></returns>
        public List<UserAdminModel> GetUserAdmin()
        {
            try 
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {                    
                    // Here the connection is opened before the command is built, which works
                    // because the command needs an open connection only when it executes.
                    cn.Open();
                    List<UserAdminModel> useradmins = new List<UserAdminModel>();
                    SqlCommand cmd = new SqlCommand("stp_GetUserAdmin", cn) { CommandType = CommandType.StoredProcedure };
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Each row becomes one UserAdminModel; the list starts empty, so no accounts
                    // gives an empty list rather than null.
                    while (reader.Read())
                    {
                        UserAdminModel useradmin = new UserAdminModel();
                        useradmin.UserId = Convert.ToInt32(reader["UserId"]);
                        useradmin.RoleId = Convert.ToInt32(reader["RoleId"]);
                        useradmin.FirstName = reader["FirstName"].ToString();
                        useradmin.LastName = reader["LastName"].ToString();
                        useradmin.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        useradmin.Email = reader["Email"].ToString();
                        useradmin.PhoneNumber = reader["PhoneNumber"].ToString();
                        // Every int, bool and date column here goes through a Convert call, which
                        // throws on DBNull, so the procedure must return non-null values for them.
                        useradmin.CreatedOn = Convert.ToDateTime(reader["CreatedOn"]);
                        useradmin.CountryId = Convert.ToInt32(reader["CountryId"]);
                        useradmin.StateId = Convert.ToInt32(reader["StateId"]);
                        useradmin.CityId = Convert.ToInt32(reader["CityId"]);
                        useradmin.CountryName = reader["CountryName"].ToString();
                        useradmin.StateName = reader["StateName"].ToString();
                        useradmin.CityName = reader["CityName"].ToString();
                        useradmin.Zip = Convert.ToInt32(reader["Zip"]);
                        // The list rows do not carry Address1, Address2 or Password; only
                        // GetUserAdminById reads those columns.
                        useradmins.Add(useradmin);
                    }
                    return useradmins;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To insert Usedadmin
        /// </summary>
        /// <param name="useradminModel">Useradmin</param>
        /// <returns>Query executed successfully or not</returns>
        public int InsertUserAdmin(UserAdminModel useradminModel)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_InsertUserAdmin", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // @CreatedBy is the literal 1 on every insert, whatever account the caller is
                    // acting as.
                    cmd.Parameters.AddWithValue("@CreatedBy", 1);
                    cmd.Parameters.AddWithValue("@RoleId", useradminModel.RoleId);
                    cmd.Parameters.AddWithValue("@FirstName", useradminModel.FirstName);
                    cmd.Parameters.AddWithValue("@LastName", useradminModel.LastName);
                    cmd.Parameters.AddWithValue("@Email", useradminModel.Email);
                    cmd.Parameters.AddWithValue("@PhoneNumber", useradminModel.PhoneNumber);
                    cmd.Parameters.AddWithValue("@Address1", useradminModel.Address1);
                    cmd.Parameters.AddWithValue("@Address2", useradminModel.Address2);
                    cmd.Parameters.AddWithValue("@IsActive", useradminModel.IsActive);
                    // The password is passed exactly as received, with no change made in this
                    // method.
                    cmd.Parameters.AddWithValue("@Password", useradminModel.Password);
                    cmd.Parameters.AddWithValue("@CountryId", useradminModel.CountryId);
                    cmd.Parameters.AddWithValue("@StateId", useradminModel.StateId);
                    cmd.Parameters.AddWithValue("@CityId", useradminModel.CityId);
                    cmd.Parameters.AddWithValue("@Zip", useradminModel.Zip);
                    // The row count is returned, and the caller uses it to tell whether the insert
                    // took effect.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To get Useradmin by Id
        /// </summary>
        /// <param name="id">Useradmin id</param>
        /// <returns>Useradmin by Id</returns>
        public UserAdminModel GetUserAdminById(int id)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    cn.Open();
                    UserAdminModel useradminModel = new UserAdminModel();
                    SqlCommand cmd = new SqlCommand("stp_GetUserAdminById", cn) { CommandType = CommandType.StoredProcedure };
                    cmd.Parameters.AddWithValue("@UserId", id);
                    SqlDataReader reader = cmd.ExecuteReader();
                    // An if is used instead of a while, so only the first row is read; with no row
                    // the empty model created above is returned instead of null.
                    if (reader.Read())
                    {
                        useradminModel.UserId = Convert.ToInt32(reader["UserId"]);
                        useradminModel.RoleId = Convert.ToInt32(reader["RoleId"]);
                        useradminModel.FirstName = reader["FirstName"].ToString();
                        useradminModel.LastName = reader["LastName"].ToString();
                        useradminModel.IsActive = Convert.ToBoolean(reader["IsActive"]);
                        useradminModel.Email = reader["Email"].ToString();
                        useradminModel.PhoneNumber = reader["PhoneNumber"].ToString();
                        useradminModel.Address1 = reader["Address1"].ToString();
                        useradminModel.Address2 = reader["Address2"].ToString();
                        useradminModel.CountryId = Convert.ToInt32(reader["CountryId"]);
                        useradminModel.StateId = Convert.ToInt32(reader["StateId"]);
                        useradminModel.CityId = Convert.ToInt32(reader["CityId"]);
                        // The password column is read back into the model, so the returned object
                        // holds whatever value the table stores.
                        useradminModel.Password = reader["Password"].ToString();
                        useradminModel.Zip = Convert.ToInt32(reader["Zip"]);
                        useradminModel.CountryName = reader["CountryName"].ToString();
                        useradminModel.StateName = reader["StateName"].ToString();
                        useradminModel.CityName = reader["CityName"].ToString();
                    }
                    return useradminModel;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To update useradmin
        /// </summary>
        /// <param name="useradminModel">useradmin</param>
        /// <returns>Query executed successfully or not</returns>
        public int UpdateUserAdmin(UserAdminModel useradminModel)
        {
            // result starts at 0, is set inside the using block and is returned after the
            // connection is disposed.
            int result = 0;
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_UpdateUserAdmin", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // Every field, Password included, is sent, so the model must be fully
                    // populated, for example from GetUserAdminById; otherwise stored values are
                    // replaced by whatever the model holds.
                    cmd.Parameters.AddWithValue("@UserId", useradminModel.UserId);
                    cmd.Parameters.AddWithValue("@RoleId", useradminModel.RoleId);
                    cmd.Parameters.AddWithValue("@FirstName", useradminModel.FirstName);
                    cmd.Parameters.AddWithValue("@LastName", useradminModel.LastName);
                    cmd.Parameters.AddWithValue("@Email", useradminModel.Email);
                    cmd.Parameters.AddWithValue("@PhoneNumber", useradminModel.PhoneNumber);
                    cmd.Parameters.AddWithValue("@Address1", useradminModel.Address1);
                    cmd.Parameters.AddWithValue("@Address2", useradminModel.Address2);
                    cmd.Parameters.AddWithValue("@IsActive", useradminModel.IsActive);
                    cmd.Parameters.AddWithValue("@Password", useradminModel.Password);
                    cmd.Parameters.AddWithValue("@CountryId", useradminModel.CountryId);
                    cmd.Parameters.AddWithValue("@StateId", useradminModel.StateId);
                    cmd.Parameters.AddWithValue("@CityId", useradminModel.CityId);
                    cmd.Parameters.AddWithValue("@Zip", useradminModel.Zip);
                    result= cmd.ExecuteNonQuery();
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// This method has no try/catch, so its exceptions reach the caller directly.
        /// useradminModel only serves as a holder for each row's email.
        /// </summary>
        public bool CheckEmailExist(string Email)
        {
            UserAdminModel useradminModel = new UserAdminModel();
            using (SqlConnection cn = new SqlConnection(connection))
            {
                // No parameter is bound, so the procedure's whole result set comes back and the
                // comparison is made here in C#.
                SqlCommand cmd = new SqlCommand("stp_IsEmailPresent", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {  
                    useradminModel.Email = reader["Email"].ToString();

               // OrdinalIgnoreCase makes "ABC" match "abc". The first match returns true at once,
               // and the using block still disposes the connection.
               if (string.Equals(useradminModel.Email, Email, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
                
            }
            // false is returned when no row matches, including when the procedure returns no rows;
            // a null argument never matches because ToString on a column gives a non-null string.
            return false;
        }
        public int DeleteUserAdmin(int id)
        {
            int result = 0;
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_DeleteUserAdmin", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@UserId", id);
                    // The affected-row count is stored and returned after disposal, so 0 means no
                    // account had that id.
                    result =cmd.ExecuteNonQuery();
                    
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public int ChangePassword(string password, int userId)
        {
            int result = 0;
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_ChangePassword", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // Only the password and the user id are sent, and the password is passed
                    // exactly as received.
                    cmd.Parameters.AddWithValue("@Password", password);
                    cmd.Parameters.AddWithValue("@UserId", userId);
                    result = cmd.ExecuteNonQuery();

                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To get user id by order id
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public int GetUserIdByOrderId(int orderId) 
        {
            // userId stays 0 when the order has no row, so 0 is the result for an unknown order.
            int userId = 0;
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_GetUserIdByOrderId", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@OrderId", orderId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Each row overwrites userId, so if several rows come back the last one's
                    // UserId is returned.
                    while (reader.Read())
                    {
                        userId = Convert.ToInt32(reader["UserId"]);
                    }
                }
                return userId;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}

using ShoppingCart.Entity;
using System;
using System.Data;
using System.Data.SqlClient;

namespace ShoppingCart.DAL
{
    /// <summary>
    /// To check the login of a user
    /// </summary>
    public class LoginDAL : DatabaseConnection
    {
        /// <summary>
        /// To count the users with this email and password
        /// </summary>
        /// <param name="loginModel"></param>
        /// <returns>0 when the email and password do not match a user</returns>
        public int IsEmailPasswordPresent(LoginModel loginModel)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_IsEmailPasswordPresent", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@Email", loginModel.Email);
                    cmd.Parameters.AddWithValue("@Password", loginModel.Password);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To get the user id by email and password
        /// </summary>
        /// <param name="loginModel"></param>
        /// <returns></returns>
        public LoginModel GetUserId(LoginModel loginModel)
        {
            LoginModel model = new LoginModel();
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_GetUserId", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@Email", loginModel.Email);
                    cmd.Parameters.AddWithValue("@Password", loginModel.Password);
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        model.UserId = Convert.ToInt32(reader["UserId"]);
                    }
                    return model;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

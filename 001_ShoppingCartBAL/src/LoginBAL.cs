/*
 * Forwards login checks to a new LoginDAL per call and rethrows any exception the DAL raises.
 */
using ShoppingCart.DAL;
using ShoppingCart.Entity; 

using System;

namespace ShoppingCart.BAL
{
    public class LoginBAL
    {
        /// <summary>
        /// The int comes straight from the DAL and is not turned into a bool here, so callers read
        /// it as the DAL defines it.
        /// </summary>
        public int IsEmailPasswordPresent(LoginModel loginModel)
        {
            try
            {
                return new LoginDAL().IsEmailPasswordPresent(loginModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public LoginModel GetUserId(LoginModel loginModel)
        {
            try
            {
                return new LoginDAL().GetUserId(loginModel);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

       
    }
}

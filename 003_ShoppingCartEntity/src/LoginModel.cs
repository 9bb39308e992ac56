/*
 * Carries login input (Email, Password) and, after lookup, the matching UserId.
 */
namespace ShoppingCart.Entity
{
    public class LoginModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public int UserId { get; set; }
    }
}

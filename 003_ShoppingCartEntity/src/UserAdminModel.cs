/*
 * Carries a user through insert, update and read calls: the role, contact and address fields, and
 * the password. Reads also fill the country, state and city names beside their ids, as the tests
 * check with CityName, while inserts send only the ids.
 */
using System;

namespace ShoppingCart.Entity
{
    public class UserAdminModel
    {
        public int UserId { get; set; }
        public int RoleId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Password { get; set; }
        public bool IsActive { get; set; }
        public int CountryId { get; set; }
        public string CountryName { get; set; }
        public int StateId { get; set; }
        public string StateName { get; set; }
        public int CityId { get; set; }
        public string CityName { get; set; }
        public int Zip { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}

/*
 * Holds one city. CityDAL's insert and rename send only some of these fields.
 */
using System;

namespace ShoppingCart.Entity
{
    public class CityModel
    {
        public int CityId { get; set; }
        public int StateId { get; set; }
        public string CityName { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}

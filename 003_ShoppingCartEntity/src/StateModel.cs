/*
 * One state row: its id, its country's id, name and creation time.
 */
using System;

namespace ShoppingCart.Entity
{
    public class StateModel
    {
        public int StateId { get; set; }
        public int CountryId { get; set; }
        public string StateName { get; set; }
        public DateTime CreatedOn { get; set; }
    }
}

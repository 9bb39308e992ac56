/*
 * Passes country operations to a new CountryDAL per call and returns its results unchanged,
 * rethrowing any caught exception object as is. CheckCountry exposes the DAL's check separately,
 * and InsertCountry does not call it, so checking before an insert is left to callers.
 */
using ShoppingCart.DAL;
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;

namespace ShoppingCart.BAL
{
    public class CountryBAL
    {
        public List<CountryModel> GetCountry()
        {
            try
            {
                return new CountryDAL().GetCountry();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public bool CheckCountry(CountryModel country)
        {
            try
            {
                return new CountryDAL().CheckCountry(country);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The int is CountryDAL.InsertCountry's result, returned without change.
        /// </summary>
        public int InsertCountry(CountryModel country)
        {
            try
            {
                return new CountryDAL().InsertCountry(country);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }
        public int UpdateCountry(CountryModel country)
        {
            try
            {
                return new CountryDAL().UpdateCountry(country);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public CountryModel GetCountryById(int countryId)
        {
            try
            {
                return new CountryDAL().GetCountryById(countryId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns nothing, so a caller cannot tell from this method whether a row was removed; an
        /// exception is the only signal it passes back.
        /// </summary>
        public void DeleteCountry(int countryId)
        {
            try
            {
                new CountryDAL().DeleteCountry(countryId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    
    }
}

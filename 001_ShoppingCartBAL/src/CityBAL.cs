/*
 * Handles city lookup and changes within a state, adding a name check before an insert. Every
 * other method just hands its argument to a new CityDAL. None of the methods catch exceptions, so
 * DAL errors reach the caller directly.
 */
using ShoppingCart.DAL;
using ShoppingCart.Entity;
using System.Collections.Generic;

namespace ShoppingCart.BAL
{
    public class CityBAL
    {
        public List<CityModel> GetCity(int stateId)
        {
            CityDAL _cityService = new CityDAL();
            return _cityService.GetCity(stateId);
        }
        /// <summary>
        /// Inserts and returns true only when no city under city.StateId has exactly the same
        /// CityName; on a match it returns false and writes nothing. The == compare is ordinal and
        /// case-sensitive, so with "Pune" stored, "pune" or "Pune " is treated as new. An empty
        /// list for the state means the city is always inserted.
        /// </summary>
        public bool InsertCity(CityModel city)
        {
            var flag = true;
            string cityNew = city.CityName;

           
            CityDAL _cityService = new CityDAL();

            List<CityModel> citydata = _cityService.GetCity(city.StateId);
            foreach(var x in citydata)
            {
                if (cityNew == x.CityName)
                {
                    flag =  false;
                }
            } 
            
            if (flag == true)
            {
                _cityService.InsertCity(city);
                return flag;
            }
            else
                return flag;
            
           
        }
        /// <summary>
        /// Takes only an id and returns the CityModel from CityDAL.UpdateCity(int). The overload
        /// taking a CityModel is the one that passes edited data on.
        /// </summary>
        public CityModel UpdateCity(int id)
        {
            CityDAL _cityService = new CityDAL();
            return _cityService.UpdateCity(id);
            
        }
        public void UpdateCity(CityModel city)
        {
            CityDAL _cityService = new CityDAL();
            _cityService.UpdateCity(city);
        }
        public void DeleteCity(int id)
        {
            CityDAL _cityService = new CityDAL();
            _cityService.DeleteCity(id);
            
        }
    }
}

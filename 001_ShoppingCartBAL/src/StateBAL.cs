/*
 * Handles state lookup and changes within a country, following the same pattern as CityBAL but
 * wrapping every method in a catch that rethrows the caught exception. Each method builds its own
 * StateDAL, so nothing is shared between calls. InsertState reuses one instance for both its
 * lookup and its write.
 */
using ShoppingCart.DAL;
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;

namespace ShoppingCart.BAL
{
    public class StateBAL
    {
        public List<StateModel> GetState(int countryId)
        {
           
            try
            {
                StateDAL _stateService = new StateDAL();
                return _stateService.GetState(countryId);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// Inserts and returns true only when no state under state.CountryId has exactly the same
        /// StateName; on a match it returns false and writes nothing. Matching is ordinal and
        /// case-sensitive: with "Kerala" stored, "kerala" passes the check and is inserted. A
        /// country with no states yet always gets the insert. The loop keeps scanning after a
        /// match, but the result is the same.
        /// </summary>
        public bool InsertState(StateModel state)
        {
            try
            {
                var flag = true;
                string stateNew = state.StateName;


                StateDAL _stateService = new StateDAL();

                List<StateModel> statedata = _stateService.GetState(state.CountryId);
                foreach (var x in statedata)
                {
                    if (stateNew == x.StateName)
                    {
                        flag = false;
                    }
                }

                if (flag == true)
                {
                    _stateService.InsertState(state);
                    return flag;
                }
                else
                    return flag;


            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Takes an id and returns the StateModel from StateDAL.UpdateState(int). The overload
        /// taking a StateModel is the one that passes edited data on.
        /// </summary>
        public StateModel UpdateState(int id)
        {
            try
            {
                StateDAL _stateService = new StateDAL();
                return _stateService.UpdateState(id);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        public void UpdateState(StateModel state)
        {
            try
            {
                StateDAL _stateService = new StateDAL();
                _stateService.UpdateState(state);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns nothing, so only an exception tells the caller the delete failed.
        /// </summary>
        public void DeleteState(int id)
        {
            try
            {
                StateDAL _stateService = new StateDAL();
                _stateService.DeleteState(id);
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }
    }
}

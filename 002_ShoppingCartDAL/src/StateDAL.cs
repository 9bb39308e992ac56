/*
 * Manages state rows that belong to a country through stored procedures, with a separate
 * connection opened and disposed in each method. GetState lists the states of one country. The int
 * overload of UpdateState fetches a single state, and the StateModel overload writes a changed
 * name back. InsertState, the StateModel UpdateState and DeleteState return void and discard the
 * row count, so a caller learns of a failure only from a thrown exception.
 */
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ShoppingCart.DAL
{
    /// <summary>
    /// To manage the state
    /// </summary>
    public class StateDAL : DatabaseConnection
    {
        /// <summary>
        /// To get the list of state by country id
        /// </summary>
        /// <param name="countryId"></param>
        /// <returns></returns>
        public List<StateModel> GetState(int countryId) 
        {
            try
            {
                // The list is created before the connection, so a country with no states gives an
                // empty list, not null.
                List<StateModel> states = new List<StateModel>();
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand();
                    cn.Open();
                    cmd.Connection = cn;
                    cmd.CommandText = "stp_GetStateById";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The country id is the only filter sent to stp_GetStateById, so every state
                    // of that country is returned.
                    cmd.Parameters.AddWithValue("@CountryId", countryId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        StateModel state = new StateModel();
                        state.StateId = Convert.ToInt32(reader["StateId"]);
                        state.CountryId = Convert.ToInt32(reader["CountryId"]);
                        state.StateName = reader["StateName"].ToString();
                        // CreatedOn is converted with Convert.ToDateTime, which throws if the
                        // column is DBNull.
                        state.CreatedOn = Convert.ToDateTime(reader["CreatedOn"]);
                        states.Add(state);
                    }
                    return states;
                }                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To insert state
        /// </summary>
        /// <param name="state"></param>
        public void InsertState(StateModel state) 
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand();
                    cn.Open();
                    cmd.Connection = cn;
                    cmd.CommandText = "stp_InsertState";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@CountryId", state.CountryId);
                    cmd.Parameters.AddWithValue("@StateName", state.StateName);
                    // The affected-row count is discarded, so a procedure that changes nothing
                    // still returns normally.
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// To get the state by state id
        /// </summary>
        /// <param name="stateId"></param>
        public StateModel UpdateState(int stateId)
        {
            // The model is created before the query, so an unknown state id gives a StateModel
            // with default values, not null.
            StateModel s = new StateModel();
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand();
                    cn.Open();
                    cmd.Connection = cn;
                    cmd.CommandText = "stp_GetStateByStateId";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Although this overload is named UpdateState, it only reads: the id goes to
                    // stp_GetStateByStateId, and the row found is returned.
                    cmd.Parameters.AddWithValue("@StateId", stateId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Each row overwrites the same object, so the last row wins; CreatedOn is not
                    // read here.
                    while (reader.Read())
                    {
                        
                        s.StateId = Convert.ToInt32(reader["StateId"]);
                        s.StateName = reader["StateName"].ToString();
                        s.CountryId = Convert.ToInt32(reader["CountryId"]);
                    }
                    return s;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only StateId and StateName are sent, so the country of an existing state cannot be
        /// changed through this overload.
        /// </summary>
        public void UpdateState(StateModel state)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand();
                    cn.Open();
                    cmd.Connection = cn;
                    cmd.CommandText = "stp_UpdateState";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@StateId", state.StateId);
                    cmd.Parameters.AddWithValue("@StateName", state.StateName);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To delete state
        /// </summary>
        /// <param name="id"></param>
        public void DeleteState(int id) 
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand();
                    cn.Open();
                    cmd.Connection = cn;
                    cmd.CommandText = "stp_DeleteState";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The method parameter id is bound as @StateId, and a missing state raises no
                    // error because the row count is not checked.
                    cmd.Parameters.AddWithValue("@StateId", id);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
       

    }
}

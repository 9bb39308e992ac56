/*
 * Lists, loads, inserts, renames and deletes city rows through stored procedures. Each method
 * opens and closes its own connection. The two UpdateCity overloads form a pair: the one taking an
 * id only reads a city, and the one taking a CityModel writes a new name back, so a caller can
 * load a city, change CityName and pass it back. The void methods give no sign of how many rows
 * changed.
 */
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ShoppingCart.DAL
{
    /// <summary>
    /// To manage the city
    /// </summary>
    public class CityDAL : DatabaseConnection
    {
        /// <summary>
        /// To get the list of city by state id
        /// </summary>
        /// <param name="stateId"></param>
        /// <returns></returns>
        public List<CityModel> GetCity(int stateId)
        {
            try
            {
                // The list is created before the connection is opened. A state with no cities
                // gives an empty list.
                List<CityModel> cities = new List<CityModel>();
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_GetCityByStateId", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@StateId", stateId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        CityModel city = new CityModel();
                        city.CityId = Convert.ToInt32(reader["CityId"]);
                        city.StateId = Convert.ToInt32(reader["StateId"]);
                        city.CityName = reader["CityName"].ToString();
                        // A NULL CreatedOn makes Convert.ToDateTime throw, so a single such row
                        // fails the whole call.
                        city.CreatedOn = Convert.ToDateTime(reader["CreatedOn"]);
                        cities.Add(city);
                    }
                    return cities;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To insert city
        /// </summary>
        /// <param name="city"></param>
        public void InsertCity(CityModel city)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_InsertCity", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // Only StateId and CityName are sent; CityId and CreatedOn on the model are
                    // ignored. CityName must not be null, or the parameter is left without a value
                    // and the call fails.
                    cmd.Parameters.AddWithValue("@StateId", city.StateId);
                    cmd.Parameters.AddWithValue("@CityName", city.CityName);
                    // The affected-row count is discarded, so the caller cannot tell whether a row
                    // was added.
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To get the city by city id
        /// </summary>
        /// <param name="cityId"></param>
        public CityModel UpdateCity(int cityId)
        {
            // The method only reads a city, despite its name. With no matching row, the result has
            // CityId 0, StateId 0 and a null CityName.
            CityModel c = new CityModel();
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_GetCityByCityId", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@CityId", cityId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Each row overwrites the same model, so if several rows come back the last
                    // one wins. CreatedOn is never set here and stays DateTime.MinValue.
                    while (reader.Read())
                    {
                        c.CityId = Convert.ToInt32(reader["CityId"]);
                        c.CityName = reader["CityName"].ToString();
                        c.StateId = Convert.ToInt32(reader["StateId"]);
                    }
                    return c;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To rename city
        /// </summary>
        /// <param name="city"></param>
        public void UpdateCity(CityModel city)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_UpdateCity", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // StateId is not sent, so this call can rename a city but cannot move it to
                    // another state.
                    cmd.Parameters.AddWithValue("@CityId", city.CityId);
                    cmd.Parameters.AddWithValue("@CityName", city.CityName);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To delete city
        /// </summary>
        /// <param name="id"></param>
        public void DeleteCity(int id)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_DeleteCity", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@CityId", id);
                    // The count from ExecuteNonQuery is discarded, so deleting an id that does not
                    // exist looks the same to the caller as a real delete.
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

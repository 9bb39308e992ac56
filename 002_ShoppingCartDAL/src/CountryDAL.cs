/*
 * Reads and writes country rows through stored procedures, mapping rows onto CountryModel. Each
 * public method opens its own connection inside a using block, so it is closed on return or on an
 * exception. GetCountry and GetCountryById both map rows through ReadCountry, so the three columns
 * it reads must appear in both procedure results. CheckCountry lets a caller test a name before
 * InsertCountry or UpdateCountry, though neither method calls it. Any exception is passed back to
 * the caller unhandled.
 */
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ShoppingCart.DAL
{
    /// <summary>
    /// To manage the country
    /// </summary>
    public class CountryDAL : DatabaseConnection
    {
        /// <summary>
        /// To get the list of country
        /// </summary>
        /// <returns></returns>
        public List<CountryModel> GetCountry()
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    List<CountryModel> countries = new List<CountryModel>();
                    // No parameters are passed, so the procedure alone decides which countries
                    // come back and their order.
                    SqlCommand cmd = new SqlCommand("stp_GetCountry", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // One CountryModel is built per row. No rows gives an empty list, never null.
                    while (reader.Read())
                    {
                        countries.Add(ReadCountry(reader));
                    }
                    return countries;
                }
            }
            catch (Exception ex)
            {
                // Errors from opening, executing or converting in ReadCountry reach the caller,
                // and the partial list is dropped.
                throw ex;
            }
        }

        /// <summary>
        /// To check country repeatation: true when no country has this name
        /// </summary>
        /// <param name="country"></param>
        /// <returns></returns>
        public bool CheckCountry(CountryModel country)
        {
            bool result = true;
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_GetCountryByName", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // CountryName must not be null, or the parameter has no value and the
                    // procedure call fails.
                    cmd.Parameters.AddWithValue("@CountryName", country.CountryName);
                    // Only the presence of a row matters; no column is read. If "India" is stored,
                    // checking "India" sets the result to false.
                    if (cmd.ExecuteReader().HasRows)
                    {
                        result = false;
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To insert the country
        /// </summary>
        /// <param name="country"></param>
        /// <returns></returns>
        public int InsertCountry(CountryModel country)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_InsertCountry", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // Only the name is sent; CountryId and CreatedOn on the model are ignored.
                    cmd.Parameters.AddWithValue("@CountryName", country.CountryName);
                    // Returns the server's row count, which is -1 if the procedure turns counts
                    // off.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update country
        /// </summary>
        /// <param name="country"></param>
        /// <returns></returns>
        public int UpdateCountry(CountryModel country)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_UpdateCountry", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // CountryId selects the row and CountryName is the new value. A 0 result can
                    // mean that no country has that id.
                    cmd.Parameters.AddWithValue("@CountryId", country.CountryId);
                    cmd.Parameters.AddWithValue("@CountryName", country.CountryName);
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get country by country Id
        /// </summary>
        /// <param name="countryId"></param>
        /// <returns></returns>
        public CountryModel GetCountryById(int countryId)
        {
            // Returned unchanged when no row matches: CountryId 0, null CountryName and CreatedOn
            // DateTime.MinValue, so callers can test CountryId == 0.
            CountryModel country = new CountryModel();
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_GetCountryById", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@CountryId", countryId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Only the first row is mapped.
                    if (reader.Read())
                    {
                        country = ReadCountry(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return country;
        }

        /// <summary>
        /// To delete country
        /// </summary>
        /// <param name="countryId"></param>
        /// <returns></returns>
        public int DeleteCountry(int countryId)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_DeleteCountry", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@CountryId", countryId);
                    // Same count rules as InsertCountry.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A NULL CountryName becomes an empty string. A NULL CountryId or CreatedOn makes Convert
        /// throw InvalidCastException and fails the whole call.
        /// </summary>
        private static CountryModel ReadCountry(SqlDataReader reader)
        {
            CountryModel country = new CountryModel();
            country.CountryId = Convert.ToInt32(reader["CountryId"]);
            country.CountryName = reader["CountryName"].ToString();
            country.CreatedOn = Convert.ToDateTime(reader["CreatedOn"]);
            return country;
        }
    }
}

/*
 * Stores orders and reads them back in several shapes. Placing an order takes two steps:
 * InsertOrder returns the new order id, and the caller then calls InsertProductOrder once per
 * product with that id in OrderId. Each call opens its own connection, and no transaction spans
 * them, so each insert runs on its own. The read methods fill the wide OrderHistoryModel only
 * partly: OrderHistory sets order and product fields, UserAddress sets name and address fields,
 * and GetRecentOrder sets order and name fields. Other fields keep their defaults. Any exception
 * is passed back to the caller.
 */
using ShoppingCart.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ShoppingCart.DAL
{
    /// <summary>
    /// To manage the orders
    /// </summary>
    public class OrderDAL : DatabaseConnection
    {
        /// <summary>
        /// To insert the order of a user
        /// </summary>
        /// <param name="orderModel"></param>
        /// <returns>The new order id</returns>
        public int InsertOrder(OrderModel orderModel)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_InsertOrder", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // Only UserId and TotalAmount are sent. OrderId and OrderDate on the model are
                    // ignored.
                    cmd.Parameters.AddWithValue("@UserId", orderModel.UserId);
                    cmd.Parameters.AddWithValue("@TotalAmount", orderModel.TotalAmount);
                    // ExecuteScalar gives the first column of the first row the procedure selects.
                    // If it selects no row, the value is null and Convert.ToInt32 returns 0. If it
                    // selects a NULL, the conversion throws.
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To insert one product of an order
        /// </summary>
        /// <param name="productOrder"></param>
        /// <returns></returns>
        public int InsertProductOrder(ProductOrderModel productOrder)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_InsertProductOrder", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // OrderId must be the value InsertOrder returned. Price is taken as given on
                    // the model, not looked up here.
                    cmd.Parameters.AddWithValue("@OrderId", productOrder.OrderId);
                    cmd.Parameters.AddWithValue("@ProductId", productOrder.ProductId);
                    cmd.Parameters.AddWithValue("@Quantity", productOrder.Quantity);
                    cmd.Parameters.AddWithValue("@Price", productOrder.Price);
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
        /// To get the order by order id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<OrderModel> TrackOrder(int id)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    // Returns a list even though a single id is passed. An unknown id gives an
                    // empty list, and the procedure decides how many rows an id yields.
                    List<OrderModel> orders = new List<OrderModel>();
                    SqlCommand cmd = new SqlCommand("stp_TrackOrder", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    // No user is checked here. IsOrderIdCorrect is the separate check that ties an
                    // order to a user.
                    cmd.Parameters.AddWithValue("@OrderId", id);
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        OrderModel order = new OrderModel();
                        order.OrderId = Convert.ToInt32(reader["OrderId"]);
                        order.UserId = Convert.ToInt32(reader["UserId"]);
                        order.TotalAmount = Convert.ToDecimal(reader["TotalAmount"]);
                        order.OrderDate = Convert.ToDateTime(reader["OrderDate"]);
                        orders.Add(order);
                    }
                    return orders;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To get the products of all orders of a user, newest order first
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<OrderHistoryModel> OrderHistory(int userId)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    // Each entry is one product line, with the order fields repeated on it. For
                    // example, order 7 with two products gives two entries, both with OrderId 7,
                    // the same OrderDate and the same TotalAmount, but their own ProductName,
                    // Quantity and Price.
                    List<OrderHistoryModel> history = new List<OrderHistoryModel>();
                    SqlCommand cmd = new SqlCommand("stp_GetOrderHistory", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@UserId", userId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        OrderHistoryModel line = new OrderHistoryModel();
                        line.OrderId = Convert.ToInt32(reader["OrderId"]);
                        line.OrderDate = Convert.ToDateTime(reader["OrderDate"]);
                        line.TotalAmount = Convert.ToDecimal(reader["TotalAmount"]);
                        line.ProductName = reader["ProductName"].ToString();
                        line.ProductImage = reader["ProductImage"].ToString();
                        line.Quantity = Convert.ToInt32(reader["Quantity"]);
                        // A NULL in any numeric or date column here makes Convert throw and fails
                        // the whole history. NULL text columns become empty strings.
                        line.Price = Convert.ToDecimal(reader["Price"]);
                        history.Add(line);
                    }
                    return history;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To get the name and address of a user
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public OrderHistoryModel UserAddress(int userId)
        {
            // Returned as is when the user has no row: null strings and Zip 0. The order and
            // product fields are never set by this method.
            OrderHistoryModel address = new OrderHistoryModel();
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_GetUserAddress", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@UserId", userId);
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Only the first row is read.
                    if (reader.Read())
                    {
                        address.FirstName = reader["FirstName"].ToString();
                        address.LastName = reader["LastName"].ToString();
                        address.Address1 = reader["Address1"].ToString();
                        address.Address2 = reader["Address2"].ToString();
                        address.CityName = reader["CityName"].ToString();
                        address.StateName = reader["StateName"].ToString();
                        address.CountryName = reader["CountryName"].ToString();
                        // Zip is converted to an int, so a NULL zip throws InvalidCastException.
                        address.Zip = Convert.ToInt32(reader["Zip"]);
                        address.PhoneNumber = reader["PhoneNumber"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return address;
        }

        /// <summary>
        /// To check that the order belongs to the user
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public bool IsOrderIdCorrect(int userId, int orderId)
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    SqlCommand cmd = new SqlCommand("stp_IsOrderIdCorrect", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    cmd.Parameters.AddWithValue("@UserId", userId);
                    cmd.Parameters.AddWithValue("@OrderId", orderId);
                    // True when the procedure returns any row for this user and order pair. The
                    // rows' contents are not read.
                    return cmd.ExecuteReader().HasRows;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To get the recent orders of all users
        /// </summary>
        /// <returns></returns>
        public List<OrderHistoryModel> GetRecentOrder()
        {
            try
            {
                using (SqlConnection cn = new SqlConnection(connection))
                {
                    // Only OrderId, OrderDate, TotalAmount, FirstName and LastName are filled.
                    // Which orders count as recent, and how many come back, is up to the
                    // procedure.
                    List<OrderHistoryModel> orders = new List<OrderHistoryModel>();
                    SqlCommand cmd = new SqlCommand("stp_GetRecentOrder", cn) { CommandType = CommandType.StoredProcedure };
                    cn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        OrderHistoryModel order = new OrderHistoryModel();
                        order.OrderId = Convert.ToInt32(reader["OrderId"]);
                        order.OrderDate = Convert.ToDateTime(reader["OrderDate"]);
                        order.TotalAmount = Convert.ToDecimal(reader["TotalAmount"]);
                        order.FirstName = reader["FirstName"].ToString();
                        order.LastName = reader["LastName"].ToString();
                        // An empty result gives an empty list.
                        orders.Add(order);
                    }
                    return orders;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

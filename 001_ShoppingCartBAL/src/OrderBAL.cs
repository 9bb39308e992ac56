/*
 * Forwards order creation, tracking and history calls to a new OrderDAL per call. There is no
 * try/catch, so any DAL exception reaches the caller as thrown. InsertOrder and InsertProductOrder
 * are separate calls, and nothing here ties them into one unit.
 */
using ShoppingCart.DAL;
using ShoppingCart.Entity;
using System.Collections.Generic;

namespace ShoppingCart.BAL
{
    public class OrderBAL
    {
        public int InsertOrder(OrderModel orderModel)
        {
            return new OrderDAL().InsertOrder(orderModel);
        }

        public int InsertProductOrder(ProductOrderModel productOrder)
        {
            return new OrderDAL().InsertProductOrder(productOrder);
        }

        public List<OrderModel> TrackOrder(int id)
        {
            return new OrderDAL().TrackOrder(id);
        }

        public List<OrderHistoryModel> OrderHistory(int userId)
        {
            return new OrderDAL().OrderHistory(userId);
        }

        public OrderHistoryModel UserAddress(int userId)
        {
            return new OrderDAL().UserAddress(userId);


        }
        /// <summary>
        /// Takes both ids and returns the DAL's bool, letting a caller test an order id against a
        /// given user before using it.
        /// </summary>
        public bool IsOrderIdCorrect(int userId, int orderId)
        {
            return new OrderDAL().IsOrderIdCorrect(userId, orderId);
        }
        /// <summary>
        /// Takes no user id, unlike OrderHistory; which orders count as recent is decided in
        /// OrderDAL.
        /// </summary>
        public List<OrderHistoryModel> GetRecentOrder()
        {
            return new OrderDAL().GetRecentOrder();
            
        }

    }
}

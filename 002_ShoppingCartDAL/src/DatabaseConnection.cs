using System;

namespace ShoppingCart.DAL
{
    /// <summary>
    /// Base class of every DAL: holds the connection string, read from the environment variable
    /// ShoppingCartConnection, else the stand-in SQL Server on this machine (see stubs/)
    /// </summary>
    public class DatabaseConnection
    {
        protected string connection = Environment.GetEnvironmentVariable("ShoppingCartConnection")
            ?? "Server=127.0.0.1,1433;Database=ShoppingCart;User Id=shop;Password=shop;Encrypt=False";
    }
}

/*
 * Runs the shop end to end through the BAL classes. Inserts return a count or a flag rather than
 * the new row, so each id is found again by looking up the name just inserted. The time tag keeps
 * names apart between runs. The user id from login feeds the order, whose id in turn feeds the
 * order lines and the reports.
 */
using ShoppingCart.BAL;
using ShoppingCart.Entity;
using System;
using System.Linq;

// What the web site does: set up a place, a category and two products, register a user, log in,
// place an order and show the order history and the recent products.
string tag = DateTime.Now.ToString("HHmmss");

new CountryBAL().InsertCountry(new CountryModel { CountryName = "India " + tag });
// Single throws unless exactly one country carries this tagged name, so a run with the same time
// tag as an earlier one would stop here.
int countryId = new CountryBAL().GetCountry().Single(c => c.CountryName == "India " + tag).CountryId;
new StateBAL().InsertState(new StateModel { CountryId = countryId, StateName = "Maharashtra" });
// The country was created a line earlier, so its state list holds just this one state and Single
// needs no filter.
int stateId = new StateBAL().GetState(countryId).Single().StateId;
new CityBAL().InsertCity(new CityModel { StateId = stateId, CityName = "Pune" });
int cityId = new CityBAL().GetCity(stateId).Single().CityId;

new CategoryBAL().InsertCategory(new CategoryModel { CategoryName = "Stationery " + tag, CategoryImage = "stationery.png", IsActive = true });
int categoryId = new CategoryBAL().GetCategory().Single(c => c.CategoryName == "Stationery " + tag).CategoryId;
var productBAL = new ProductBAL();
productBAL.InsertProduct(new ProductModel { CategoryId = categoryId, ProductName = "Fountain pen " + tag, Price = 12.50m, IsActive = true, ProductImage = "pen.png", ProductDescription = "Blue ink" });
productBAL.InsertProduct(new ProductModel { CategoryId = categoryId, ProductName = "Notebook " + tag, Price = 3.75m, IsActive = true, ProductImage = "notebook.png", ProductDescription = "A5, ruled" });
var products = productBAL.GetProduct(categoryId);

string email = "asha" + tag + "@example.com";
new UserAdminBAL().InsertUserAdmin(new UserAdminModel { RoleId = 2, FirstName = "Asha", LastName = "Rao", Email = email, Password = "Secret1", PhoneNumber = "5550100", Address1 = "1 Main Road", IsActive = true, CountryId = countryId, StateId = stateId, CityId = cityId, Zip = 411001 });

var login = new LoginModel { Email = email, Password = "Secret1" };
if (new LoginBAL().IsEmailPasswordPresent(login) == 0)
{
    Console.WriteLine("Login failed");
    return;
}
int userId = new LoginBAL().GetUserId(login).UserId;

var orderBAL = new OrderBAL();
// InsertOrder returns the new order's id, which the lines below need; the total counts two of each
// product, 2 × 12.50 + 2 × 3.75 = 32.50.
int orderId = orderBAL.InsertOrder(new OrderModel { UserId = userId, TotalAmount = products.Sum(p => p.Price * 2) });
foreach (ProductModel product in products)
{
    orderBAL.InsertProductOrder(new ProductOrderModel { OrderId = orderId, ProductId = product.ProductId, Quantity = 2, Price = product.Price });
}

OrderHistoryModel address = orderBAL.UserAddress(userId);
Console.WriteLine($"Order {orderId} for {address.FirstName} {address.LastName}, {address.Address1}, {address.CityName} {address.Zip}");
foreach (OrderHistoryModel line in orderBAL.OrderHistory(userId))
{
    Console.WriteLine($"  {line.Quantity} x {line.ProductName} at {line.Price:0.00}");
}
// TrackOrder returns a list, here holding the single order just placed.
Console.WriteLine($"  Total {orderBAL.TrackOrder(orderId).Single().TotalAmount:0.00}");
Console.WriteLine("Recent products: " + string.Join(", ", productBAL.GetRecentProduct().Select(p => p.ProductName)));

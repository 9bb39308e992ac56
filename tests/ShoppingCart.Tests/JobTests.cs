/*
 * Exercises the BAL classes against a live database. Each test builds its own rows under names
 * made unique with a GUID, so repeated runs do not collide. NewUser creates a country, state and
 * city before the user, and PlaceOrder adds a category, two products and an order with its lines.
 * Because inserts return only counts or flags, each helper finds the new row again by its unique
 * name. Parallel runs are switched off because the newest-first checks read the latest rows of
 * shared tables, and another test inserting meanwhile would change them.
 */
using ShoppingCart.BAL;
using ShoppingCart.Entity;
using System;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShoppingCart.Tests
{
    /// <summary>
    /// Calls the BAL as the web site does, against the database that stubs/start starts.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Appends the first 8 hex digits of a new GUID, as in Country3f9a0c1b, so each call gives
        /// a fresh name.
        /// </summary>
        static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        static int NewCountry()
        {
            string name = Unique("Country");
            // InsertCountry returns the rows affected, 1 here; the new id is not returned, so it
            // is found again by the unique name.
            Assert.Equal(1, new CountryBAL().InsertCountry(new CountryModel { CountryName = name }));
            return new CountryBAL().GetCountry().Single(c => c.CountryName == name).CountryId;
        }

        static StateModel NewState(int countryId, string name)
        {
            // InsertState and InsertCity return a flag instead of a count; false means the name
            // was refused, as the duplicate test shows.
            Assert.True(new StateBAL().InsertState(new StateModel { CountryId = countryId, StateName = name }));
            return new StateBAL().GetState(countryId).Single(s => s.StateName == name);
        }

        static CityModel NewCity(int stateId, string name)
        {
            Assert.True(new CityBAL().InsertCity(new CityModel { StateId = stateId, CityName = name }));
            return new CityBAL().GetCity(stateId).Single(c => c.CityName == name);
        }

        static CategoryModel NewCategory()
        {
            string name = Unique("Category");
            Assert.Equal(1, new CategoryBAL().InsertCategory(new CategoryModel { CategoryName = name, CategoryImage = "category.png", IsActive = true }));
            return new CategoryBAL().GetCategory().Single(c => c.CategoryName == name);
        }

        static ProductModel NewProduct(int categoryId, decimal price)
        {
            string name = Unique("Product");
            Assert.Equal(1, new ProductBAL().InsertProduct(new ProductModel { CategoryId = categoryId, ProductName = name, IsActive = true, Price = price, ProductImage = "product.png", ProductDescription = "A product" }));
            return new ProductBAL().GetProduct(categoryId).Single(p => p.ProductName == name);
        }

        static UserAdminModel NewUser()
        {
            int countryId = NewCountry();
            StateModel state = NewState(countryId, "Maharashtra");
            CityModel city = NewCity(state.StateId, "Pune");
            var user = new UserAdminModel { RoleId = 2, FirstName = "Asha", LastName = Unique("Rao"), Email = Unique("asha") + "@example.com", PhoneNumber = "5550100", Address1 = "1 Main Road", Address2 = "Flat 2", IsActive = true, Password = "Secret1", CountryId = countryId, StateId = state.StateId, CityId = city.CityId, Zip = 411001 };
            Assert.Equal(1, new UserAdminBAL().InsertUserAdmin(user));
            // The email is unique per call, so looking it up among all users yields this user's
            // new id.
            user.UserId = new UserAdminBAL().GetUserAdmin().Single(u => u.Email == user.Email).UserId;
            return user;
        }

        /// <summary>Places an order of two products, 2 x 10.00 and 1 x 5.50, and returns its id.</summary>
        static int PlaceOrder(UserAdminModel user)
        {
            // The total 25.50 is supplied by the caller, 2 × 10.00 + 1 × 5.50, and PlaceAnOrder
            // reads it back unchanged through TrackOrder.
            int categoryId = NewCategory().CategoryId;
            ProductModel pen = NewProduct(categoryId, 10.00m), ink = NewProduct(categoryId, 5.50m);
            var bal = new OrderBAL();
            int orderId = bal.InsertOrder(new OrderModel { UserId = user.UserId, TotalAmount = 25.50m });
            // InsertOrder returns the new order's id, which both order lines need.
            Assert.True(orderId > 0);
            Assert.Equal(1, bal.InsertProductOrder(new ProductOrderModel { OrderId = orderId, ProductId = pen.ProductId, Quantity = 2, Price = pen.Price }));
            Assert.Equal(1, bal.InsertProductOrder(new ProductOrderModel { OrderId = orderId, ProductId = ink.ProductId, Quantity = 1, Price = ink.Price }));
            return orderId;
        }

        [Fact]
        public void Categories()
        {
            var bal = new CategoryBAL();
            string name = Unique("Books");
            // IsCategoryPresent is true while the name is free and false once it is taken, so it
            // reads as an availability check.
            Assert.True(bal.IsCategoryPresent(new CategoryModel { CategoryName = name }));
            Assert.Equal(1, bal.InsertCategory(new CategoryModel { CategoryName = name, CategoryImage = "books.png", IsActive = true }));
            Assert.False(bal.IsCategoryPresent(new CategoryModel { CategoryName = name }));
            CategoryModel category = bal.GetCategory().Single(c => c.CategoryName == name);
            category.CategoryName = Unique("Novels");
            category.IsActive = false;
            Assert.Equal(1, bal.UpdateCategory(category));
            CategoryModel read = bal.GetCategoryById(category.CategoryId);
            // The image was not changed, so it must come back as stored at insert, while the name
            // and active flag follow the update.
            Assert.Equal((category.CategoryName, "books.png", false), (read.CategoryName, read.CategoryImage, read.IsActive));
            Assert.Equal(1, bal.DeleteCategory(category.CategoryId));
            // A deleted id reads back as a model with CategoryId 0, not null.
            Assert.Equal(0, bal.GetCategoryById(category.CategoryId).CategoryId);
        }

        [Fact]
        public void Countries()
        {
            var bal = new CountryBAL();
            string name = Unique("Country");
            // CheckCountry follows the same sense: true while no country has the name.
            Assert.True(bal.CheckCountry(new CountryModel { CountryName = name }));
            int countryId = NewCountry();
            CountryModel country = bal.GetCountryById(countryId);
            // Renaming the new country to the free name is what makes CheckCountry turn false
            // below.
            country.CountryName = name;
            Assert.Equal(1, bal.UpdateCountry(country));
            Assert.False(bal.CheckCountry(new CountryModel { CountryName = name }));
            Assert.Equal(name, bal.GetCountryById(countryId).CountryName);
            bal.DeleteCountry(countryId);
            Assert.DoesNotContain(bal.GetCountry(), c => c.CountryId == countryId);
        }

        [Fact]
        public void StatesOfACountry()
        {
            var bal = new StateBAL();
            int countryId = NewCountry();
            StateModel state = NewState(countryId, "Kerala");
            // The overload taking an id reads the state; the one taking a model, two lines down,
            // writes it.
            StateModel read = bal.UpdateState(state.StateId);
            Assert.Equal(("Kerala", countryId), (read.StateName, read.CountryId));
            state.StateName = "Goa";
            bal.UpdateState(state);
            Assert.Equal("Goa", bal.GetState(countryId).Single().StateName);
            bal.DeleteState(state.StateId);
            Assert.Empty(bal.GetState(countryId));
        }

        [Fact]
        public void CitiesOfAState()
        {
            var bal = new CityBAL();
            StateModel state = NewState(NewCountry(), "Kerala");
            CityModel city = NewCity(state.StateId, "Kochi");
            // As with states, UpdateCity reads when given an id and writes when given a model.
            CityModel read = bal.UpdateCity(city.CityId);
            Assert.Equal(("Kochi", state.StateId), (read.CityName, read.StateId));
            city.CityName = "Kollam";
            bal.UpdateCity(city);
            Assert.Equal("Kollam", bal.GetCity(state.StateId).Single().CityName);
            bal.DeleteCity(city.CityId);
            Assert.Empty(bal.GetCity(state.StateId));
        }

        [Fact]
        public void ProductsOfACategory()
        {
            var bal = new ProductBAL();
            CategoryModel category = NewCategory();
            string name = Unique("Pen");
            // IsProductPresent is true while the product name is free.
            Assert.True(bal.IsProductPresent(new ProductModel { ProductName = name }));
            ProductModel product = NewProduct(category.CategoryId, 12.50m);
            // Products come back carrying their category's name and image as well as their own
            // fields.
            Assert.Equal((category.CategoryName, category.CategoryImage, 12.50m), (product.CategoryName, product.CategoryImage, product.Price));
            product.ProductName = name;
            product.Price = 9.99m;
            Assert.Equal(1, bal.UpdateProduct(product));
            Assert.False(bal.IsProductPresent(new ProductModel { ProductName = name }));
            ProductModel read = bal.GetProductById(product.ProductId);
            Assert.Equal((name, 9.99m, category.CategoryName), (read.ProductName, read.Price, read.CategoryName));
            Assert.Equal(1, bal.DeleteProduct(product.ProductId));
            // The category held just this one product, so its list is now empty.
            Assert.Empty(bal.GetProduct(category.CategoryId));
        }

        [Fact]
        public void RecentProductsComeNewestFirst()
        {
            int categoryId = NewCategory().CategoryId;
            ProductModel older = NewProduct(categoryId, 3.25m), newer = NewProduct(categoryId, 4.00m);
            // The product inserted later must come first among the recent ones.
            Assert.Equal(new[] { newer.ProductId, older.ProductId }, new ProductBAL().GetRecentProduct().Take(2).Select(p => p.ProductId));
        }

        [Fact]
        public void Login()
        {
            UserAdminModel user = NewUser();
            var login = new LoginModel { Email = user.Email, Password = user.Password };
            // A matching email and password give 1; LoginNeedsTheExactPassword shows 0 for a
            // mismatch.
            Assert.Equal(1, new LoginBAL().IsEmailPasswordPresent(login));
            Assert.Equal(user.UserId, new LoginBAL().GetUserId(login).UserId);
        }

        [Fact]
        public void Users()
        {
            var bal = new UserAdminBAL();
            UserAdminModel user = NewUser();
            Assert.True(bal.CheckEmailExist(user.Email));
            // The email check ignores letter case, unlike the state name check further down.
            Assert.True(bal.CheckEmailExist(user.Email.ToUpperInvariant()));
            Assert.False(bal.CheckEmailExist(Unique("nobody") + "@example.com"));
            UserAdminModel read = bal.GetUserAdminById(user.UserId);
            // Reading by id also fills the city name from the stored city id, and keeps the
            // optional second address line.
            Assert.Equal((user.Email, "Flat 2", "Pune", 411001), (read.Email, read.Address2, read.CityName, read.Zip));
            read.FirstName = "Meera";
            Assert.Equal(1, bal.UpdateUserAdmin(read));
            Assert.Equal("Meera", bal.GetUserAdminById(user.UserId).FirstName);
            Assert.Equal(1, bal.DeleteUserAdmin(user.UserId));
            // A deleted user reads back with UserId 0, not as null.
            Assert.Equal(0, bal.GetUserAdminById(user.UserId).UserId);
        }

        [Fact]
        public void ChangePassword()
        {
            UserAdminModel user = NewUser();
            Assert.Equal(1, new UserAdminBAL().ChangePassword("N3wSecret", user.UserId));
            // After the change the old password no longer logs in and the new one does.
            Assert.Equal(0, new LoginBAL().IsEmailPasswordPresent(new LoginModel { Email = user.Email, Password = user.Password }));
            Assert.Equal(1, new LoginBAL().IsEmailPasswordPresent(new LoginModel { Email = user.Email, Password = "N3wSecret" }));
        }

        [Fact]
        public void PlaceAnOrder()
        {
            UserAdminModel user = NewUser();
            int orderId = PlaceOrder(user);
            OrderModel order = new OrderBAL().TrackOrder(orderId).Single();
            Assert.Equal((user.UserId, 25.50m), (order.UserId, order.TotalAmount));
        }

        [Fact]
        public void CustomerOrders()
        {
            var bal = new OrderBAL();
            UserAdminModel user = NewUser();
            int first = PlaceOrder(user), second = PlaceOrder(user);
            var history = bal.OrderHistory(user.UserId);
            // OrderHistory gives one row per order line, newest order first: two orders of two
            // lines each give second, second, first, first.
            Assert.Equal(new[] { second, second, first, first }, history.Select(h => h.OrderId));
            // The first row is the pen line of the newer order, 2 at 10.00, with the whole order's
            // total of 25.50 repeated on it.
            Assert.Equal((2, 10.00m, 25.50m), (history[0].Quantity, history[0].Price, history[0].TotalAmount));
            OrderHistoryModel address = bal.UserAddress(user.UserId);
            // UserAddress returns the address with the city and state names filled in from their
            // ids.
            Assert.Equal((user.LastName, "1 Main Road", "Pune", "Maharashtra", 411001), (address.LastName, address.Address1, address.CityName, address.StateName, address.Zip));
            // IsOrderIdCorrect is true for the user who placed the order;
            // AnOrderIsKnownOnlyToItsUser checks the opposite case.
            Assert.True(bal.IsOrderIdCorrect(user.UserId, second));
        }

        [Fact]
        public void Administration()
        {
            UserAdminModel user = NewUser();
            int first = PlaceOrder(user), orderId = PlaceOrder(user);
            var recent = new OrderBAL().GetRecentOrder();
            // GetRecentOrder lists newest first, each order carrying its customer's last name and
            // total.
            Assert.Equal(new[] { orderId, first }, recent.Take(2).Select(o => o.OrderId));
            Assert.Equal((user.LastName, 25.50m), (recent[0].LastName, recent[0].TotalAmount));
            // GetUserIdByOrderId maps an order back to the user who placed it.
            Assert.Equal(user.UserId, new UserAdminBAL().GetUserIdByOrderId(orderId));
        }

        [Fact]
        public void StateAndCityNamesAreRefusedTwiceInTheSameParentOnly()
        {
            int countryId = NewCountry(), otherCountryId = NewCountry();
            StateModel state = NewState(countryId, "Goa");
            // A second Goa in the same country is refused, but goa in lower case is accepted, so
            // the name comparison is case sensitive.
            Assert.False(new StateBAL().InsertState(new StateModel { CountryId = countryId, StateName = "Goa" }));
            Assert.True(new StateBAL().InsertState(new StateModel { CountryId = countryId, StateName = "goa" }));
            StateModel otherState = NewState(otherCountryId, "Goa");
            // The country now holds Goa and goa; the Goa of the other country does not count here.
            Assert.Equal(2, new StateBAL().GetState(countryId).Count);

            NewCity(state.StateId, "Panaji");
            Assert.False(new CityBAL().InsertCity(new CityModel { StateId = state.StateId, CityName = "Panaji" }));
            NewCity(otherState.StateId, "Panaji");
            // Panaji was refused once in this state and accepted in the other, so this state keeps
            // exactly one city.
            Assert.Single(new CityBAL().GetCity(state.StateId));
        }

        [Fact]
        public void LoginNeedsTheExactPassword()
        {
            UserAdminModel user = NewUser();
            var login = new LoginModel { Email = user.Email, Password = user.Password.ToUpperInvariant() };
            // The password comparison is case sensitive: Secret1 in capitals does not match.
            Assert.Equal(0, new LoginBAL().IsEmailPasswordPresent(login));
            // GetUserId for a failed login gives a model with UserId 0 rather than null.
            Assert.Equal(0, new LoginBAL().GetUserId(login).UserId);
        }

        [Fact]
        public void AnOrderIsKnownOnlyToItsUser()
        {
            UserAdminModel owner = NewUser(), other = NewUser();
            int orderId = PlaceOrder(owner);
            Assert.False(new OrderBAL().IsOrderIdCorrect(other.UserId, orderId));
            // An order id far past the ones created here gives user id 0.
            Assert.Equal(0, new UserAdminBAL().GetUserIdByOrderId(orderId + 1000000));
        }

        [Fact]
        public void DatabaseErrorsReachTheCaller()
        {
            CategoryModel category = NewCategory();
            NewProduct(category.CategoryId, 1.00m);
            // Deleting a category that still has a product is refused, and the error reaches the
            // caller as a SqlException.
            Assert.Throws<SqlException>(() => new CategoryBAL().DeleteCategory(category.CategoryId));
            // The failed delete leaves the category in place.
            Assert.Equal(category.CategoryName, new CategoryBAL().GetCategoryById(category.CategoryId).CategoryName);
        }
    }
}

-- The shopping cart's database, in MariaDB's dialect: the tables and one stored procedure for each
-- stp_ name that the DAL calls. Parameters are named as the DAL's @ names; a parameter hides a column
-- of the same name, so columns are qualified wherever a parameter has their name.
-- Binary collation: names, e-mails and passwords compare case-sensitively.
ALTER DATABASE CHARACTER SET utf8mb4 COLLATE utf8mb4_bin;

CREATE TABLE Country (
    CountryId INT AUTO_INCREMENT PRIMARY KEY,
    CountryName VARCHAR(100) NOT NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE State (
    StateId INT AUTO_INCREMENT PRIMARY KEY,
    CountryId INT NOT NULL REFERENCES Country (CountryId),
    StateName VARCHAR(100) NOT NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE City (
    CityId INT AUTO_INCREMENT PRIMARY KEY,
    StateId INT NOT NULL REFERENCES State (StateId),
    CityName VARCHAR(100) NOT NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE Category (
    CategoryId INT AUTO_INCREMENT PRIMARY KEY,
    CategoryName VARCHAR(100) NOT NULL,
    CategoryImage VARCHAR(255),
    IsActive BOOLEAN NOT NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE Product (
    ProductId INT AUTO_INCREMENT PRIMARY KEY,
    CategoryId INT NOT NULL REFERENCES Category (CategoryId),
    ProductName VARCHAR(100) NOT NULL,
    ProductDescription TEXT,
    Price DECIMAL(18, 2) NOT NULL,
    ProductImage VARCHAR(255),
    IsActive BOOLEAN NOT NULL,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE UserAdmin (
    UserId INT AUTO_INCREMENT PRIMARY KEY,
    RoleId INT NOT NULL,
    FirstName VARCHAR(100) NOT NULL,
    LastName VARCHAR(100),
    Email VARCHAR(255) NOT NULL,
    PhoneNumber VARCHAR(20),
    Address1 VARCHAR(255),
    Address2 VARCHAR(255),
    Password VARCHAR(100) NOT NULL,
    IsActive BOOLEAN NOT NULL,
    CountryId INT NOT NULL REFERENCES Country (CountryId),
    StateId INT NOT NULL REFERENCES State (StateId),
    CityId INT NOT NULL REFERENCES City (CityId),
    Zip INT NOT NULL,
    CreatedBy INT,
    CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE Orders (
    OrderId INT AUTO_INCREMENT PRIMARY KEY,
    UserId INT NOT NULL REFERENCES UserAdmin (UserId),
    TotalAmount DECIMAL(18, 2) NOT NULL,
    OrderDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE ProductOrder (
    ProductOrderId INT AUTO_INCREMENT PRIMARY KEY,
    OrderId INT NOT NULL REFERENCES Orders (OrderId),
    ProductId INT NOT NULL REFERENCES Product (ProductId),
    Quantity INT NOT NULL,
    Price DECIMAL(18, 2) NOT NULL);

-- Countries
CREATE PROCEDURE stp_GetCountry() SELECT * FROM Country ORDER BY CountryName;
CREATE PROCEDURE stp_GetCountryByName(CountryName VARCHAR(100))
    SELECT c.CountryId FROM Country c WHERE c.CountryName = CountryName;
CREATE PROCEDURE stp_InsertCountry(CountryName VARCHAR(100))
    INSERT INTO Country (CountryName) VALUES (CountryName);
CREATE PROCEDURE stp_UpdateCountry(CountryId INT, CountryName VARCHAR(100))
    UPDATE Country c SET c.CountryName = CountryName WHERE c.CountryId = CountryId;
CREATE PROCEDURE stp_GetCountryById(CountryId INT) SELECT * FROM Country c WHERE c.CountryId = CountryId;
CREATE PROCEDURE stp_DeleteCountry(CountryId INT) DELETE FROM Country WHERE Country.CountryId = CountryId;

-- States of a country
CREATE PROCEDURE stp_GetStateById(CountryId INT)
    SELECT * FROM State s WHERE s.CountryId = CountryId ORDER BY s.StateName;
CREATE PROCEDURE stp_InsertState(CountryId INT, StateName VARCHAR(100))
    INSERT INTO State (CountryId, StateName) VALUES (CountryId, StateName);
CREATE PROCEDURE stp_GetStateByStateId(StateId INT) SELECT * FROM State s WHERE s.StateId = StateId;
CREATE PROCEDURE stp_UpdateState(StateId INT, StateName VARCHAR(100))
    UPDATE State s SET s.StateName = StateName WHERE s.StateId = StateId;
CREATE PROCEDURE stp_DeleteState(StateId INT) DELETE FROM State WHERE State.StateId = StateId;

-- Cities of a state
CREATE PROCEDURE stp_GetCityByStateId(StateId INT)
    SELECT * FROM City c WHERE c.StateId = StateId ORDER BY c.CityName;
CREATE PROCEDURE stp_InsertCity(StateId INT, CityName VARCHAR(100))
    INSERT INTO City (StateId, CityName) VALUES (StateId, CityName);
CREATE PROCEDURE stp_GetCityByCityId(CityId INT) SELECT * FROM City c WHERE c.CityId = CityId;
CREATE PROCEDURE stp_UpdateCity(CityId INT, CityName VARCHAR(100))
    UPDATE City c SET c.CityName = CityName WHERE c.CityId = CityId;
CREATE PROCEDURE stp_DeleteCity(CityId INT) DELETE FROM City WHERE City.CityId = CityId;

-- Categories
CREATE PROCEDURE stp_GetCategory() SELECT * FROM Category ORDER BY CategoryName;
CREATE PROCEDURE stp_GetCategoryByName(CategoryName VARCHAR(100))
    SELECT c.CategoryId FROM Category c WHERE c.CategoryName = CategoryName;
CREATE PROCEDURE stp_InsertCategory(CategoryName VARCHAR(100), CategoryImage VARCHAR(255), IsActive BOOLEAN)
    INSERT INTO Category (CategoryName, CategoryImage, IsActive) VALUES (CategoryName, CategoryImage, IsActive);
CREATE PROCEDURE stp_UpdateCategory(CategoryId INT, CategoryName VARCHAR(100), CategoryImage VARCHAR(255), IsActive BOOLEAN)
    UPDATE Category c SET c.CategoryName = CategoryName, c.CategoryImage = CategoryImage, c.IsActive = IsActive
    WHERE c.CategoryId = CategoryId;
CREATE PROCEDURE stp_GetCategoryById(CategoryId INT) SELECT * FROM Category c WHERE c.CategoryId = CategoryId;
CREATE PROCEDURE stp_DeleteCategory(CategoryId INT) DELETE FROM Category WHERE Category.CategoryId = CategoryId;

-- Products of a category
CREATE PROCEDURE stp_GetProduct(CategoryId INT)
    SELECT p.*, c.CategoryName, c.CategoryImage FROM Product p JOIN Category c ON c.CategoryId = p.CategoryId
    WHERE p.CategoryId = CategoryId ORDER BY p.ProductName;
CREATE PROCEDURE stp_GetProductByName(ProductName VARCHAR(100))
    SELECT p.ProductId FROM Product p WHERE p.ProductName = ProductName;
CREATE PROCEDURE stp_InsertProduct(ProductName VARCHAR(100), CategoryId INT, IsActive BOOLEAN, Price DECIMAL(18, 2),
        ProductImage VARCHAR(255), ProductDescription TEXT)
    INSERT INTO Product (ProductName, CategoryId, IsActive, Price, ProductImage, ProductDescription)
    VALUES (ProductName, CategoryId, IsActive, Price, ProductImage, ProductDescription);
CREATE PROCEDURE stp_GetProductById(ProductId INT)
    SELECT p.*, c.CategoryName FROM Product p JOIN Category c ON c.CategoryId = p.CategoryId
    WHERE p.ProductId = ProductId;
CREATE PROCEDURE stp_UpdateProduct(ProductId INT, ProductName VARCHAR(100), IsActive BOOLEAN, ProductImage VARCHAR(255),
        Price DECIMAL(18, 2), ProductDescription TEXT)
    UPDATE Product p SET p.ProductName = ProductName, p.IsActive = IsActive, p.ProductImage = ProductImage,
        p.Price = Price, p.ProductDescription = ProductDescription
    WHERE p.ProductId = ProductId;
CREATE PROCEDURE stp_DeleteProduct(ProductId INT) DELETE FROM Product WHERE Product.ProductId = ProductId;
CREATE PROCEDURE stp_GetRecentProduct()
    SELECT * FROM Product ORDER BY CreatedOn DESC, ProductId DESC LIMIT 10;

-- Users
CREATE PROCEDURE stp_GetUserAdmin()
    SELECT u.*, c.CountryName, s.StateName, ci.CityName FROM UserAdmin u
    JOIN Country c ON c.CountryId = u.CountryId JOIN State s ON s.StateId = u.StateId JOIN City ci ON ci.CityId = u.CityId
    ORDER BY u.UserId;
CREATE PROCEDURE stp_InsertUserAdmin(CreatedBy INT, RoleId INT, FirstName VARCHAR(100), LastName VARCHAR(100),
        Email VARCHAR(255), PhoneNumber VARCHAR(20), Address1 VARCHAR(255), Address2 VARCHAR(255), IsActive BOOLEAN,
        Password VARCHAR(100), CountryId INT, StateId INT, CityId INT, Zip INT)
    INSERT INTO UserAdmin (CreatedBy, RoleId, FirstName, LastName, Email, PhoneNumber, Address1, Address2, IsActive,
        Password, CountryId, StateId, CityId, Zip)
    VALUES (CreatedBy, RoleId, FirstName, LastName, Email, PhoneNumber, Address1, Address2, IsActive,
        Password, CountryId, StateId, CityId, Zip);
CREATE PROCEDURE stp_GetUserAdminById(UserId INT)
    SELECT u.*, c.CountryName, s.StateName, ci.CityName FROM UserAdmin u
    JOIN Country c ON c.CountryId = u.CountryId JOIN State s ON s.StateId = u.StateId JOIN City ci ON ci.CityId = u.CityId
    WHERE u.UserId = UserId;
CREATE PROCEDURE stp_UpdateUserAdmin(UserId INT, RoleId INT, FirstName VARCHAR(100), LastName VARCHAR(100),
        Email VARCHAR(255), PhoneNumber VARCHAR(20), Address1 VARCHAR(255), Address2 VARCHAR(255), IsActive BOOLEAN,
        Password VARCHAR(100), CountryId INT, StateId INT, CityId INT, Zip INT)
    UPDATE UserAdmin u SET u.RoleId = RoleId, u.FirstName = FirstName, u.LastName = LastName, u.Email = Email,
        u.PhoneNumber = PhoneNumber, u.Address1 = Address1, u.Address2 = Address2, u.IsActive = IsActive,
        u.Password = Password, u.CountryId = CountryId, u.StateId = StateId, u.CityId = CityId, u.Zip = Zip
    WHERE u.UserId = UserId;
CREATE PROCEDURE stp_IsEmailPresent() SELECT Email FROM UserAdmin;
CREATE PROCEDURE stp_DeleteUserAdmin(UserId INT) DELETE FROM UserAdmin WHERE UserAdmin.UserId = UserId;
CREATE PROCEDURE stp_ChangePassword(Password VARCHAR(100), UserId INT)
    UPDATE UserAdmin u SET u.Password = Password WHERE u.UserId = UserId;
CREATE PROCEDURE stp_GetUserIdByOrderId(OrderId INT) SELECT o.UserId FROM Orders o WHERE o.OrderId = OrderId;

-- Login
CREATE PROCEDURE stp_IsEmailPasswordPresent(Email VARCHAR(255), Password VARCHAR(100))
    SELECT COUNT(*) FROM UserAdmin u WHERE u.Email = Email AND u.Password = Password;
CREATE PROCEDURE stp_GetUserId(Email VARCHAR(255), Password VARCHAR(100))
    SELECT u.UserId FROM UserAdmin u WHERE u.Email = Email AND u.Password = Password;

-- Orders
DELIMITER //
CREATE PROCEDURE stp_InsertOrder(UserId INT, TotalAmount DECIMAL(18, 2))
BEGIN
    INSERT INTO Orders (UserId, TotalAmount) VALUES (UserId, TotalAmount);
    SELECT LAST_INSERT_ID() AS OrderId;
END //
DELIMITER ;
CREATE PROCEDURE stp_InsertProductOrder(OrderId INT, ProductId INT, Quantity INT, Price DECIMAL(18, 2))
    INSERT INTO ProductOrder (OrderId, ProductId, Quantity, Price) VALUES (OrderId, ProductId, Quantity, Price);
CREATE PROCEDURE stp_TrackOrder(OrderId INT) SELECT * FROM Orders o WHERE o.OrderId = OrderId;
CREATE PROCEDURE stp_GetOrderHistory(UserId INT)
    SELECT o.OrderId, o.OrderDate, o.TotalAmount, p.ProductName, p.ProductImage, po.Quantity, po.Price
    FROM Orders o JOIN ProductOrder po ON po.OrderId = o.OrderId JOIN Product p ON p.ProductId = po.ProductId
    WHERE o.UserId = UserId ORDER BY o.OrderDate DESC, o.OrderId DESC, po.ProductOrderId;
CREATE PROCEDURE stp_GetUserAddress(UserId INT)
    SELECT u.FirstName, u.LastName, u.Address1, u.Address2, ci.CityName, s.StateName, c.CountryName, u.Zip, u.PhoneNumber
    FROM UserAdmin u JOIN Country c ON c.CountryId = u.CountryId JOIN State s ON s.StateId = u.StateId
    JOIN City ci ON ci.CityId = u.CityId WHERE u.UserId = UserId;
CREATE PROCEDURE stp_IsOrderIdCorrect(UserId INT, OrderId INT)
    SELECT o.OrderId FROM Orders o WHERE o.UserId = UserId AND o.OrderId = OrderId;
CREATE PROCEDURE stp_GetRecentOrder()
    SELECT o.OrderId, o.OrderDate, o.TotalAmount, u.FirstName, u.LastName
    FROM Orders o JOIN UserAdmin u ON u.UserId = o.UserId ORDER BY o.OrderDate DESC, o.OrderId DESC LIMIT 10;

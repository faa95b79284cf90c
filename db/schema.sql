-- MariaDB schema for the tests and the sample site, loaded afresh by each run. MariaDB stands in for
-- SQL Server: the database is named dbo, so that both Employee and dbo.Employee resolve.
DROP DATABASE IF EXISTS dbo;
CREATE DATABASE dbo;
USE dbo;

CREATE TABLE Employee (
    EmployeeID INT AUTO_INCREMENT PRIMARY KEY,
    EmployeeFirstName VARCHAR(50),
    EmployeeLastName VARCHAR(50),
    EmployeeAddress VARCHAR(100),
    EmployeeCity VARCHAR(50),
    EmployeeState VARCHAR(2),
    EmployeeZip VARCHAR(10),
    EmployeeStartDate DATE,
    EmployeeAge INT
);

INSERT INTO Employee (EmployeeFirstName, EmployeeLastName, EmployeeAddress, EmployeeCity, EmployeeState, EmployeeZip, EmployeeStartDate, EmployeeAge)
VALUES ('Mister', 'Goodwrench', '12 Garage Road', 'Detroit', 'MI', '48201', '2004-05-17', 52),
       ('Jane', 'Doe', '7 Elm Street', 'Springfield', 'IL', '62701', '2011-09-01', 38);

-- The database behind the site's second connection string, SomeWebConfigName.
DROP DATABASE IF EXISTS SomeWebDb;
CREATE DATABASE SomeWebDb;
CREATE TABLE SomeWebDb.Employee LIKE Employee;
INSERT INTO SomeWebDb.Employee SELECT * FROM Employee;

DELIMITER //

CREATE PROCEDURE pGetEmployee(IN EmployeeID INT)
BEGIN
    SELECT * FROM Employee WHERE Employee.EmployeeID = EmployeeID;
END //

CREATE PROCEDURE pGetAllEmployees()
BEGIN
    SELECT * FROM Employee;
END //

CREATE PROCEDURE pInsertEmployee(IN EmployeeFirstName VARCHAR(50), IN EmployeeLastName VARCHAR(50),
    IN EmployeeAddress VARCHAR(100), IN EmployeeCity VARCHAR(50), IN EmployeeState VARCHAR(2), IN EmployeeZip VARCHAR(10))
BEGIN
    INSERT INTO Employee (EmployeeFirstName, EmployeeLastName, EmployeeAddress, EmployeeCity, EmployeeState, EmployeeZip)
    VALUES (EmployeeFirstName, EmployeeLastName, EmployeeAddress, EmployeeCity, EmployeeState, EmployeeZip);
END //

CREATE PROCEDURE GetOneEmployeeWithOutput(IN EmployeeID INT, OUT MyOutputParam VARCHAR(20))
BEGIN
    SELECT * FROM Employee WHERE Employee.EmployeeID = EmployeeID;
    SELECT CAST(EmployeeStartDate AS CHAR) INTO MyOutputParam FROM Employee WHERE Employee.EmployeeID = EmployeeID;
END //

CREATE PROCEDURE pFetchMultipleEmployeeResults(IN EmployeeID INT)
BEGIN
    SELECT EmployeeFirstName, EmployeeLastName, EmployeeAddress FROM Employee WHERE Employee.EmployeeID = EmployeeID;
    SELECT EmployeeFirstName, EmployeeLastName, EmployeeAddress, EmployeeCity FROM Employee;
END //

CREATE PROCEDURE pGetEmployeeId(IN EmployeeLastName VARCHAR(50))
BEGIN
    SELECT EmployeeID FROM Employee WHERE Employee.EmployeeLastName = EmployeeLastName;
END //

CREATE PROCEDURE GetOneEmployeeWithOutputs(IN EmployeeID INT, OUT EmployeeStartDateOutput VARCHAR(20), OUT EmployeeAge INT)
BEGIN
    SELECT * FROM Employee WHERE Employee.EmployeeID = EmployeeID;
    SELECT CAST(EmployeeStartDate AS CHAR), Employee.EmployeeAge INTO EmployeeStartDateOutput, EmployeeAge
    FROM Employee WHERE Employee.EmployeeID = EmployeeID;
END //

CREATE PROCEDURE SomeWebDb.pGetEmployeeById(IN EmployeeId INT)
BEGIN
    SELECT * FROM SomeWebDb.Employee WHERE Employee.EmployeeID = EmployeeId;
END //

DELIMITER ;

CREATE USER IF NOT EXISTS 'SimpleUser'@'localhost' IDENTIFIED BY 'SimplePassword';
GRANT ALL PRIVILEGES ON dbo.* TO 'SimpleUser'@'localhost';
GRANT ALL PRIVILEGES ON SomeWebDb.* TO 'SimpleUser'@'localhost';

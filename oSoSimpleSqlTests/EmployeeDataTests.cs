/*
 * Runs the sample site's employee calls against a live database and checks rows the tests expect
 * there. The first employee has id 1 and lives in Detroit, the employee named Doe has id 2, and
 * the output-parameter procedure returns Goodwrench.
 */
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using oSoWeb;
using oSoWeb.Model;

namespace oSoSimpleSqlTests
{
    /// <summary>
    /// The sample site's data calls, through EmployeeBLL and through an EmployeeDAL built as
    /// EmployeeBLL builds it.
    /// </summary>
    [TestClass]
    public class EmployeeDataTests
    {
        /// <summary>
        /// MSTest makes a new instance for each test method, so each test gets a new DAL on the
        /// oSoDb entry.
        /// </summary>
        private readonly EmployeeDAL employeeDAL = new EmployeeDAL("oSoDb");

        [TestMethod]
        public void TestGetAllEmployees()
        {
            var employee = EmployeeBLL.GetAllEmployees()[0];
            Assert.AreEqual(1, employee.EmployeeId);
            Assert.AreEqual("Detroit", employee.City);
        }

        [TestMethod]
        public void TestGetAllComplexEmployees()
        {
            // Complex employees hold the city in a nested Address object rather than on the row
            // itself.
            Assert.AreEqual("Detroit", EmployeeBLL.GetAllComplexEmployees()[0].Address.City);
        }

        [TestMethod]
        public void TestSaveEmployee()
        {
            EmployeeBLL.SaveEmployee(new Employee
            {
                EmployeeFirstName = "Saved",
                EmployeeLastName = "Employee",
                EmployeeAddress = "3 Save Street",
                City = "Savannah",
                EmployeeState = "GA",
                EmployeeZip = "31401"
            });
            // Any is used because the new row's place in the list and its id are not known ahead
            // of time.
            Assert.IsTrue(EmployeeBLL.GetAllEmployees().Any(e => e.EmployeeFirstName == "Saved" && e.City == "Savannah"));
        }

        [TestMethod]
        public void TestGetAllEmployeesInline()
        {
            var employee = employeeDAL.GetAllEmployeesInline()[0];
            Assert.AreEqual(1, employee.EmployeeId);
            Assert.AreEqual("Detroit", employee.City);
        }

        [TestMethod]
        public void TestGetComplexEmployeesMoreReadableMapper()
        {
            Assert.AreEqual("Detroit", employeeDAL.GetComplexEmployeesMoreReadableMapper()[0].Address.City);
        }

        [TestMethod]
        public void TestGetEmployeeID()
        {
            Assert.AreEqual(2, employeeDAL.GetEmployeeID("Doe"));
        }

        [TestMethod]
        public void TestGetEmployeeFromStoredProcThatHasOutputParameters()
        {
            Assert.AreEqual("Goodwrench", employeeDAL.GetEmployeeFromStoredProcThatHasOutputParameters().EmployeeLastName);
        }

        [TestMethod]
        public void TestGetEmployeeFromOtherDatabase()
        {
            // Id 2 is the id TestGetEmployeeID expects for Doe, so both tests assume the same row.
            Assert.AreEqual("Doe", employeeDAL.GetEmployeeFromOtherDatabase(2).EmployeeLastName);
        }
    }
}

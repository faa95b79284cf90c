/*
 * Inserts one ActualEmployee through a stored procedure by passing the object itself to Execute,
 * and asserts that exactly one row was affected.
 */
using System;
using System.Data.SqlClient;
using System.Reflection.Emit;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using oSo;
using oSo.Validation;
using oSo.Mapping;
using oSo.Attributes;
using oSo.Results;
using oSo.Exceptions;
using oSo.Reflection;
using oSo.Common;
using oSoSimpleSqlTests.Model;


namespace oSoSimpleSqlTests
{
  [TestClass()]
  public class SimpleSQLSaveObjectTests
  {
    #region Properties
    private TestContext testContextInstance;

    ///<summary>
    ///Gets or sets the test context which provides
    ///information about and functionality for the current test run.
    ///</summary>
    public TestContext TestContext
    {
      get
      {
        return testContextInstance;
      }
      set
      {
        testContextInstance = value;
      }
    }

    #endregion
    #region Public Testing Methods

    [TestMethod]
    public void TestSimpleSQLStoredProcSaveObject()
    {
      // Starts at 0, so a failed Execute leads to a failed assert rather than a passing one.
      int rowsAffected = 0;
      try
      {
        var actualEmployee = new ActualEmployee
        {
          EmployeeFirstName = "Humpty",
          EmployeeLastName = "Dumpty",
          EmployeeAddress = "1 Egg Lane",
          EmployeeCity = "Hard Boiled",
          EmployeeState = "PA",
          EmployeeZip = "03410"
        };

        // Execute takes the whole object instead of AddParameter calls and returns the affected
        // row count.
        rowsAffected = SimpleSql.StoredProcedure("pInsertEmployee").Execute(actualEmployee);

        Console.WriteLine("Execute Method was successful");

      }
      catch (SimpleSqlException ex)
      {
        // The exception is only printed, so rowsAffected stays 0 and the assert below is what
        // fails the test.
        Console.WriteLine("Exception: {0}, {1}",ex.Message, ex.InnerException.Message);
      }
      Assert.AreEqual(1, rowsAffected);
    }

    #endregion

  }
}

/*
 * Runs the same employee lookup through three StoredProcedure overloads: the procedure name alone,
 * the name plus a connection name, and the name plus an explicit connection string and a second
 * string. It also checks that an unknown connection name surfaces as SimpleSqlException with a
 * fixed message. Each lookup test expects a reachable database whose employee 1 has the last name
 * "Goodwrench".
 */
using System;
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

namespace oSoSimpleSqlTests
{
  [TestClass()]
  public class SimpleSQLConnectionStringTests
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
    public void TestGetFirstConnectionStringFromDotConfig()
    {
      // With no connection argument the library chooses the connection itself; the chain adds one
      // input parameter and maps the row to a Person.
      var person = SimpleSql.StoredProcedure("pGetEmployee")
                            .AddParameter("@EmployeeID", 1)
                            .Fetch<Person>();
      Assert.IsNotNull(person);
      Assert.AreEqual("Goodwrench", person.LastName);
      Console.WriteLine(person);
    }

    [TestMethod]
    public void TestGetNameConnectionFromDotConfig()
    {
      var person = SimpleSql.StoredProcedure("pGetEmployee", "oSoDb")
                            .AddParameter("@EmployeeID", 1)
                            .Fetch<Person>();
      Assert.IsNotNull(person);
      Assert.AreEqual("Goodwrench", person.LastName);
      Console.WriteLine(person);
    }

    [TestMethod]
    public void TestExplicitConnectionString()
    {
      string connStr = "Data Source=localhost;Initial Catalog=dbo;User Id=SimpleUser;Password=SimplePassword;";
      var person = SimpleSql.StoredProcedure("pGetEmployee", connStr, "MySqlConnector")
                            .AddParameter("@EmployeeID", 1)
                            .Fetch<Person>();

      Assert.IsNotNull(person);
      Assert.AreEqual("Goodwrench", person.LastName);
      Console.WriteLine(person);
    }

    /// <summary>
    /// ExpectedException makes the test pass only if a SimpleSqlException escapes; no exception, or
    /// one of another type, fails it.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(SimpleSqlException))]
    public void TestWrongConnectionStringThrowSimpleSqlException()
    {
      Person person = null;
      try
      {
        person = SimpleSql.StoredProcedure("pGetEmployee", "BangkokDangerous")
                          .AddParameter("@EmployeeID", 1)
                          .Fetch<Person>();
      }
      catch (SimpleSqlException ex)
      {
        // The message is checked before rethrowing; if this assert fails, its
        // AssertFailedException replaces the original and the test fails.
        Assert.AreEqual("An error occured setting up the connection with supplied connection string", ex.Message);
        // A bare throw rethrows the same exception with its stack intact, which the
        // ExpectedException attribute then accepts.
        throw;
      }
      

    }

    #endregion
  }
}

/*
 * Tests FetchMultiple, which runs one command returning several result sets and gives back a
 * MultiResult indexed by result-set position. Each Map call registers a reader delegate, and their
 * order matters: the first mapper builds objects from set 0 and the second from set 1. That is why
 * the tests use Fetch<Person>(0) and Fetch<ActualEmployee>(1) with exactly those types and
 * indexes. The batches come as two inline statements, the same statements with named parameters,
 * or a stored procedure. The last test swaps the lambdas for method references to show that both
 * forms map alike.
 */
using System;
using System.Data;
using System.Data.Common;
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
  public class SimpleSqlFetchMultipleResultsTests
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
    public void TestInlineSqlFetchMultiple()
    {
      // The semicolon splits one command into two statements, so the reader yields two result
      // sets, the first without EmployeeCity and the second with it. The ActualEmployee mapper
      // must therefore stay second: on set 0 its lookup of EmployeeCity would throw.
      MultiResult results = SimpleSql.Query("Select EmployeeFirstName, EmployeeLastName, EmployeeAddress From Employee Where EmployeeID = 1; " +
                                            "Select EmployeeFirstName, EmployeeLastName, EmployeeAddress, EmployeeCity From Employee Where EmployeeID = 2")
                                     .Map(reader => (new Person()
                                     {
                                       FirstName = reader["EmployeeFirstName"].ToString(),
                                       LastName = reader["EmployeeLastName"].ToString(),
                                       Address = reader["EmployeeAddress"].ToString()
                                     }))
                                     .Map(reader => (new ActualEmployee()
                                     {
                                       EmployeeFirstName = reader["EmployeeFirstName"].ToString(),
                                       EmployeeLastName = reader["EmployeeLastName"].ToString(),
                                       EmployeeAddress = reader["EmployeeAddress"].ToString(),
                                       EmployeeCity = reader["EmployeeCity"].ToString(),
                                       EmployeeState = "PA",
                                       EmployeeZip = "03410",
                                     }))
                                     .FetchMultiple();

      // Fetch<T>(index) returns a single object, typed as T, from the result set at that position.
      Assert.IsNotNull(results);
      Assert.AreEqual("Goodwrench", results.Fetch<Person>(0).LastName);
      // Set 1 holds employee 2, so the city checked comes from that row, not from employee 1.
      Assert.AreEqual("Springfield", results.Fetch<ActualEmployee>(1).EmployeeCity);
      Console.WriteLine("First Result: {0}, {1}Second Result {2}", results.Fetch<Person>(0), Environment.NewLine,results.Fetch<ActualEmployee>(1));

    }

    [TestMethod]
    public void TestInlineSqlFetchMultipleWithParameters()
    {
      // The IDs arrive as named parameters @EmpID1 and @EmpID2 with DbType.Int32 given explicitly;
      // the results and asserts match the literal-ID test above.
      MultiResult results = SimpleSql.Query("Select EmployeeFirstName, EmployeeLastName, EmployeeAddress From Employee Where EmployeeID = @EmpID1; " +
                                            "Select EmployeeFirstName, EmployeeLastName, EmployeeAddress, EmployeeCity From Employee Where EmployeeID = @EmpID2")
                                     .AddParameter("@EmpID1", 1, DbType.Int32)
                                     .AddParameter("@EmpID2", 2, DbType.Int32)
                                     .Map(reader => (new Person()
                                     {
                                       FirstName = reader["EmployeeFirstName"].ToString(),
                                       LastName = reader["EmployeeLastName"].ToString(),
                                       Address = reader["EmployeeAddress"].ToString()
                                     }))
                                     .Map(reader => (new ActualEmployee()
                                     {
                                       EmployeeFirstName = reader["EmployeeFirstName"].ToString(),
                                       EmployeeLastName = reader["EmployeeLastName"].ToString(),
                                       EmployeeAddress = reader["EmployeeAddress"].ToString(),
                                       EmployeeCity = reader["EmployeeCity"].ToString(),
                                       EmployeeState = "PA",
                                       EmployeeZip = "03410",
                                     }))
                                     .FetchMultiple();

      Assert.IsNotNull(results);
      Assert.AreEqual("Goodwrench", results.Fetch<Person>(0).LastName);
      Assert.AreEqual("Springfield", results.Fetch<ActualEmployee>(1).EmployeeCity);
      Console.WriteLine("First Result: {0}, {1}Second Result {2}", results.Fetch<Person>(0), Environment.NewLine, results.Fetch<ActualEmployee>(1));

    }

    [TestMethod]
    public void TestStoredProcedureFetchMultiple()
    {
      // The procedure takes one employee ID and must return two result sets in this mapper order:
      // the first with the three Person columns, the second with all four columns read for
      // ActualEmployee.
      MultiResult results = SimpleSql.StoredProcedure("pFetchMultipleEmployeeResults")
                                     .AddParameter("@EmployeeID", 1)
                                     .Map(reader => (new Person()
                                     {
                                       FirstName = reader["EmployeeFirstName"].ToString(),
                                       LastName = reader["EmployeeLastName"].ToString(),
                                       Address = reader["EmployeeAddress"].ToString()
                                     }))
                                     .Map(reader => (new ActualEmployee()
                                     {
                                       EmployeeFirstName = reader["EmployeeFirstName"].ToString(),
                                       EmployeeLastName = reader["EmployeeLastName"].ToString(),
                                       EmployeeAddress = reader["EmployeeAddress"].ToString(),
                                       EmployeeCity = reader["EmployeeCity"].ToString(),
                                       EmployeeState = "PA",
                                       EmployeeZip = "03410",
                                     }))
                                     .FetchMultiple();

      Assert.IsNotNull(results);
      Console.WriteLine("First Result: {0}", results.Fetch<Person>(0));
      // FetchAll<T>(index) returns every row of a set; index 1 is the ActualEmployee set, and the
      // check on element 1 below needs that set to hold at least two rows.
      var resultTypeTwo = results.FetchAll<ActualEmployee>(1);
      Assert.IsNotNull(resultTypeTwo);
      Assert.AreEqual("Goodwrench", results.Fetch<Person>(0).LastName);
      Assert.AreEqual("Springfield", resultTypeTwo[1].EmployeeCity);
      foreach (var etype in resultTypeTwo)
      {
        Console.WriteLine("Actual Employee: {0}", etype);
      }

    }

    [TestMethod]
    public void TestStoredProcedureFetchMultipleMapMethodReferences()
    {
      // Method groups replace the lambdas but read the same columns, so the results and asserts
      // mirror the previous test.
      MultiResult results = SimpleSql.StoredProcedure("pFetchMultipleEmployeeResults")
                                     .AddParameter("@EmployeeID", 1)
                                     .Map(GetPerson)
                                     .Map(GetEmployee)
                                     .FetchMultiple();

      Assert.IsNotNull(results);
      Console.WriteLine("First Result: {0}", results.Fetch<Person>(0));
      var resultTypeTwo = results.FetchAll<ActualEmployee>(1);
      Assert.IsNotNull(resultTypeTwo);
      Assert.AreEqual("Goodwrench", results.Fetch<Person>(0).LastName);
      Assert.AreEqual("Springfield", resultTypeTwo[1].EmployeeCity);
      foreach (var etype in resultTypeTwo)
      {
        Console.WriteLine("Actual Employee: {0}", etype);
      }

    }

    /// <summary>
    /// Builds a Person from the three columns present in both result sets and leaves EmployeeCity
    /// null.
    /// </summary>
    private static Person GetPerson(DbDataReader reader)
    {
      return new Person()
      {
        FirstName = reader["EmployeeFirstName"].ToString(),
        LastName = reader["EmployeeLastName"].ToString(),
        Address = reader["EmployeeAddress"].ToString()
      };
    }

    /// <summary>
    /// Reads four columns from the reader; state and zip are fixed values because none of the
    /// queries select them.
    /// </summary>
    private static ActualEmployee GetEmployee(DbDataReader reader)
    {
      return new ActualEmployee()
                 {
                   EmployeeFirstName = reader["EmployeeFirstName"].ToString(),
                   EmployeeLastName = reader["EmployeeLastName"].ToString(),
                   EmployeeAddress = reader["EmployeeAddress"].ToString(),
                   EmployeeCity = reader["EmployeeCity"].ToString(),
                   EmployeeState = "PA",
                   EmployeeZip = "03410",
                 };
    }

    #endregion
  }
}

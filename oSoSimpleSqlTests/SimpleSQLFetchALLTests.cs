/*
 * Exercises FetchAll, which returns a list of Person, over a stored procedure and an inline query,
 * each once with a Map reader delegate and once without. Every test expects at least one row, and
 * expects the first row's last name to be "Goodwrench". Person declares which database column
 * feeds each property. ObjCreation wraps DynamicMethodCompiler so that one call yields a typed new
 * instance.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection.Emit;
using System.Text;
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
  public class SimpleSQLFetchALLTests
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

    /// <summary>
    /// A test for retrieving a collection of data
    /// </summary>
    [TestMethod]
    public void TestSimpleSqlStoredProcMapFetchAll()
    {
      var pPersons = SimpleSql.StoredProcedure("pGetAllEmployees")
                              .Map(GetPersonMapper)
                              .FetchAll<Person>();
      // An empty list fails here, and the next assert depends on the order rows come back, since
      // index 0 must be the "Goodwrench" row.
      Assert.AreNotEqual(pPersons.Count, 0);
      Assert.AreEqual("Goodwrench", pPersons[0].LastName);
      foreach (var p in pPersons)
      {
        Console.WriteLine(p);
      }
    }

    /// <summary>
    /// The reader indexer looks columns up by name, so a column missing from the result throws; a
    /// NULL column becomes an empty string because DBNull's ToString returns one.
    /// </summary>
    private static Person GetPersonMapper(DbDataReader reader)
    {
      return new Person()
      {
        FirstName = reader["EmployeeFirstName"].ToString(),
        LastName = reader["EmployeeLastName"].ToString(),
        Address = reader["EmployeeAddress"].ToString()
      };
    }

    [TestMethod]
    public void TestSimpleSqlInlineQueryMapFetchAll()
    {
      // EmployeeCity is read here because this query selects it, unlike the stored-procedure
      // mapper above, which leaves it null.
      var pPersons = SimpleSql.Query("Select EmployeeFirstName, EmployeeLastName, EmployeeAddress, EmployeeCity " +
                                     "From Employee")
                              .Map(reader => (new Person()
                              {
                                FirstName = reader["EmployeeFirstName"].ToString(),
                                LastName = reader["EmployeeLastName"].ToString(),
                                Address = reader["EmployeeAddress"].ToString(),
                                EmployeeCity = reader["EmployeeCity"].ToString()
                              })).FetchAll<Person>();
      Assert.AreNotEqual(pPersons.Count, 0);
      Assert.AreEqual("Goodwrench", pPersons[0].LastName);
      foreach (var p in pPersons)
      {
        Console.WriteLine(p);
      }

    }

    [TestMethod]
    public void TestSimpleSqlStoredProcNoMapFetchAll()
    {
      // No Map call here, so the library itself fills each Person from the returned columns.
      var pPersons = SimpleSql.StoredProcedure("pGetAllEmployees")
                              .FetchAll<Person>();
      Assert.AreNotEqual(pPersons.Count, 0);
      Assert.AreEqual("Goodwrench", pPersons[0].LastName);
      foreach (var p in pPersons)
      {
        Console.WriteLine(p);
      }
    }

    [TestMethod]
    public void TestSimpleSqlInlineQueryNoMapFetchAll()
    {
      // The selected names rely on the Column attributes for FirstName, LastName and Address.
      var pPersons = SimpleSql.Query("Select EmployeeFirstName, EmployeeLastName, EmployeeAddress, EmployeeCity " +
                               "From Employee")
                              .FetchAll<Person>();
      Assert.AreNotEqual(pPersons.Count, 0);
      Assert.AreEqual("Goodwrench", pPersons[0].LastName);
      foreach (var p in pPersons)
      {
        Console.WriteLine(p);
      }

    }

    #endregion
  }

  /// <summary>
  /// Three properties carry ColumnAttribute naming the column that feeds them; EmployeeCity has
  /// none, and its property name already equals the EmployeeCity column the inline queries select.
  /// </summary>
  public class Person
  {

    [ColumnAttribute("EmployeeFirstName")]
    public String FirstName { get; set; }

    [ColumnAttribute("EmployeeLastName")]
    public String LastName { get; set; }

    [ColumnAttribute("EmployeeAddress")]
    public String Address { get; set; }

    public String EmployeeCity { get; set; }

    /// <summary>
    /// Unlike ActualEmployee, no prefix is written, and null properties print as empty after their
    /// labels.
    /// </summary>
    public override string ToString()
    {
      var personInfo = new StringBuilder();

      return personInfo
           .AppendFormat("FirstName:{0}", FirstName)
           .AppendFormat(", LastName:{0}", LastName)
           .AppendFormat(", Address:{0}", Address)
           .AppendFormat(", City:{0}", EmployeeCity)
           .ToString();
    }

  }

  /// <summary>
  /// Each CreateInstance call compiles a new delegate through DynamicMethodCompiler; nothing is
  /// cached between calls.
  /// </summary>
  public class ObjCreation
  {

    public static T CreateInstance<T>()
    {
      InstanceCreateHandler typeInstance = DynamicMethodCompiler.CreateInstance<T>();
      // The delegate returns object, so the cast unboxes when T is a value type.
      return (T)typeInstance();
    }
  }

}

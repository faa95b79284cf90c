/*
 * One test checks that Convert.ChangeType parses the string "0" into a boxed Int32 that unboxes to
 * 0, then prints the value with its runtime type. The TestContext property is the usual MSTest
 * hook that the runner sets before each test.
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

namespace oSoSimpleSqlTests
{
  [TestClass()]
  public class MiscellaneousTests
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
    public void TestChangingTypes()
    {
      // ChangeType returns object, so the (int) cast unboxes it; a non-numeric string would throw
      // FormatException here instead.
      var zero = (int)Convert.ChangeType("0", typeof(int));
      Assert.AreEqual(0, zero);
      Console.WriteLine("Value: {0}, Type {1}", zero, zero.GetType());

    }


    #endregion



  }
}

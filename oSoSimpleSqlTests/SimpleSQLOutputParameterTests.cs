/*
 * Calls a stored procedure with one input and one output parameter through the Fetch overload that
 * also hands back an OutputParameterCollection. It then reads the output value three ways: by
 * enumerating the collection, by position 0 and by name. Each read must yield the same DateTime.
 */
using System;
using System.Data;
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
  public class SimpleSQLOutputParameterTests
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
    public void TestSimpleSqlStoredProcFetchOneOutputParameter()
    {
      OutputParameterCollection outputParameters = null;
      // The output parameter is declared as DbType.String, yet every read below asks for
      // Fetch<DateTime>, so the test depends on Fetch converting the returned value.
      var person = SimpleSql.StoredProcedure("GetOneEmployeeWithOutput")
                            .AddParameter("@EmployeeID",1)
                            .AddOutParameter("@MyOutputParam", DbType.String)
                            .Fetch<Person>(out outputParameters);

      Assert.IsNotNull(person);
      Assert.IsNotNull(outputParameters);
      Console.WriteLine(person);

      #region Modification
      // Enumeration yields key/value pairs whose Value is the output parameter; each one is read
      // as DateTime, so any added output of another type would have to convert too.
      foreach (var outputParamKVP in outputParameters)
      {
        var outputParameter = outputParamKVP.Value;
        Console.WriteLine("Output parameter in loop is: {0}", outputParameter.Fetch<DateTime>().ToShortDateString());
      }

      var outputUsingGetValueByIndex = outputParameters.GetValue(0);
      var outputParamValueIndex = outputUsingGetValueByIndex.Fetch<DateTime>();
      Console.WriteLine("Output parameter grabbed by Index: {0}", outputParamValueIndex.ToShortDateString());
      Assert.AreEqual(new DateTime(2004, 5, 17), outputParamValueIndex);

      // Lookup by name uses the parameter name exactly as passed to AddOutParameter, including the
      // @ sign.
      var outputParam = outputParameters.GetValue("@MyOutputParam").Fetch<DateTime>();
      Console.WriteLine("Grabbed parameter by Name: {0}", outputParam.ToShortDateString());
      Assert.AreEqual(new DateTime(2004, 5, 17), outputParam);
      #endregion
    }
    #endregion
  }
}

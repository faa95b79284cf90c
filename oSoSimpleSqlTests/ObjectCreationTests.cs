/*
 * Compares three ways of creating a Person: a delegate built by DynamicMethodCompiler, the new
 * operator, and reflection through the parameterless constructor. Each is timed with a Stopwatch
 * and the span is printed. Further tests check the ObjCreation wrapper and compiled property
 * setter and getter delegates. Each timed test reads the elapsed time before stopping the watch
 * and asserts only that an object came back, so the printed times are for comparison and are never
 * checked. The tests share no state; each builds its own object.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Reflection;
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
  public class ObjectCreationTests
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
    #region Additional test attributes
    #endregion
    #region Public Testing Methods

    [TestMethod]
    public void TestDynamicMethodObjectCreation()
    {
      var sw = new Stopwatch();
      sw.Start();
      // The timed span includes compiling the creation delegate, not just calling it; the delegate
      // returns object, hence the cast on the next line.
      var dm = DynamicMethodCompiler.CreateInstance<Person>();
      var pObj = (Person)dm();
      var elapsedSpan = sw.Elapsed;
      var milli = sw.ElapsedMilliseconds;
      sw.Stop();
      // Formats hours, minutes, seconds and hundredths; Milliseconds / 10 is integer division, so
      // 237 ms shows as 23.
      var time = String.Format("{0:00}:{1:00}:{2:00}.{3:00}", elapsedSpan.Hours, elapsedSpan.Minutes, elapsedSpan.Seconds, elapsedSpan.Milliseconds / 10);
      Console.WriteLine("Dynamic Method Elapsed Time: {0}, In Milliseconds: {1} ", time, milli.ToString());
      Assert.IsNotNull(pObj);
      pObj.FirstName = "Delegate";
      pObj.LastName = "Created";
      pObj.Address = "101 Representative Street";
      Console.WriteLine("Person: {0}", pObj.ToString());

    }


    [TestMethod]
    public void TestStandardObjectCreation()
    {
      var sw = new Stopwatch();
      sw.Start();
      var pObj = new Person();
      var elapsedSpan = sw.Elapsed;
      var milli = sw.ElapsedMilliseconds;
      sw.Stop();
      var time = String.Format("{0:00}:{1:00}:{2:00}.{3:00}", elapsedSpan.Hours, elapsedSpan.Minutes, elapsedSpan.Seconds, elapsedSpan.Milliseconds / 10);
      Console.WriteLine("Dynamic Method Elapsed Time: {0}, In Milliseconds: {1} ", time, milli.ToString());
      Assert.IsNotNull(pObj);
      pObj.FirstName = "Walter";
      pObj.LastName = "Bramley";
      pObj.Address = "133 Biscuit Way";
      Console.WriteLine("Person: {0}", pObj.ToString());

    }

    [TestMethod]
    public void TestReflectionObjectCreation()
    {
      var sw = new Stopwatch();
      sw.Start();
      Type pType = typeof(Person);
      // Type.EmptyTypes selects the public constructor with no parameters; if Person had none,
      // GetConstructor would return null and the Invoke below would throw NullReferenceException.
      ConstructorInfo pEmptyConstructor = pType.GetConstructor(Type.EmptyTypes);
      var pObj = (Person)pEmptyConstructor.Invoke(new object[] { });
      var elapsedSpan = sw.Elapsed;
      var milli = sw.ElapsedMilliseconds;
      sw.Stop();
      var time = String.Format("{0:00}:{1:00}:{2:00}.{3:00}", elapsedSpan.Hours, elapsedSpan.Minutes, elapsedSpan.Seconds, elapsedSpan.Milliseconds / 10);
      Console.WriteLine("Dynamic Method Elapsed Time: {0}, In Milliseconds: {1} ", time, milli.ToString());
      Assert.IsNotNull(pObj);
      pObj.FirstName = "Walter";
      pObj.LastName = "Bramley";
      pObj.Address = "133 Biscuit Way";
      Console.WriteLine("Person: {0}", pObj.ToString());

    }


    [TestMethod]
    public void TestCallObjectCreationWrapper()
    {
      // ObjCreation, declared beside Person, compiles a fresh creation delegate and invokes it on
      // every call.
      var pObj = ObjCreation.CreateInstance<Person>();
      Assert.IsNotNull(pObj);
      pObj.FirstName = "Halle";
      pObj.LastName = "Berry";
      pObj.Address = "456 Hollywood Blvd.";
      Console.WriteLine("Person: {0}", pObj.ToString());
    }

    [TestMethod]
    public void TestPropertySetter()
    {
      var pObj = new Person();
      var pType = pObj.GetType();
      // Public and NonPublic together with Instance find an instance property whatever its
      // accessibility; static properties are excluded, and a name with no match yields null.
      var prop = pType.GetProperty(
                   "FirstName",
                   BindingFlags.Public | BindingFlags.NonPublic
                   | BindingFlags.Instance);
      // The returned handler is called with the target object first and the new value second.
      var pSetProp = DynamicMethodCompiler.CreateSetPropertyHandler<Person>(prop);
      pSetProp(pObj, "John");
      Assert.AreEqual(pObj.FirstName, "John");
      Console.WriteLine("Person First Name is: {0} ", pObj.FirstName);
    }

    [TestMethod]
    public void TestPropertyGetter()
    {
      var pObj = new Person();
      pObj.FirstName = "Jacob";
      var pType = pObj.GetType();
      var prop = pType.GetProperty(
                   "FirstName",
                   BindingFlags.Public | BindingFlags.NonPublic
                   | BindingFlags.Instance);
      var pGetProp = DynamicMethodCompiler.CreatePropertyGetHandler<Person>(prop);
      // The getter handler returns object, so the string cast is needed; it would throw
      // InvalidCastException for a property holding a non-string value.
      var pFirstName = (string)pGetProp(pObj);
      Assert.AreEqual(pFirstName, "Jacob");
      Console.WriteLine("Person First Name is: {0} ", pObj.FirstName);
    }

    #endregion


  }


}

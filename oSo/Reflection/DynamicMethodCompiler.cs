using System;
using System.Reflection;
using System.Reflection.Emit;

namespace oSo.Reflection
{
    public delegate object InstanceCreateHandler();

    public delegate void SetHandler(object target, object value);

    public delegate object GetHandler(object target);

    /// <summary>
    /// Compiles delegates with System.Reflection.Emit that create objects and set or get their
    /// properties, so that mapping rows pays for reflection once rather than on every row.
    /// </summary>
    public static class DynamicMethodCompiler
    {
        /// <summary>
        /// Calls the public parameterless constructor of T.
        /// </summary>
        public static InstanceCreateHandler CreateInstance<T>()
        {
            var type = typeof(T);
            var method = new DynamicMethod("Create" + type.Name, typeof(object), Type.EmptyTypes, type.Module, true);
            var il = method.GetILGenerator();
            il.Emit(OpCodes.Newobj, type.GetConstructor(Type.EmptyTypes));
            il.Emit(OpCodes.Ret);
            return (InstanceCreateHandler)method.CreateDelegate(typeof(InstanceCreateHandler));
        }

        /// <summary>
        /// The value must already be of the property's type.
        /// </summary>
        public static SetHandler CreateSetPropertyHandler<T>(PropertyInfo property)
        {
            var method = new DynamicMethod("Set" + property.Name, null, new[] { typeof(object), typeof(object) }, typeof(T).Module, true);
            var il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Castclass, typeof(T));
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Unbox_Any, property.PropertyType);
            il.Emit(OpCodes.Callvirt, property.GetSetMethod(true));
            il.Emit(OpCodes.Ret);
            return (SetHandler)method.CreateDelegate(typeof(SetHandler));
        }

        public static GetHandler CreatePropertyGetHandler<T>(PropertyInfo property)
        {
            var method = new DynamicMethod("Get" + property.Name, typeof(object), new[] { typeof(object) }, typeof(T).Module, true);
            var il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Castclass, typeof(T));
            il.Emit(OpCodes.Callvirt, property.GetGetMethod(true));
            if (property.PropertyType.IsValueType)
            {
                il.Emit(OpCodes.Box, property.PropertyType);
            }
            il.Emit(OpCodes.Ret);
            return (GetHandler)method.CreateDelegate(typeof(GetHandler));
        }
    }
}

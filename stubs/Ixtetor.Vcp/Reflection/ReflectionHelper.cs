// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System;

namespace Ixtetor.Vcp.Reflection;

public static class ReflectionHelper
{
    /// <summary>
    /// True when <paramref name="givenType"/>, one of its base types or one of its interfaces
    /// is a closed form of the open generic <paramref name="genericType"/>.
    /// </summary>
    public static bool IsAssignableToGenericType(Type givenType, Type genericType)
    {
        for (var type = givenType; type != null; type = type.BaseType)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == genericType)
            {
                return true;
            }
        }

        foreach (var interfaceType in givenType.GetInterfaces())
        {
            if (interfaceType.IsGenericType && interfaceType.GetGenericTypeDefinition() == genericType)
            {
                return true;
            }
        }

        return false;
    }
}

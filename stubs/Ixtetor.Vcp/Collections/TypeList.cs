// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixtetor.Vcp.Collections;

public class TypeList<TBaseType> : ITypeList<TBaseType>
{
    private readonly List<Type> _types = new();

    public int Count => _types.Count;

    public void Add(Type type)
    {
        if (!typeof(TBaseType).IsAssignableFrom(type))
        {
            throw new ArgumentException($"{type.AssemblyQualifiedName} should be derived from {typeof(TBaseType).AssemblyQualifiedName}", nameof(type));
        }

        _types.Add(type);
    }

    public IEnumerator<Type> GetEnumerator()
    {
        return _types.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

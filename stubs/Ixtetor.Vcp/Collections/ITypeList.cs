// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System;
using System.Collections.Generic;

namespace Ixtetor.Vcp.Collections;

/// <summary>
/// A list of types that derive from <typeparamref name="TBaseType"/>.
/// </summary>
public interface ITypeList<TBaseType> : IEnumerable<Type>
{
    int Count { get; }

    void Add(Type type);
}

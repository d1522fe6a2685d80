/*
 * Singleton list the test contributors write to, so tests can read their calls.
 */
using System.Collections.Generic;
using Ixtetor.Vcp.DependencyInjection;

namespace Ixtetor.Vcp.Batching.Tests;

public class CallLog : List<string>, ISingletonDependency
{
}

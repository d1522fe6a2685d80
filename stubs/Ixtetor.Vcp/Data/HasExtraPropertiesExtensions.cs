// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
namespace Ixtetor.Vcp.Data;

public static class HasExtraPropertiesExtensions
{
    /// <summary>
    /// Stores <paramref name="value"/> under <paramref name="name"/>; the stand-in has no property rules to validate.
    /// </summary>
    public static void SetProperty(this IHasExtraProperties source, string name, object? value, bool validate = true)
    {
        source.ExtraProperties[name] = value;
    }
}

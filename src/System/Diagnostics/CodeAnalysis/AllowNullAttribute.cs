/*
 * Marker telling nullable analysis that a field, property or parameter accepts null.
 */
namespace System.Diagnostics.CodeAnalysis;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, Inherited = false)]
public sealed class AllowNullAttribute : Attribute
{
    public AllowNullAttribute()
    {
    }
}

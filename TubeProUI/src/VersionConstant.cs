/*
 * Compile-time version numbers and flags; being const, each value is copied into any code that
 * reads it when that code compiles.
 */
using Selrodex.Core;

public static class VersionConstant
{
    public const byte Major = 1;
    public const byte Minor = 0;
    public const byte Release = 1;
    public const byte Build = 67;
    public const SelrodexVersionQualifier Qualifier = SelrodexVersionQualifier.DemoPrivate;
    public const bool IsPrivate = true;
    public const bool IsMaintenance = false;
}

// Stand-in for StrangeIoC's [Construct] attribute: picks the constructor whose parameters the injector supplies.
using System;

[AttributeUsage(AttributeTargets.Constructor)]
public class Construct : Attribute
{
}

// Stand-in for StrangeIoC's [Inject] attribute: marks a property or field to be set by the injector, optionally by name.
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class Inject : Attribute
{
    public Inject()
    {
    }

    public Inject(object name)
    {
        this.name = name;
    }

    public object name { get; set; }
}

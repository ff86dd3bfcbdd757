// Stand-in for StrangeIoC's [PostConstruct] attribute: the method runs once injection of the instance is done.
using System;

[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute
{
}

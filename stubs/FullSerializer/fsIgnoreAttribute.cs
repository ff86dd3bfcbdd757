// Stand-in for the FullSerializer library's fsIgnore attribute: marks a field the serializer leaves out (the game's JSON goes through Newtonsoft.Json, whose JsonIgnore is sealed).
using System;

namespace FullSerializer
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class fsIgnoreAttribute : Attribute
    {
    }
}

/*
 * Supplies the current UTC time through an interface instead of calling DateTime.UtcNow directly.
 */
using System;

namespace BravoNor.Utilities
{
    public interface DateTimeFactory
    {
        DateTime UtcNow();
    }
}

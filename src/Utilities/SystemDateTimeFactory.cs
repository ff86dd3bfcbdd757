/*
 * DateTimeFactory that returns the real current UTC time; DateTimeUtils uses it when no clock is
 * given.
 */
using System;

namespace BravoNor.Utilities {
  public class SystemDateTimeFactory : DateTimeFactory {
    public SystemDateTimeFactory() {
    }
    public DateTime UtcNow() {
      return DateTime.UtcNow;
    }
  }
}

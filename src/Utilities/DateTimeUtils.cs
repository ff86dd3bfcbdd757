/*
 * Returns how long ago a Unix timestamp in seconds was, using the given clock or, if none is
 * given, the system UTC clock.
 */
using System;

namespace BravoNor.Utilities {
  public static class DateTimeUtils {
    public static TimeSpan GetTimeSinceUnixTimestamp(double unixTimeStamp,  DateTimeFactory dateTimeFactory=null){
      if (dateTimeFactory == null) {
        dateTimeFactory = new SystemDateTimeFactory();
      }
      var utcNow = dateTimeFactory.UtcNow();
      return utcNow - Engine.Utilities.DateTimeUtils.Epoch.AddSeconds(unixTimeStamp);
    }
  }
}

/*
 * Converts temperatures between Fahrenheit and Centigrade as double extension methods, alongside a
 * scale enum and a key string.
 */
namespace Monitor.View.Utilities
{
  public static class TemperatureScaleHelper
  {
    public static readonly string TemperatureScaleKey = "TemperatureScale";

    public static double ToCentigrade(this double fahrenheit)
    {
      // Example: 212 gives 180 * 5 / 9 = 100.
      return ((fahrenheit - 32.0) * 5.0) / 9.0;
    }

    public static double ToFahrenheit(this double centigrade)
    {
      return ((centigrade * 9.0) / 5.0) + 32.0;
    }
  }

  public enum ScaleEnum
  {
    Centigrade,
    Fahrenheit
  }
}

namespace Monitor.View.Utilities
{
  public class TemperatureScaleHelper
  {
    /// <summary>
    /// Setting name holding the chosen ScaleEnum.
    /// </summary>
    public static readonly string TemperatureScaleKey = "TemperatureScale";

    public static double ToCentigrade(double fahrenheit)
    {
      // 212 °F gives 180 * 5 / 9 = 100 °C.
      return ((fahrenheit - 32.0) * 5.0) / 9.0;
    }

    public static double ToFahrenheit(double centigrade)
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

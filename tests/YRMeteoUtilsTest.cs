using Xunit;

public class YRMeteoUtilsTest
{
    [Fact]
    public void windCoefIsNoneOffshoreAndFullOnshore()
    {
        // direction 0 is the spot's offshore side; 4 is the opposite side of the compass
        Assert.Equal(0f, YRMeteoUtils.CalculateWindCoef(0, 10f, 0), 4);
        // Full onshore, the coefficient is the speed over the maximum speed, compared to four
        // decimals.
        Assert.Equal(10f / YRMeteoUtils.WEATHER_WIND_SPEED_MAX, YRMeteoUtils.CalculateWindCoef(4, 10f, 0), 4);
    }
}

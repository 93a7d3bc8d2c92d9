/*
 * The two values TimeOfDay publishes: SUN by day, MOON by night.
 */
namespace Menu
{
    public enum DayState
    {
        SUN,
        MOON,
    }
}

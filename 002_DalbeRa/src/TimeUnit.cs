/*
 * Time units coded 0 to 2, rising in length; the default is day.
 */
namespace DalbeRa
{
    public enum TimeUnit
    {
        day = 0,
        month = 1,
        year = 2
    }
}

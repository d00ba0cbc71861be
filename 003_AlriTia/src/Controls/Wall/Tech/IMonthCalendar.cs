namespace AlriTia.Controls.Wall.Tech
{
    /// <summary>
    /// The wall's stand-in for MonthCalendar.
    /// </summary>
    public interface IMonthCalendar : IComeToLife
    {
    }
}

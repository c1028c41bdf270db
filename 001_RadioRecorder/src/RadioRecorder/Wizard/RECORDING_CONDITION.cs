/*
 * Defines a two-member enum whose values follow declaration order: ByDate is 0 and ByDayOfWeek is
 * 1.
 */
namespace RadioRecorder.Wizard
{
  public enum RECORDING_CONDITION
  {
    ByDate,
    ByDayOfWeek,
  }
}

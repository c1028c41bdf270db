/*
 * Defines three modes with explicit numeric values 0, 2 and 3.
 */
namespace RadioRecorder.Wizard
{
  public enum RECORDING_MODE
  {
    STEREO = 0,
    /// <summary>
    /// Value 1 has no name here, so casting 1 to this enum yields an unnamed value.
    /// </summary>
    DUALCHANNEL = 2,
    MONO = 3,
  }
}

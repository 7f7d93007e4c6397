/*
 * Stand-in of XInputDotNetPure's PlayerIndex: the four XInput pad slots, numbered from zero as the
 * native library counts them.
 */
namespace XInputDotNetPure
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }
}

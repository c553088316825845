/*
 * Trigger kinds: two levels and two edges, with None at zero.
 */
namespace Support.InstInfoNS
{
    public enum TriggerTypeEnum
    {
        None, HIGHLEVEL, LOWLEVEL, RISING, FALLING
    }
}

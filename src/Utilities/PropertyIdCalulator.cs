/*
 * Returns startId + offset * offsetMultiplier + orderId. For example, 1000 + 10 * 2 + 3 gives
 * 1023.
 */
namespace Configuration.Generator.Utilities;

public static class PropertyIdCalulator
{
    public static int CalculatePropertyId(int orderId, int offsetMultiplier, int startId, int offset)
    {
        return startId + (offset * offsetMultiplier) + orderId;
    }
}

/// <summary>
/// Multiplies 2 up to value into a long, so any value below 2 gives 1, and past 20 the product
/// overflows.
/// </summary>
public static class MathUtility
{
    public static long Factorial(int value)
    {
        long result = 1;
        for (var i = 2; i <= value; i++)
            result *= i;
        return result;
    }
}

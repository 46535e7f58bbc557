/// <summary>
/// Returns a new w-by-h copy of a 2D array: the overlapping corner is copied, new cells stay
/// default and cells beyond w or h are dropped.
/// </summary>
public static class ArrayOperation
{
    public static T[,] Resize<T>(this T[,] array, int w, int h)
    {
        T[,] tmpMap = new T[w, h];
        int minW = (w < array.GetLength(0)) ? w : array.GetLength(0);
        int minH = (h < array.GetLength(1)) ? h : array.GetLength(1);

        for (int x = 0; x < minW; ++x)
        {
            for (int y = 0; y < minH; ++y)
            {
                tmpMap[x, y] = array[x, y];
            }
        }
        return tmpMap;
    }
}

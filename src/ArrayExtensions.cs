using System;

public static class ArrayExtensions
{
    /// <summary>
    /// Calls the action on each element, in order.
    /// </summary>
    public static void ForEach<T>(this T[] array, Action<T> action)
    {
        foreach (T element in array)
        {
            action(element);
        }
    }
}

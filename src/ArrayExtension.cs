/*
 * Random helpers for arrays, both driven by UnityEngine.Random: an in-place shuffle and a pick of
 * one element.
 */
using UnityEngine;

public static class ArrayExtension
{
    public static void Shuffle<T>(this T[] array)
    {
        int len = array.Length;
        for (int i = 0; i < len; i++)
        {
            // The int overload of Range excludes its max, so swapIndex falls in [i, len-1].
            int swapIndex = UnityEngine.Random.Range(i, len);
            T temp = array[swapIndex];
            array[swapIndex] = array[i];
            array[i] = temp;
        }
    }

    public static T Random<T>(this T[] array)
    {
        return array[UnityEngine.Random.Range(0, array.Length)];
    }
}

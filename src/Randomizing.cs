using System;
using UnityEngine;

//---------------------------------------------------------------
/// <summary>
/// Helper class of methods for pseudo random shuffling of arrays.
/// Applications: 
///		pick R random elements from a set of N elements (R&lt;=N).
/// </summary>
//---------------------------------------------------------------

public static class Randomizing
{
    /// <summary>
    /// Extension method: returns a random element from given array.
    /// </summary>
    public static T PickRandom<T>(this T[] all) { return all[UnityEngine.Random.Range(0, all.Length)]; }

    /// <summary>
    /// Extension method: returns <paramref name="count"/> count random elements from <paramref name="all"/>.
    /// </summary>
    public static T[] PickRandom<T>(
    this T[] all, int count)
    {
        // count must not exceed all.Length, because the selection comes from one shuffled index
        // permutation and so holds no duplicates.
        int[] indices = Randomizing.PickRandomIndices(count, all.Length);
        T[] retobj = new T[count];

        while (count-- > 0) retobj[count] = all[indices[count]];
        return retobj;
    }

    /// <summary>
    /// Extension method: return set of elements <paramref name="all"/>[<paramref name="selection"/>[i]], i=0..<paramref name="selection"/>.Length-1.
    /// </summary>
    public static T[] PickIndices<T>(
    this T[] all, int[] selection)
    {
        int count = selection.Length;
        T[] retobj = new T[count];

        while (count-- > 0) retobj[count] = all[selection[count]];
        return retobj;
    }

    /// <summary>
    /// Random selection of <paramref name="count"/> numbers from [0, <paramref name="max"/>-1].
    /// </summary>
    /// <param name="count">Number of indices to select. </param>
    /// <param name="max">Number of indices available. </param>
    public static int[] PickRandomIndices(int count, int max)
    {
        int[] retobj = MakeSequence(max);
        // A fixed 1000 random swaps is used, not Fisher-Yates, so the order is only approximately
        // uniform for large arrays.
        Shuffle(ref retobj);
        // Truncating keeps the first count shuffled indices; a larger count pads with zeros.
        Array.Resize(ref retobj, count);
        return retobj;
    }

    /// <summary>
    /// Initialize indices array for R random selection.
    /// </summary>
    public static int[] MakeSequence(int max)
    {
        int[] retobj = new int[max];
        int indx = max;

        while (indx-- > 0) retobj[indx] = indx;
        return retobj;
    }

    /// <summary>
    /// Shuffle set of elements of <paramref name="a"/>, to prepare for Randomizing.PickRandomIndices().
    /// </summary>
    public static void Shuffle<T>(ref T[] a, int steps = 1000)
    {
        int count = steps;

        while (count-- > 0) SwapElements(ref a, UnityEngine.Random.Range(0, a.Length), UnityEngine.Random.Range(0, a.Length));
    }

    /// <summary>
    /// Swaps the two elements <paramref name="i2"/> and <paramref name="i1"/> in <paramref name="a"/>.
    /// </summary>
    public static void SwapElements<T>(
    ref T[] a, int i1, int i2)
    {
        // Swapping an element with itself would change nothing, so the call returns early.
        if (i1 == i2) return;

        T temp = a[i1];
        a[i1] = a[i2];
        a[i2] = temp;
    }
}

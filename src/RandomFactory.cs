/*
 * Picks random elements, through extension methods for arrays and sequences and through a factory
 * that returns one GameObject from Objects.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
public static class RandomExtensions
{
    public static T Rnd<T>(this T[] items)
    {
        // An empty array throws, since Range(0, 0) gives index 0.
        return items [Random.Range(0, items.Length)];
    }

    public static T Rnd<T>(this IEnumerable<T> items)
    {
        return items.ToList()[Random.Range(0, items.Count())];
    }
}
public class RandomFactory
{
    public GameObject[] Objects;

    public GameObject Get ( int i )
    {
        if (i >= 0 && i < Objects.Length)
        {
            return Objects[i];
        }
        return null;
    }

    public GameObject GetRandom ()
    {
        // With Objects empty, index 0 is out of range and Get returns null.
        return Get(Random.Range(0, Objects.Length));
    }
}

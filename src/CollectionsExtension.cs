/*
 * Adds a uniform random element pick to List<T> using UnityEngine.Random.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class CollectionsExtension
{
    public static T Random<T>(this List<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}

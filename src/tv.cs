/*
 * Flickers the sprite every 0.3 seconds: each tick shuffles the values 0, 1 and a random fraction
 * into red, green and blue, and picks a random alpha.
 */
using System.Collections.Generic;
using UnityEngine;

public class tv : MonoBehaviour
{
    SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        InvokeRepeating("ChangeColor", 0.3f, 0.3f);
    }

    private void ChangeColor()
    {
        List<float> list = new List<float>();
        list.Add(0);
        list.Add(1);
        list.Add(Random.Range(0, 1f));
        list = RandomSort(list);
        spriteRenderer.color = new Color(list[0], list[1], list[2], Random.Range(0, 1f));
    }

    private List<T> RandomSort<T>(List<T> list)
    {
        var random = new System.Random();
        var newList = new List<T>();
        foreach (var item in list)
        {
            // Inserting each item at a random position in the growing list yields a random
            // permutation.
            newList.Insert(random.Next(newList.Count + 1), item);
        }

        return newList;
    }
}

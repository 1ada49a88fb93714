/*
 * Builds a rows-by-clumns grid of world positions on Awake, starting at initPos and stepping right
 * by width and down by heigth. Each slot is stored three ways: by number in indexToVector, in
 * order in vectors, and as an empty child of a new container object in transforms.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridLayout : MonoBehaviour
{
    private void Awake()
    {
        Init(); 
    }

    public int index = 0;

    private void Init()
    {
        GameObject transformsContainer=new GameObject("transformsContainer");
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < clumns; j++)
            {
                Vector3 target = initPos + new Vector3(j * width, -i * heigth);
                indexToVector.Add(index, target);  
                vectors.Add(target); 
                GameObject posObject = new GameObject("pos"+index);
                posObject.transform.SetParent(transformsContainer.transform);
                posObject.transform.position= target;
                transforms.Add(posObject.transform); 
                // Slots are numbered row by row, so with 5 columns slot 7 sits in row 1, column 2.
                index++;
            }
        }
    }

    public int rows = 6;
    public int clumns = 5;
    public Dictionary<int, Vector3> indexToVector = new Dictionary<int, Vector3>();
    public List<Vector3> vectors = new List<Vector3>();

    public Vector3 initPos = new Vector3(-4.195f, 5.572f, 0);

    public float width = 2.13f;

    public float heigth = 2.13f;

    public List<Transform> transforms = new List<Transform>(); 
}

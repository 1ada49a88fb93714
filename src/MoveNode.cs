/*
 * Holds a tower piece's height and weight and, in the editor, draws a green vertical line of that
 * height centred on the object.
 */
using UnityEngine;
[ExecuteInEditMode]
public class MoveNode : MonoBehaviour
{
    public float height;
    public float weight;

    void OnDrawGizmos ()
    {
        var end = transform.position;
        // The two halves together span height, from position - height/2 to position + height/2.
        end.y -= height/2;
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, end);
        end = transform.position;
        end.y += height / 2;
        Gizmos.DrawLine(transform.position, end);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}

using UnityEngine;

namespace Level10026
{
/// <summary>
/// Answer box; tips is the text shown when a wrong box is picked (empty shows none).
/// </summary>
public class Item : MonoBehaviour
{
    public string tips;
}
}

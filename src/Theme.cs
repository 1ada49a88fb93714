/*
 * Holds a named palette whose colors pair with ThemeManager.ids by index.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Theme
{
    public string name;

    public List<Color> colors;
}

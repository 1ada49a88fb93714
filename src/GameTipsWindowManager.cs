/*
 * A persistent singleton that maps level names "Level1" to "Level30" onto the inspector list
 * tipsDatas in order. GetTipsDataByLevelName returns null for any other name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameTipsWindowManager : SingletonMono<GameTipsWindowManager>
{
    public List<TipsData> tipsDatas;
    Dictionary<string, TipsData> levelNameToTipsData = new Dictionary<string, TipsData>();
    void Start()
    {
        // Requires at least 30 entries in tipsDatas: index 29 becomes "Level30", and a shorter
        // list throws when indexed.
        for (int i = 0; i < 30; i++)
        {
            levelNameToTipsData.Add("Level" + (i + 1), tipsDatas[i]);
        }
    }

    public override void Awake()
    {
        base.Awake();
        // Kept across scene loads, so the mapping built in Start persists between levels.
        DontDestroyOnLoad(this.gameObject);
    }

    public TipsData GetTipsDataByLevelName(string levelName)
    {
        if (levelNameToTipsData.ContainsKey(levelName))
        {
            return levelNameToTipsData[levelName];
        }
        return null;
    }
}

/// <summary>
/// One tip: text shown when tipsImage is null, otherwise the image.
/// </summary>
[Serializable]
public class TipsData
{
    /// <summary>
    /// 文本内容
    /// </summary>
    [Multiline(14)] public string content;
    /// <summary>
    /// 图片
    /// </summary>
    public Sprite tipsImage;
}

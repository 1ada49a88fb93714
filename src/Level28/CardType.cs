namespace Level28
{
    /// <summary>
    /// Card face; RewardItemMgr.CreateReward maps each one to its reward.
    /// </summary>
    public enum CardType
    {
        Normal,
        Hexie,
        Youshang,
        Aiguo,
        Fuqiang
    }
}

namespace Level20
{
    public enum CatState
    {
        None,
        Shenshou,
        Catch,
        Shoushou
    }
    public enum DustpanType
    {
        None,
        GotoCat,
        Drag
    }
}

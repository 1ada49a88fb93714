namespace Level20
{
}

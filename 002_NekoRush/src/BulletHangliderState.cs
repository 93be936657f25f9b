namespace NekoRush
{
}

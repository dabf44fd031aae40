/// <summary>
/// Where an item tip's text sits: UP above its arrow; DOWN, or the example tips of the VIP
/// screen, below it.
/// </summary>
public enum ItemTipsMode
{
    UP,
    DOWN,
    ExampleMode,
}

/// <summary>
/// A floor tile that a mirror can be placed on.
/// </summary>
public class FloorSlot : GridElement
{
}

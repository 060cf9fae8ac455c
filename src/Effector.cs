using UnityEngine;

/// <summary>
/// A mirror placed from the toolbar; back in the pool, its tile is free and its count is back on
/// the toolbar entry it came from.
/// </summary>
public class Effector : MonoBehaviour, IUserPoolable
{
    public EffectorTypeEnum Type;
    public Tile Tile;
    public EffectorCountView View;

    public void ReturnToPool()
    {
        Tile.State = Tile.StateEnum.Floor;
        View.Data.Count++;
        View.CountText = View.Data.Count.ToString();
        Destroy(gameObject);
    }
}

using UnityEngine;

/// <summary>
/// A tile that drops once the vehicle stands on it.
/// </summary>
public class TileFallScript : MonoBehaviour
{
    //Drop the tile.
    public void Fall()
    {
        GetComponentInChildren<Rigidbody>().isKinematic = false;
    }
}

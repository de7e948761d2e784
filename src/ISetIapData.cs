using UnityEngine.EventSystems;

/// <summary>
/// A coin shop row that shows one offer.
/// </summary>
public interface ISetIapData : IEventSystemHandler
{
    void SetData(IapData data);
}

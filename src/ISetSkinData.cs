using UnityEngine.EventSystems;

/// <summary>
/// A part of a skin shop row that shows the row's skin.
/// </summary>
public interface ISetSkinData : IEventSystemHandler
{
    void SetData(UIChangeSkinMenuControl.SkinData data, int currentIndex);
}

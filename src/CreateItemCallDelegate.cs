/// <summary>
/// Called by ItemFactory.CreateItem with the item's object once it is built and placed.
/// </summary>
public delegate void CreateItemCallDelegate(UnityEngine.Transform tf, object param);
